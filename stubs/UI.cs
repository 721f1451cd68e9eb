// Plain stand-in for the Unity engine: the UI components, events and event system the game uses.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    internal interface ICopied
    {
        object Copy();
    }

    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent : ICopied
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }

        object ICopied.Copy() => new UnityEvent { listeners = new List<UnityAction>(listeners) };
    }

    public class UnityEvent<T0> : ICopied
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }

        object ICopied.Copy() => new UnityEvent<T0> { listeners = new List<UnityAction<T0>>(listeners) };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = new Color(0, 0, 0);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        public Image image => GetComponent<Image>();
    }

    public class Toggle : Behaviour
    {
        bool on = true;

        public bool interactable = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        // A new value raises onValueChanged, as in Unity.
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class LayoutElement : Behaviour
    {
        /// <summary>
        /// Both default to 0 here; Unity's LayoutElement defaults them to -1, meaning unset.
        /// </summary>
        public float preferredHeight;
        public float preferredWidth;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake here by the last one to wake; in Unity, current is the first enabled
        /// EventSystem.
        /// </summary>
        public static EventSystem current { get; internal set; }

        public GameObject currentSelectedGameObject { get; internal set; }

        void Awake() => current = this;
    }

    // A press event and a release event, in place of Unity's list of trigger entries.
    public class EventTrigger : Behaviour
    {
        public UnityEvent pointerDown = new UnityEvent();
        public UnityEvent pointerUp = new UnityEvent();
    }
}
