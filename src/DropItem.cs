/*
 * A DragUI item that records its world-space transform at Start and calls RestInfo on it at every
 * release, before the base release runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class DropItem : DragUI
{
    private TransInfo currentInfo;
    protected override void Start()
    {
        base.Start();
        currentInfo = new TransInfo(this.transform, Space.World);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        currentInfo.RestInfo();
        base.OnPointerUp(eventData);
    }
}
