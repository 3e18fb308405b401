/*
 * Treats dragging over this object as erasing. After 20 drag events in one press while GamePlay is
 * true, it fades targetTex out over 0.5 s. It then calls ShowJudge with true and a callback that
 * opens SettlementPanel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EraseFinish : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public Text targetTex;
    public int count = 0;
    private bool isFinish = false;
    public void OnDrag(PointerEventData eventData)
    {
        if(isFinish == false&& GameGlobalController.GamePlay == true)
        {
            count++;
            if(count >= 20)
            {
                // isFinish is set before the fade starts, so drags during the 0.5 s tween cannot
                // start it again.
                isFinish = true;

                targetTex.DOFade(0, 0.5f).OnComplete(() =>
                {

                    JudgePanel.Instance.ShowJudge(true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });

                });


            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
       
    }

   
    public void OnPointerUp(PointerEventData eventData)
    {
        count = 0;
    }

    
}
