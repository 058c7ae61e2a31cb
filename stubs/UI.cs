// Plain stand-in for Unity's UI widgets, event system and UnityEvent; not the real engine.
// Nothing is drawn: widgets keep their state and the host presses buttons by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A listener that throws is logged and the others still run. Persistent listeners (the
    // scene's) run first and, as in Unity, RemoveAllListeners leaves them.
    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new();
        internal List<UnityAction> persistent = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in persistent.Concat(calls).ToArray()) try { c(); } catch (Exception e) { Debug.LogException(e); } }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new();
        internal List<UnityAction<T0>> persistent = new();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg0) { foreach (var c in persistent.Concat(calls).ToArray()) try { c(arg0); } catch (Exception e) { Debug.LogException(e); } }
    }
}

namespace UnityEditor.Events
{
    // How a scene's listeners are set from code (in Unity, from the editor).
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent e, UnityAction call) => e.persistent.Add(call);
        public static void AddPersistentListener<T0>(UnityEvent<T0> e, UnityAction<T0> call) => e.persistent.Add(call);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is ignored here, unlike Unity, whose event data keeps it and
        /// reads the current input module and selection through it.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();
        // The host's pointer never rests on UI.
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
    }
    public class Text : Graphic { public string text { get; set; } = ""; }
    public class Image : Graphic { }

    public class Selectable : MonoBehaviour { public bool interactable { get; set; } = true; }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float v;
        /// <summary>
        /// Changing minValue or maxValue does not re-clamp the current value or raise
        /// onValueChanged here, unlike Unity, whose Slider re-applies its value against the new
        /// range.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public SliderEvent onValueChanged { get; set; } = new();
        // Clamped; a change calls onValueChanged.
        public float value
        {
            get => v;
            set
            {
                // This stub has no wholeNumbers option, so the value is never rounded, unlike
                // Unity's Slider, which rounds it when wholeNumbers is set.
                value = Mathf.Clamp(value, minValue, maxValue);
                if (v == value) return;
                v = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public string text { get; set; } = "";
        public SubmitEvent onEndEdit { get; set; } = new();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new();
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }
}
