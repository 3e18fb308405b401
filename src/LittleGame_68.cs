/*
 * Listens for int payloads on SendClickItemName, such as the click count FireAddScale sends. A
 * reported value of 8, the count FireAddScale shows at full scale, wins at the click position. Any
 * other value shows failure there.
 */
using UnityEngine;

public class LittleGame_68 : MonoBehaviour
{
    bool isFinish;
    void Start()
    {
        MessageManager.Instance.AddListener<int, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
    void GetClickItem(int t1, Vector3 t2)
    {
        if (isFinish) return;
        if (t1 == 8)
        {
            isFinish= true;
            JudgePanel.Instance.ShowJudge(t2, true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
        else
        {
            JudgePanel.Instance.ShowJudge(t2, false);
        }
    }

    void Update()
    {

    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<int, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
}
