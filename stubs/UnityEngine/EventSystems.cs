// Stand-in for the Unity engine's event system (UnityEngine.EventSystems). Pointer is the
// host-facing part: it delivers a gesture to a named object as Unity's input module does, each
// event to the first object up the hierarchy that handles it; a release sends pointer up, then the
// click or the drop, then end drag.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public GameObject pointerDrag;
        public GameObject pointerPress;
        public RaycastResult pointerCurrentRaycast;
        public bool dragging;
    }

    /// <summary>
    /// One finger or mouse press: Press, then Move (the first move begins a drag when something
    /// handles it), then Release over an object: pointer up first, then the click (no drag) or the
    /// drop on that object, then the end of the drag, in the order of Unity's input module.
    /// </summary>
    public sealed class Pointer
    {
        readonly PointerEventData data = new PointerEventData();
        readonly GameObject over;

        Pointer(GameObject target, Vector2 pos)
        {
            over = target;
            data.position = data.pressPosition = pos;
            data.pointerCurrentRaycast.gameObject = target;
        }

        /// <summary>Where a player would touch an object: its world position on the screen.</summary>
        public static Vector2 ScreenPoint(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

        public static Pointer Press(GameObject target, Vector2? pos = null)
        {
            Pointer p = new Pointer(target, pos ?? ScreenPoint(target));
            p.data.pointerPress = Execute<IPointerDownHandler>(target, p.data, h => h.OnPointerDown(p.data));
            p.data.pointerDrag = Handler<IDragHandler>(target);
            return p;
        }

        public Pointer MoveTo(Vector2 pos)
        {
            data.delta = pos - data.position;
            data.position = pos;
            if (data.pointerDrag == null) return this;
            if (!data.dragging)
            {
                data.dragging = true;
                Execute<IBeginDragHandler>(data.pointerDrag, data, h => h.OnBeginDrag(data));
            }
            Execute<IDragHandler>(data.pointerDrag, data, h => h.OnDrag(data));
            return this;
        }

        /// <summary>Moves in steps from where the pointer is to pos.</summary>
        public Pointer MoveTo(Vector2 pos, int steps)
        {
            Vector2 from = data.position;
            for (int i = 1; i <= steps; i++) MoveTo(from + (pos - from) * (i / (float)steps));
            return this;
        }

        /// <summary>Lifts the pointer with dropOn under it (the pressed object when none is named).</summary>
        public void Release(GameObject dropOn = null)
        {
            GameObject under = dropOn ?? over;
            data.pointerCurrentRaycast.gameObject = under;
            Execute<IPointerUpHandler>(data.pointerPress ?? over, data, h => h.OnPointerUp(data));
            if (!data.dragging)
            {
                GameObject click = Handler<IPointerClickHandler>(under);
                if (click != null && click == Handler<IPointerClickHandler>(over))
                    Execute<IPointerClickHandler>(click, data, h => h.OnPointerClick(data));
            }
            else
            {
                Execute<IDropHandler>(under, data, h => h.OnDrop(data));
                Execute<IEndDragHandler>(data.pointerDrag, data, h => h.OnEndDrag(data));
            }
        }

        public static void Tap(GameObject target, Vector2? pos = null) => Press(target, pos).Release();

        public static void Enter(GameObject target)
        {
            PointerEventData d = new PointerEventData { position = ScreenPoint(target) };
            d.pointerCurrentRaycast.gameObject = target;
            Execute<IPointerEnterHandler>(target, d, h => h.OnPointerEnter(d));
        }

        static List<T> Handlers<T>(GameObject go)
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.components.ToArray())
                if (c is T t && !(c is Behaviour b && !b.isActiveAndEnabled)) list.Add(t);
            return list;
        }

        static GameObject Handler<T>(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return null;
            for (Transform t = go.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        static GameObject Execute<T>(GameObject go, PointerEventData d, Action<T> call)
        {
            GameObject h = Handler<T>(go);
            if (h == null) return null;
            foreach (T t in Handlers<T>(h))
            {
                try { call(t); }
                catch (Exception e) { Engine.Errors.Add(e); Debug.LogError(e.ToString()); }
            }
            return h;
        }
    }
}
