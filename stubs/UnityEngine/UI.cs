// Stand-in for the Unity engine: the UI components and events that the game's scripts call.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call)
        {
            listeners += call;
        }

        public void Invoke(T0 arg0)
        {
            listeners?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Component
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Text : Component
    {
        /// <summary>
        /// Starts null here, as does InputField.text; in Unity both start as empty strings.
        /// </summary>
        public string text { get; set; }
    }

    public class InputField : Component
    {
        public string text { get; set; }

        public UnityEvent<string> onEndEdit { get; private set; } = new UnityEvent<string>();

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (InputField)base.CopyTo(owner);
            copy.onEndEdit = new UnityEvent<string>();
            return copy;
        }
    }
}
