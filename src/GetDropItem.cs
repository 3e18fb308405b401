/*
 * When something is dropped here, forwards the dragged object through the DropUI message, which
 * LittleGame_23 checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GetDropItem : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData eventData)
    {
        MessageManager.Instance.Dispatch<GameObject>(LittleGame.DropUI, eventData.pointerDrag);
    }
}
