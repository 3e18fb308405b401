/*
 * On pointer release during play, dispatches SendRabbitMove with no data, which prompts
 * LittleGame_19 to check its alignment.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SendRabbitMove : MonoBehaviour, IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        if (GameGlobalController.GamePlay)
        {
            MessageManager.Instance.Dispatch(LittleGame.SendRabbitMove);
        }
    }
}
