/*
 * Reports when the collider named targetName enters or leaves this trigger by broadcasting the
 * name, which LittleGame_12 collects to detect contacts.
 */
using UnityEngine;

public class ColliderTouchArea : MonoBehaviour
{

    public string targetName;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == targetName)
        {
            MessageManager.Instance.Dispatch(LittleGame.SendColliderHit, targetName);
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name == targetName)
        {
            MessageManager.Instance.Dispatch(LittleGame.SendRemoveColliderHit, targetName);
        }
    }
}
