/*
 * Drag-to-erase text: while GamePlay is set, every OnDrag call adds one. At 20, the text fades to
 * transparent over 0.5 s and then broadcasts SendErase, which LittleGame_45 turns into a success.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EraseText : MonoBehaviour, IDragHandler
{

    private bool isFinishFlag;
    public int count;
    public Text currentText;
    private void Start()
    {
        // If no Text is assigned, the one on the same object is used.
        if (currentText == null)
        {
            currentText = GetComponent<Text>();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isFinishFlag && GameGlobalController.GamePlay)
        {
            count++;
            if (count >= 20)
            {
                // The flag is set before the fade so that later drags cannot start a second fade
                // or send a second SendErase.
                isFinishFlag = true;
                currentText.DOFade(0, 0.5f).OnComplete(() =>
                {
                    MessageManager.Instance.Dispatch(LittleGame.SendErase);
                });
            }
        }
    }
}
