/*
 * Scratch-off layer: each drag event during play adds one to count. On reaching 50 this image
 * fades out over 0.5 s while otherTarget fades in, then a parameterless erase message is sent.
 * isFinishFlag stops further counting.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EraseItem : MonoBehaviour,IDragHandler,IPointerDownHandler {
    private bool isFinishFlag;
    public int count;
    public UnityEngine.UI.Image otherTarget;
    public void OnDrag(PointerEventData eventData) {
        if (!isFinishFlag && GameGlobalController.GamePlay) {
            count++;
            if (count >= 50) {
                isFinishFlag = true;
                GetComponent<Image>().DOFade(0, 0.5f).OnComplete(()=> {
                    MessageManager.Instance.Dispatch(LittleGame.SendErase);
                });
                otherTarget.DOFade(1, 0.5f);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        
    }
}
