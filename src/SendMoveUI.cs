using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drop target that sends the transform of whatever was dragged onto it as SendMoveUI.
/// </summary>
public class SendMoveUI : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData eventData)
    {
        MessageManager.Instance.Dispatch<Transform>(LittleGame.SendMoveUI, eventData.pointerDrag.transform);
    }
}
