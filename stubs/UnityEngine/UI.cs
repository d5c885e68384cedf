// Stand-in for the Unity engine: UI components, UI events and the pointer interfaces the scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        /// <summary>Calls wired in the scene (Engine.Wire), re-pointed at the copy when their target is instantiated.</summary>
        internal readonly List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

        protected void InvokePersistent(params object[] dynamicArgs)
        {
            foreach (var (target, method, args) in persistent.ToList())
            {
                // Calls whose target has been destroyed are skipped.
                if (!target) continue;
                bool passValue = args.Length == 0 && Engine.Method(target.GetType(), method, dynamicArgs.Length) != null;
                Engine.Send(target, method, passValue ? dynamicArgs : args);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            var added = calls.ToList();
            InvokePersistent();
            foreach (var call in added) call();
        }
    }

    /// <summary>
    /// Only calls wired in the scene run here; Unity's UnityEvent&lt;T0&gt; also takes listeners
    /// through AddListener.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => InvokePersistent(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class Toggle : Behaviour
    {
        bool value = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A new value fires onValueChanged.</summary>
        public bool isOn
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent : Events.UnityEvent<bool> { }
    }
}
