// Stand-in for the Unity engine (not the engine): sound, printed instead of played.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>Prints "sound path" (the stand-in for a speaker); plays until Stop.</summary>
        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            isPlaying = true;
            Console.WriteLine("sound " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal override Component Copy()
        {
            AudioSource copy = (AudioSource)base.Copy();
            copy.isPlaying = false;
            return copy;
        }
    }
}
