/*
 * Broadcasts every 2D collision start and end on SendHitItem as the other object's Transform,
 * paired with true on enter and false on exit.
 */
using UnityEngine;

public class SendHitEnterAndExit : MonoBehaviour
{


    private void OnCollisionEnter2D(Collision2D collision)
    {

        MessageManager.Instance.Dispatch<Transform, bool>(LittleGame.SendHitItem, collision.transform, true);

    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        MessageManager.Instance.Dispatch<Transform, bool>(LittleGame.SendHitItem, collision.transform,false);
    }
}
