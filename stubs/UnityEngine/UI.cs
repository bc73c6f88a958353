// Stand-ins for UnityEngine.UI (Text, Image, Button, Toggle, ToggleGroup, Slider), UnityEngine.EventSystems
// (UIBehaviour, the pointer interfaces, PointerEventData) and UnityEngine.Events (UnityEvent):
// plain holders of what the widgets show; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;

        /// <summary>A change tells onValueChanged; one turned on first turns the others of its group off.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                // Setting the only on toggle to false just turns it off here. Unity keeps it on
                // when its active group's allowSwitchOff is false, a setting this stub does not
                // have.
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null)
                {
                    foreach (Toggle other in m_Group.toggles.ToArray()) if (other != this) other.isOn = false;
                }
                onValueChanged.Invoke(value);
            }
        }

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                m_Group?.toggles.Remove(this);
                m_Group = value;
                m_Group?.toggles.Add(this);
            }
        }
    }

    /// <summary>Toggles of which one at a time is on.</summary>
    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// A plain field here. Unity's Slider clamps value to minValue and maxValue and invokes
        /// onValueChanged when it changes.
        /// </summary>
        public float value;
    }
}
