/*
 * A wipe-then-find level. A SendErase message sets isErase, after which clicking goTarget wins at
 * goTarget's own position and opens the settlement panel. Clicks before the erase, or on anything
 * else, get a failing judgment at the click point. Disabling the level fades targetText back to
 * full opacity over 0.1 s with DOTween and clears both flags.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_13 : MonoBehaviour
{

    public GameObject goTarget;

    public bool isErase;


    [SerializeField]
    private Text targetText;

    private bool isFinishFlag;
    private void Start()
    {
        MessageManager.Instance.AddListener<string,Vector3>(LittleGame.SendClickItemName, GetClickItemName);
        MessageManager.Instance.AddListener(LittleGame.SendErase, GetEraseInfo);
    }

    private void GetEraseInfo()
    {
        isErase = true;
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
        MessageManager.Instance.RemoveListener(LittleGame.SendErase, GetEraseInfo);
    }

    private void GetClickItemName(string t1,Vector3 pos)
    {
        if (!isFinishFlag)
        {
            // Clicking the target before erasing is judged wrong but does not end the level.
            if (t1 == goTarget.name&&isErase)
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(goTarget.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(pos, false);
            }
        }
    }

    private void ResetDatas()
    {
        targetText.DOFade(1, 0.1f);
        isErase = false;
        isFinishFlag = false;
    }

    private void OnDisable()
    {
        ResetDatas();
    }
}
