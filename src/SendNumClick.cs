using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Keypad key: each tap sends its digit as SendNum.
/// </summary>
public class SendNumClick : MonoBehaviour, IPointerClickHandler
{
    public string num;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(MusicType.Click);
        MessageManager.Instance.Dispatch<string>(LittleGame.SendNum, num);
    }
}
