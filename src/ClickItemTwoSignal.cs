/*
 * Broadcasts press state on LittleGame.SendPress twice for each press and each release: once as a
 * bare bool and once paired with this GameObject. Listeners of either signature receive it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickItemTwoSignal : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        MessageManager.Instance.Dispatch<bool>(LittleGame.SendPress, true);
        MessageManager.Instance.Dispatch<GameObject,bool>(LittleGame.SendPress, gameObject,true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        MessageManager.Instance.Dispatch<bool>(LittleGame.SendPress, false);
        MessageManager.Instance.Dispatch<GameObject,bool>(LittleGame.SendPress, gameObject,false);
    }
}
