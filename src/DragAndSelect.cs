/*
 * Turns a press on a DragUI item into either a select or a drag. OnDrag records whether the drag
 * counts, and OnPointerUp broadcasts SelectItem with the world press point, or SendDragItem.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class DragAndSelect : DragUI {

    [SerializeField]
    private bool isDrag;

    [SerializeField]
    private bool isLimit;

    public override void OnDrag(PointerEventData eventData)
    {

        // Without isLimit, drags made while GamePlay is false do not count, so their release is
        // treated as a selection.
        if (!isLimit)
        {
            if (GameGlobalController.GamePlay)
            {
                isDrag = true;
            }
            else
            {
                isDrag = false;
            }
        }
        else
        {
            isDrag = true;
        }
        base.OnDrag(eventData);
    }


    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (!isDrag)
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(eventData.pressPosition);
            point.z = 0;
            MessageManager.Instance.Dispatch(LittleGame.SelectItem, this.gameObject, point);
        }
        else
        {
            MessageManager.Instance.Dispatch(LittleGame.SendDragItem, this.gameObject);
        }
        // Cleared so the next press starts as a tap.
        isDrag = false;
    }
}
