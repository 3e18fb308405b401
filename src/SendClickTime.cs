/*
 * Clickable item that plays the click sound and broadcasts its own GameObject, with the current
 * time, on SendClickTime, which is the message LittleGame_53 collects.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SendClickTime : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(MusicType.Click);
        MessageManager.Instance.Dispatch<GameObject, DateTime>(LittleGame.SendClickTime, gameObject, DateTime.Now);
    }
}
