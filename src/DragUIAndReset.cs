/*
 * A DragUI that, on release, broadcasts its own GameObject on SendClickItemName and then snaps
 * back to the local position recorded in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragUIAndReset : DragUI
{
    public Vector3 startPos;

    protected override void Start()
    {
        base.Start();
        startPos = transform.localPosition;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        MessageManager.Instance.Dispatch<GameObject>(LittleGame.SendClickItemName, gameObject);
        // The reset comes after the dispatch, so listeners still see the position where the object
        // was dropped.
        transform.localPosition = startPos;
    }
}
