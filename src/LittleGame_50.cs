/*
 * Shake puzzle: every click before completion shows failure at the click point. When the gyro's
 * user acceleration exceeds 1 on x or y, goRotateItem spins to 2100 degrees on z over 4 seconds.
 * Settlement opens when the spin ends, with no success judge shown.
 */
using DG.Tweening;
using UnityEngine;

public class LittleGame_50 : MonoBehaviour
{

    private bool isFinish;
    public GameObject goRotateItem;

    private void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickPos);
    }

    private void GetClickPos(string arg1, Vector3 arg2)
    {
        if (!isFinish)
        {
            JudgePanel.Instance.ShowJudge(arg2, false);
        }
    }

    private void Press(bool arg1)
    {
    }

    private void Update()
    {
        if (!isFinish && GameGlobalController.GamePlay)
        {
            if (Input.gyro.userAcceleration.x > 1f || Input.gyro.userAcceleration.y > 1f)
            {
                isFinish = true;
                // FastBeyond360 keeps the full turns, so 2100 degrees plays as about five and
                // five-sixths rotations rather than as the 300-degree remainder.
                goRotateItem.transform.DORotate(new Vector3(0, 0, 2100), 4f, RotateMode.FastBeyond360).OnComplete(() =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }

        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickPos);
    }
}
