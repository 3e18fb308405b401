/*
 * Lets the pointer carry a UI element by converting screen positions through the main camera, and
 * turns off its own graphic's raycast flag from press to release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 拖拽UI：按住后跟随指针移动并保持按下时的偏移；拖动中关闭射线检测，让下面的目标收到Drop，松开后恢复
/// </summary>
public class DragUI : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private Vector2 offsetPos;

    protected virtual void Start()
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector2 pos = eventData.position - offsetPos;    //鼠标位置-偏移值=UGUI坐标
        Vector3 tarPos = Camera.main.ScreenToWorldPoint(pos);    //UGUI坐标转换为世界坐标
        // The Vector2 gives ScreenToWorldPoint a depth of 0, so z is reset to the object's own
        // depth.
        tarPos.z = transform.position.z;
        transform.position = tarPos;
        GetComponent<MaskableGraphic>().raycastTarget = false;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // This is the screen-pixel gap between the press point and the object's projected
        // position. OnDrag subtracts it so the grabbed point stays under the pointer.
        offsetPos = eventData.position - (Vector2)Camera.main.WorldToScreenPoint(transform.position);
        GetComponent<MaskableGraphic>().raycastTarget = false;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        GetComponent<MaskableGraphic>().raycastTarget = true;
    }
}
