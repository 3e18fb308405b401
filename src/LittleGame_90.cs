/*
 * Wins when SendHitEnter has marked both goTarget01 and goTarget02 as entered, and goThree's x
 * scale is larger than each target's x scale. Winning calls ShowJudge(true), whose callback opens
 * the settlement panel.
 */
using UnityEngine;

public class LittleGame_90 : MonoBehaviour
{
    public GameObject goThree;
    public GameObject goTarget01;
    public GameObject goTarget02;
    public bool isEnter01;
    public bool isEnter02;
    private bool isFinish = false;
    void Start()
    {
        MessageManager.Instance.AddListener<bool, GameObject>(LittleGame.SendHitEnter, GetHitEnter);
    }

    private void GetHitEnter(bool t1, GameObject go1)
    {
        // Each message updates only its own target's flag, and then the whole condition is
        // rechecked, so the two targets can be reported in either order.
        if(go1 == goTarget01)
        {
            isEnter01 = t1;
        }
        else if (go1 == goTarget02)
        {
            isEnter02 = t1;
        }

        // For example, goThree at x scale 1.5 against targets at 1 and 1.2 passes the size test.
        if(isFinish == false&& goThree.transform.localScale.x>goTarget01.transform.localScale.x
            && goThree.transform.localScale.x > goTarget02.transform.localScale.x&&isEnter01 == true
            && isEnter02 == true)
        {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<bool,GameObject>(LittleGame.SendHitEnter,GetHitEnter);
    }
}
