using UnityEngine;

/// <summary>
/// Sends the name of whatever touches this object as SendHitItem.
/// </summary>
public class SendHitItemName : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        MessageManager.Instance.Dispatch<string>(LittleGame.SendHitItem, collision.name);
    }
}
