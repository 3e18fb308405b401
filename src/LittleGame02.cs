/*
 * Runs a drag-and-drop puzzle. TouchArea broadcasts the object under the pointer on every drop,
 * and this class reacts only when that object is currentTouchArea. It then hides the dragged text,
 * shows the end text, and opens the settlement panel after a correct judgement. Start stores the
 * text's transform, and OnDisable restores it and both texts' visibility.
 */
using UnityEngine;
using DG.Tweening;
public class LittleGame02 : MonoBehaviour
{
    public GameObject targetTextGo;
    public GameObject endTargetTextGo;
    /// <summary>
    /// 当前拉到的 目标 文本
    /// </summary>
    public GameObject currentTouchArea;

    private bool isFinishFlag = false;

    TransInfo targetText_TInfo;
    private void Start ( )
    {
        // Captured in local space in Start, so RestDatas returns the text to where it sat at
        // startup.
        targetText_TInfo = new TransInfo(targetTextGo.transform);
        MessageManager.Instance.AddListener<GameObject>( LittleGame.DropUI , DropUI );
    }

    private void DropUI(GameObject t1)
    {
        // A drop on any other object is ignored and produces no wrong judgement.
        if(t1 == currentTouchArea)
        {
            targetTextGo.SetActive(false);
            endTargetTextGo.SetActive(true);
            isFinishFlag = true;
            JudgePanel.Instance.ShowJudge(currentTouchArea.transform.position, true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
    }

    private void RestDatas ( )
    {
        targetText_TInfo.RestInfo();
        targetTextGo.SetActive( true );
        endTargetTextGo.SetActive( false );
        isFinishFlag = false;
    }

    private void OnDisable ( )
    {
        RestDatas();
    }

    private void OnDestroy ( )
    {
        MessageManager.Instance.RemoveListener<GameObject>( LittleGame.DropUI , DropUI );
    }
}
