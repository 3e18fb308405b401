/*
 * Uses 2D collisions to track whether goTouch is touching this object. On pointer release while
 * GamePlay is true, it broadcasts this GameObject on SendHitItem, but only if goTouch is touching.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointUpTouchSendHit : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public GameObject goTouch;
    /// <summary>
    /// Set when a collision with goTouch begins and cleared when it ends; collisions with anything
    /// else are ignored.
    /// </summary>
    public bool isEnter;



 

    public void OnPointerDown(PointerEventData eventData)
    {
      
     

       
    }

    
    public void OnPointerUp(PointerEventData eventData)
    {
        
        if (isEnter == true && GameGlobalController.GamePlay == true)
        {
            MessageManager.Instance.Dispatch(LittleGame.SendHitItem, gameObject);
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.gameObject == goTouch)
        {
            isEnter = true;
        }
           
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.gameObject == goTouch)
        {
            isEnter = false;
        }
           
    }
}
