/*
 * An alignment puzzle. On each SendRabbitMove message, which the SendRabbitMove component sends on
 * pointer release, ToolBox.DisPoint2Line measures go02 to go06 against go01 and point. Success and
 * then the settlement panel follow once all five values are within their limits.
 */
using UnityEngine;

public class LittleGame_19 : MonoBehaviour
{
    public GameObject go01;
    public GameObject go02;
    public GameObject go03;
    public GameObject go04;
    public GameObject go05;
    public GameObject go06;
    public GameObject point;

    Vector3 dir = new Vector3(1, 0, 0);

    bool isFinishFlag = false;

    /// <summary>
    /// Limit for go02 to go05; go06 is compared against TextNum instead, which is looser and can be
    /// set in the inspector.
    /// </summary>
    float targetNum = 0.12f;
    public float TextNum = 0.17f;

    void Start()
    {
        dir = (go01.transform.position - point.transform.position).normalized;
        MessageManager.Instance.AddListener(LittleGame.SendRabbitMove, RabbitMove);
    }

    private void RabbitMove()
    {
        if (!isFinishFlag && GameGlobalController.GamePlay)
        {
            float distance02 = ToolBox.DisPoint2Line(go02.transform.position, go01.transform.position, point.transform.position);
            float distance03 = ToolBox.DisPoint2Line(go03.transform.position, go01.transform.position, point.transform.position);
            float distance04 = ToolBox.DisPoint2Line(go04.transform.position, go01.transform.position, point.transform.position);
            float distance05 = ToolBox.DisPoint2Line(go05.transform.position, go01.transform.position, point.transform.position);
            float distance06 = ToolBox.DisPoint2Line(go06.transform.position, go01.transform.position, point.transform.position);

            Debug.Log(distance06);

            // All five checks must hold at the same moment. For example, go03 at 0.13 fails the
            // round even if the rest are near zero, and a new check needs another release.
            if (distance02 <= targetNum &&
            distance03 <= targetNum &&
            distance04 <= targetNum &&
            distance05 <= targetNum &&
            distance06 <= TextNum)
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener(LittleGame.SendRabbitMove, RabbitMove);
    }
}
