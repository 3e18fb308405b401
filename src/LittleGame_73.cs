/*
 * Wins when SendClickItemName reports a name equal to the serialized targetStr. Any other name
 * shows failure at the click position. Once won, isFinish ignores all further clicks.
 */
using UnityEngine;

public class LittleGame_73 : MonoBehaviour
{
    [SerializeField]
    string targetStr;
    bool isFinish;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);

    }
    void GetItemName(string t1, Vector3 t2)
    {
        if (isFinish) return;
        if (t1 == targetStr)
        {
            isFinish = true;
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
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
    }
}
