// Stand-in for the Unity engine's UI packages (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events) and TextMesh Pro (TMPro): components that keep their values, UnityEvent
// listeners, and the pointer events that the start delivers to a named object. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg) => listeners?.Invoke(arg);
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public int pointerId;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void Fire(EventTriggerType type, BaseEventData data)
        {
            foreach (Entry e in triggers.ToList())
                if (e.eventID == type) e.callback?.Invoke(data);
        }
    }

    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// Sends a pointer event to the object, as the engine's input module does: its handlers,
        /// its EventTrigger entries, and a click on an interactable Button (only the click heeds
        /// interactable).
        /// </summary>
        public static void Send(GameObject target, EventTriggerType type, int pointerId = 0)
        {
            if (target == null || !target.activeInHierarchy) return;
            PointerEventData data = new PointerEventData { pointerId = pointerId };
            foreach (Component c in target.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                Handle(() =>
                {
                    switch (type)
                    {
                        case EventTriggerType.PointerDown: (c as IPointerDownHandler)?.OnPointerDown(data); break;
                        case EventTriggerType.PointerUp: (c as IPointerUpHandler)?.OnPointerUp(data); break;
                        case EventTriggerType.PointerEnter: (c as IPointerEnterHandler)?.OnPointerEnter(data); break;
                        case EventTriggerType.PointerExit: (c as IPointerExitHandler)?.OnPointerExit(data); break;
                    }
                    if (c is EventTrigger trigger) trigger.Fire(type, data);
                });
            }
            if (type == EventTriggerType.PointerClick)
            {
                Button button = target.GetComponent<Button>();
                // Only the button's own flag is checked, whereas Unity's Selectable also stops
                // being interactable under a parent CanvasGroup whose interactable is false.
                if (button != null && button.isActiveAndEnabled && button.interactable) Handle(button.onClick.Invoke);
            }
        }

        /// <summary>A handler that throws is logged, as the engine does, and the others still run.</summary>
        static void Handle(Action handler)
        {
            try { handler(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        /// <summary>
        /// Empty for every subclass here, so an Image does not resize to its sprite the way Unity's
        /// Image does.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float current;
        /// <summary>
        /// Changing minValue or maxValue afterwards does not reclamp the stored value, unlike
        /// Unity's Slider, and no change event is raised here.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

}

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
        public void SetText(string text) => this.text = text;
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}
