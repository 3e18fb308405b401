/*
 * On release while GamePlay is true, reports on SendHitEnter whether goNum is currently colliding
 * with this object, together with goNum itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SendNumHit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject goNum;
    /// <summary>
    /// Kept up to date by the collision callbacks below, which track only goNum's transform.
    /// </summary>
    public bool isEnter;


    public void OnPointerDown(PointerEventData eventData)
    {     

    }

 
    public void OnPointerUp(PointerEventData eventData)
    {
        if (GameGlobalController.GamePlay == true)
        {
            // False is sent as well, so a listener can clear a previously entered state.
            MessageManager.Instance.Dispatch<bool, GameObject>(LittleGame.SendHitEnter, isEnter, goNum);
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform == goNum.transform)
        {
            isEnter = true;
        }

    }

    private void OnCollisionExit2D(Collision2D collision)
    {
       
        if(collision.transform == goNum.transform)
        {
            isEnter = false;
        }
    }
}
