/*
 * Reports a click by broadcasting this object's name and the press point, converted to world
 * space, on LittleGame.SendClickItemName.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickItem : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Vector3 vector3 = Camera.main.ScreenToWorldPoint(eventData.pressPosition);
        // Z is set to 0 so the point lies on the 2D plane.
        vector3.z = 0;
        MessageManager.Instance.Dispatch<string,Vector3>(LittleGame.SendClickItemName, this.name,vector3);
    }
}
