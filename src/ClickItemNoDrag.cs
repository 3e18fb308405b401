/*
 * Reports a tap like a plain click reporter, but a press that turns into a drag sends nothing.
 * Only a tap broadcasts the name and the world-space press point on SendClickItemName.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickItemNoDrag : MonoBehaviour, IPointerUpHandler, IDragHandler, IPointerDownHandler
{


    /// <summary>
    /// Any OnDrag during a press sets this flag. OnPointerUp reads it and then clears it for the
    /// next press.
    /// </summary>
    public bool isDrag = false;

   




    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
      
    }
    public void OnPointerUp(PointerEventData eventData)
    {

        if (isDrag == false)
        {
            Vector3 vector3 = Camera.main.ScreenToWorldPoint(eventData.pressPosition);
            vector3.z = 0;
            MessageManager.Instance.Dispatch<string, Vector3>(LittleGame.SendClickItemName, this.name, vector3);
        }

        isDrag = false;

    }
}
