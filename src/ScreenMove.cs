/*
 * Drags an object horizontally in world space. Pointer down records how far the touch is from the
 * object on screen, and each drag keeps that offset while moving to the touch's x, clamped between
 * targetX and startX. Raycasting on the object's MaskableGraphic stays off until release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScreenMove : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public float startX;
    public float targetX;

    private Vector2 offsetPos;
    private Vector3 lastScreenPos;
    protected virtual void Start()
    {
        // startX is the object's initial world x, so the object can be dragged no further than
        // where it began; targetX is the other limit.
        startX = transform.position.x;
    }
    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector2 pos = eventData.position - offsetPos;    //鼠标位置-偏移值=UGUI坐标
        Vector3 tarPos = Camera.main.ScreenToWorldPoint(pos);    //UGUI坐标转换为世界坐标
        tarPos.z = transform.position.z;    //将对象的z坐标赋值给物体
        tarPos.y = transform.position.y;

        if (tarPos.x < targetX)
        {
            tarPos.x = targetX;
        }
        else if (tarPos.x > startX)
        {
            tarPos.x = startX;
        }

        transform.position = tarPos;

        // With raycastTarget off, pointer hits pass through the dragged graphic, so a drop handler
        // beneath it, such as GetDropItem, can receive the drop.
        GetComponent<MaskableGraphic>().raycastTarget = false;
    }
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        Vector3 tempMouse = transform.position;
        offsetPos = eventData.position - (Vector2)Camera.main.WorldToScreenPoint(tempMouse);
        GetComponent<MaskableGraphic>().raycastTarget = false;
    }
    public virtual void OnPointerUp(PointerEventData eventData)
    {
        GetComponent<MaskableGraphic>().raycastTarget = true;
    }
}
