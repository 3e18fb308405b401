/*
 * Tapping the item named WaterTap toggles the water flow. Once PressHole reports a hold of at
 * least two seconds while the flow is visible, the full-water image fades in over one second, then
 * success is shown and the settlement panel opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_16 : MonoBehaviour
{
    public GameObject go_Waterflow;
    public Image img_WaterFull;
    bool isFinishFlag = false;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
        MessageManager.Instance.AddListener<int>(LittleGame.SendPressHoleTime, GetSeconds);
    }

    private void GetSeconds(int t1)
    {
        // PressHole dispatches every frame once two seconds have passed, so the flag and the
        // listener removal below keep the fade and the judge from starting again.
        if (!isFinishFlag && t1 >= 2 && go_Waterflow.activeSelf)
        {
            isFinishFlag = true;
            MessageManager.Instance.RemoveListener<int>(LittleGame.SendPressHoleTime, GetSeconds);
            img_WaterFull.DOFade(1, 1).OnComplete(() => {
                JudgePanel.Instance.ShowJudge(true, () => {
                    SettlementPanel.Instance.OpenPanel();
                });
            });
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
        MessageManager.Instance.RemoveListener<int>(LittleGame.SendPressHoleTime, GetSeconds);
    }

    private void GetClickItemName(string itemName, Vector3 pos)
    {
        if (itemName == "WaterTap")
        {
            go_Waterflow.SetActive(!go_Waterflow.activeSelf);
        }
    }
}
