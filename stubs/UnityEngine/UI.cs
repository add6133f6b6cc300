// Stand-in for Unity's UI, event system and events: Image, Text, RawImage, Button (onClick,
// interactable), VerticalLayoutGroup, RectTransformUtility, PointerEventData and the pointer handler
// interfaces, UnityEvent and UnityAction. They keep state and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>Stand-in: a listener set in the scene, as the inspector would; RemoveAllListeners
        /// keeps it.</summary>
        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        internal UnityEvent CloneFor(Func<object, object> remap)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction a in persistent)
            {
                object target = remap(a.Target);
                copy.persistent.Add(target == a.Target ? a : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, a.Method));
            }
            return copy;
        }

        public void Invoke()
        {
            foreach (UnityAction a in persistent.Concat(listeners).ToList()) Engine.Listen(a);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
        /// <summary>
        /// Empty in this stub; Unity's version computes the group's vertical layout sizes from its
        /// children.
        /// </summary>
        public void CalculateLayoutInputVertical() { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        static Vector2 Local(RectTransform rect, Vector2 screenPoint)
        {
            Vector3 p = rect.position;
            return new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
        }

        /// <summary>
        /// Unlike Unity, which tests the rectangle's real corners, this checks a box of sizeDelta
        /// centred on position, so pivot, rotation and scale are ignored.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Vector2 l = Local(rect, screenPoint);
            return Math.Abs(l.x) <= rect.sizeDelta.x / 2 && Math.Abs(l.y) <= rect.sizeDelta.y / 2;
        }

        /// <summary>
        /// Ignores cam and always returns true, with the point taken relative to position. Unity
        /// projects through the camera onto the rotated, scaled rectangle.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Local(rect, screenPoint);
            return true;
        }
    }
}
