/*
 * Editor helper: the AddBox context-menu command puts a BoxCollider2D on every child Image, sized
 * to that Image's RectTransform sizeDelta.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AutoAddBox : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }

    [ContextMenu("AddBox")]
    public void AddBox()
    {
        // GetComponentsInChildren also returns an Image on this object itself, and it skips
        // inactive children.
        Image[] images = GetComponentsInChildren<Image>();

       

        for (int i = 0; i < images.Length; i++)
        {
            images[i].gameObject.AddComponent<BoxCollider2D>().size = images[i].rectTransform.sizeDelta;
        }

    }

}
