/*
 * A flip card that shows either the face sprite, read from its Image in Start, or sp_Back. Setting
 * IsOpen turns the card to 90 degrees on y in 0.3 s, swaps the sprite, then turns it back. The
 * card starts open and closes itself 3 s after Start. SendOpenLevel closes it after 1 s. Clicking
 * a closed card opens it and dispatches imgID together with the card through SendImgID.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwitchImg : MonoBehaviour, IPointerClickHandler
{
    Image img;
    [SerializeField]
    bool isOpen = true;
    bool isClick = true;
    [SerializeField]
    private Sprite sp_Back;
    Sprite sp_Forward;
    [SerializeField]
    int imgID;

    IEnumerator Start()
    {
        img = GetComponent<Image>();
        this.sp_Forward = img.sprite;
        MessageManager.Instance.AddListener(LittleGame.SendOpenLevel, this.OpenLevel);
        MessageManager.Instance.AddListener<bool>(LittleGame.SendCanClick, this.CanClick);
        // Start runs as a coroutine, so the listeners are added first and the automatic close
        // comes 3 s later.
        yield return new WaitForSeconds(3f);
        this.IsOpen = false;
    }
    void CanClick(bool t1)
    {
        // Any card's click lock can be overridden here, including during a flip.
        this.isClick = t1;
    }
    void OpenLevel()
    {
        StartCoroutine(this.CutTime());
    }
    IEnumerator CutTime()
    {
        yield return new WaitForSeconds(1f);
        this.IsOpen = false;
    }
    public bool IsOpen
    {
        get
        {
            return isOpen;
        }
        set
        {
            // The field changes right away, while the sprite swaps only after the first half turn.
            this.ImgOpen(value);
            this.isOpen = value;


        }
    }

    void ImgOpen(bool isOpen)
    {
        // Clicks stay blocked until the return turn completes, about 0.6 s later.
        this.isClick = false;
        this.transform.DORotate(new Vector3(0, 90, 0), 0.3f).OnComplete(() =>
         {
             // This isOpen is the parameter for the requested state; it hides the field of the
             // same name.
             if (isOpen)
             {
                 this.img.sprite = this.sp_Forward;
             }
             else
             {
                 this.img.sprite = this.sp_Back;
             }
             this.transform.DORotate(Vector3.zero, 0.3f).OnComplete(() =>
             {
                 this.isClick = true;
             });
         }
         );

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only a closed card that accepts clicks responds. Open cards and cards mid-flip ignore
        // the click.
        if (!this.IsOpen && this.isClick)
        {
            this.IsOpen = true;
            MessageManager.Instance.Dispatch<int, SwitchImg>(LittleGame.SendImgID, this.imgID, this);
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendCanClick, this.CanClick);
        MessageManager.Instance.RemoveListener(LittleGame.SendOpenLevel, this.OpenLevel);
    }
}
