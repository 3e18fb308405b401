/*
 * Wins when the clicked item's name equals goTarget's name; any other click gets a wrong judgement
 * at the click position. Matching is by name, so a different object with that name also wins. Once
 * finished, clicks are ignored.
 */
using UnityEngine;

public class LittleGame_35 : MonoBehaviour
{
    private bool isFinish;
    public GameObject goTarget;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetItem);
    }

    private void GetItem(string t1, Vector3 t2) {
        if (!isFinish) {
            if (goTarget.name==t1) {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(t2, true, delegate {
                    SettlementPanel.Instance.OpenPanel();
                });
            } else {
                JudgePanel.Instance.ShowJudge(t2, false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnDestroy() {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetItem);
    }
}
