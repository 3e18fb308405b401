/*
 * Wins when a press is released with go_RedCorrcet and go_Wrong at least finishDis apart in local
 * coordinates. Releases closer than that do nothing, and any item click is judged wrong.
 */
using UnityEngine;

public class LittleGame_37 : MonoBehaviour
{
    public GameObject go_RedCorrcet;
    public GameObject go_Wrong;

    [SerializeField]
    private float finishDis = 50;
    private bool isFinish;
    void Start()
    {
        MessageManager.Instance.AddListener<bool>(LittleGame.SendPress, Press);
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }

    private void GetClickItem(string t1, Vector3 t2) {
        JudgePanel.Instance.ShowJudge(t2, false);
    }

    private void Press(bool t1) {
        if (!t1) {
            // Example: local positions (0,0,0) and (30,40,0) are exactly 50 apart, which meets the
            // default finishDis.
            if (!isFinish && Vector3.Distance(go_RedCorrcet.transform.localPosition, go_Wrong.transform.localPosition) >= finishDis) {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, delegate {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    void OnDestroy() {
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendPress, Press);
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
}
