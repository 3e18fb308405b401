/*
 * Reports currentId to the active LittleGame01 whenever a pointer enters this UI element, and does
 * nothing when no such game exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class SendTargetID : MonoBehaviour , IPointerEnterHandler
{
    /// <summary>
    /// 当前目标的ID
    /// </summary>
    public int currentId ;

    public void OnPointerEnter ( PointerEventData eventData )
    {

        if(LittleGame01.Instance != null)
        {
            LittleGame01.Instance.AddTargetTouchPoint( currentId );
        }
    }
}
