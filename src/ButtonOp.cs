/*
 * Reports a direction button as held or released. Pointer down plays the click sound and
 * dispatches true under currentType, and pointer up dispatches false; LittleGame_20 turns these
 * into movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonOp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public ButtonType currentType;
    public enum ButtonType
    {
        Up, Down, Left, Right
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(MusicType.Click);
        MessageManager.Instance.Dispatch<bool>(currentType, true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MessageManager.Instance.Dispatch<bool>(currentType, false);
    }
}
