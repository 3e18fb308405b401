/*
 * A level won by moving targetItem. When a SendMoveUI message names it during play, the item
 * hides, and the CutTime coroutine shows the head, then the winning judgment, then the settlement
 * panel. Until then, each of the three buttons only shows a failing judgment at its own position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LittleGame_07 : MonoBehaviour
{
    public Transform targetItem;
    public Transform targetPerson;

    public Button btnLeft;
    public Button btnRight;
    public Button btnCenter;

    public GameObject go_Head;

    private bool isFinish;
    private void Awake()
    {
        MessageManager.Instance.AddListener<Transform>(LittleGame.SendMoveUI, SendMoveUI);
        btnCenter.onClick.AddListener(() => {

            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnCenter.transform.position, false);
            }
        });
        btnLeft.onClick.AddListener(() => {

            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnLeft.transform.position, false);
            }
        });
        btnRight.onClick.AddListener(()=> {

            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnRight.transform.position, false);
            }
        });

    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<Transform>(LittleGame.SendMoveUI, SendMoveUI);
    }

    private void SendMoveUI(Transform target)
    {
        if (targetItem == target)
        {
            if (GameGlobalController.GamePlay)
            {
                targetItem.gameObject.SetActive(false);
                // Set before the coroutine starts, so button taps during the 0.6 s sequence show
                // no judgment.
                isFinish = true;
                StartCoroutine(CutTime());
            }
        }
    }

    private IEnumerator CutTime()
    {
        // CanOperationPanel is cleared first and is not set back here. The head appears after 0.3
        // s, and the judgment after a further 0.3 s.
        GameGlobalController.CanOperationPanel = false;
        yield return new WaitForSeconds(0.3f);
        go_Head.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        JudgePanel.Instance.ShowJudge(targetPerson.position,true,()=> {
            SettlementPanel.Instance.OpenPanel();
        });
    }
}
