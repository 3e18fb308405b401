/*
 * Extends DragUI so that the SendCanDrag message can switch dragging off. It also announces press
 * and release through SendZoom, sending true or false together with this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchLimitDrag : DragUI
{
    bool canDrag = true;
   protected override void Start()
    {
        base.Start();
        MessageManager.Instance.AddListener<bool>(LittleGame.SendCanDrag, CanDrag);
    }

    private void CanDrag(bool t1)
    {
        // Holds the last value received; it starts true, so dragging works until a false arrives.
        canDrag = t1;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        MessageManager.Instance.Dispatch<bool,GameObject>(LittleGame.SendZoom, true, gameObject);
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if (canDrag)
        {
            base.OnDrag(eventData); 
        }
        else
        {
            // While dragging is blocked, raycasting on the graphic is turned back on so the object
            // can still be hit.
            GetComponent<MaskableGraphic>().raycastTarget = true;
        }
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        MessageManager.Instance.Dispatch<bool, GameObject>(LittleGame.SendZoom, false, gameObject);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendCanDrag, CanDrag);
    }
}
