/*
 * A drop puzzle. When GetDropItem reports that target was dropped during play, success requires
 * its x scale to be at most 0.6. A target that is too large shows the judge, and every drop that
 * does not win returns target to its starting local position.
 */
using DG.Tweening;
using UnityEngine;

public class LittleGame_23 : MonoBehaviour
{
    bool isFinish = false;

    public Transform target;
    bool isOpenChangeScale = false;
    Vector3 targetStartPos;
    void Start()
    {
        // Saved once here so that each failed drop can restore it.
        targetStartPos = target.localPosition;
        MessageManager.Instance.AddListener<GameObject>(LittleGame.DropUI, DropUI);
    }

    private void DropUI(GameObject t1)
    {
        if (isFinish)
        {
            return;
        }
        if (t1==target.gameObject && GameGlobalController.GamePlay)
        {
            if (target.transform.localScale.x <= 0.6f) 
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(t1.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
                return;
            }
            else
            {
                JudgePanel.Instance.ShowJudge();
            }
        }
        target.localPosition = targetStartPos;
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.DropUI, DropUI);
    }
}
