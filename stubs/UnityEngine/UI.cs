// Stand-in for the Unity engine (not the engine): the UI pieces that src/ uses.
using System;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        /// <summary>The field that Input.Type types into.</summary>
        internal static InputField focused;

        public string text { get; set; } = "";

        public void ActivateInputField()
        {
            focused = this;
        }
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action calls;

            public void AddListener(Action call) => calls += call;

            /// <summary>A click on the button.</summary>
            public void Invoke() => calls?.Invoke();
        }
    }
}
