/*
 * A tap puzzle. A SendClickItemName message naming "target" shows success at the tap position and
 * then the settlement panel, while any other name shows the judge there; after success, all
 * messages are ignored.
 */
using UnityEngine;

public class LittleGame_26 : MonoBehaviour
{
    bool isFinish = false;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
    }

    private void GetItemName(string targetName,Vector3 pos)
    {
        if (isFinish)
        {
            return;
        }
        // Matches the exact name string, including case.
        if (targetName == "target")
        {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(pos, true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
        else
        {
            JudgePanel.Instance.ShowJudge(pos);
        }
    }

    void Update()
    {
        
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
    }
}
