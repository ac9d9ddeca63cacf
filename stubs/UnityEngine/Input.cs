// Stand-in for the Unity engine (not the engine): input, set by the host.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly HashSet<string> held = new HashSet<string>();
        private static bool clicked;

        /// <summary>Screen pixels, origin bottom left; the setter is the stand-in's own.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(string name) => pressed.Contains(name);

        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

        /// <summary>+1 or -1 while a key of the axis is held, else 0.</summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? Held("right", "d") - Held("left", "a") : Held("up", "w") - Held("down", "s");
        }

        /// <summary>The stand-in's own: a key pressed for the next frame.</summary>
        public static void Press(string name) => pressed.Add(name);

        /// <summary>The stand-in's own: the left button pressed for the next frame.</summary>
        public static void Click() => clicked = true;

        /// <summary>The stand-in's own: a key held down or let go.</summary>
        public static void Hold(string name, bool down)
        {
            if (down)
            {
                held.Add(name);
            }
            else
            {
                held.Remove(name);
            }
        }

        /// <summary>The stand-in's own: text typed into the focused input field.</summary>
        public static void Type(string text)
        {
            if (InputField.focused != null)
            {
                InputField.focused.text += text;
            }
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            clicked = false;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            mousePosition = default;
            InputField.focused = null;
        }

        private static float Held(string key, string other) => held.Contains(key) || held.Contains(other) ? 1 : 0;
    }
}
