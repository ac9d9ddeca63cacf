// Stand-in for the Unity engine (not the engine): the frame loop, scenes, time and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own: what the example host and the tests use to drive it.
    /// </summary>
    public static class Engine
    {
        /// <summary>The scenes by build index; each builds its objects into the empty scene.</summary>
        public static IList<Action> scenes;
        /// <summary>The objects of the running scene.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The build index of the scene that is open.</summary>
        public static int scene { get; private set; } = -1;
        /// <summary>Set by Application.Quit.</summary>
        public static bool quit { get; internal set; }

        internal static readonly List<Object> destroys = new List<Object>();
        internal static int load = -1;

        /// <summary>Starts afresh: no scene, time 0, no input.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            load = -1;
            scene = -1;
            quit = false;
            Time.time = 0;
            Input.Reset();
        }

        /// <summary>Empties the scene and builds scene index at once.</summary>
        public static void Load(int index)
        {
            objects.Clear();
            destroys.Clear();
            InputField.focused = null;
            scene = index;
            scenes[index]();
        }

        /// <summary>
        /// Plays one frame: pending Starts, every Update, every LateUpdate, the Destroys asked for,
        /// the scene switch asked for; then time moves on and one-frame input is cleared.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                script.Call("Update");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                script.Call("LateUpdate");
            }
            foreach (Object gone in destroys)
            {
                if (gone is GameObject gameObject)
                {
                    objects.Remove(gameObject);
                }
                else if (gone is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
            }
            destroys.Clear();
            if (load >= 0)
            {
                int index = load;
                load = -1;
                Load(index);
            }
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>The window in pixels; the setters are the stand-in's own.</summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.load = sceneBuildIndex;
        }
    }
}
