/*
 * Times how long the hole is held. While it is pressed during play, each frame dispatches the
 * whole seconds held through SendPressHoleTime once that reaches two; LittleGame_16 checks this
 * value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PressHole : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    System.DateTime lastDateTime;
    bool isPress = false;
    public void OnPointerDown(PointerEventData eventData)
    {
        lastDateTime = System.DateTime.Now;
        isPress = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPress = false;
    }

    private void Update()
    {
        if (isPress && GameGlobalController.GamePlay)
        {
            // Whole seconds held in total, past a minute too.
            int second = (int)(System.DateTime.Now - lastDateTime).TotalSeconds;
            if (second >= 2)
            {
                MessageManager.Instance.Dispatch<int>(LittleGame.SendPressHoleTime,second);
            }
        }
        else
        {
            // Restarting the clock whenever the hole is not pressed, or play has stopped, means a
            // pause during a press starts the count over.
            lastDateTime = System.DateTime.Now;
        }
        
    }
}
