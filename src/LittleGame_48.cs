/*
 * Two-step puzzle: dragging goHair, which is reported through SendDragItem, makes goCryFace
 * visible. A later click whose item name equals goCryFace's name shows success at the face and
 * then opens settlement. Clicks on other items are ignored and show no failure judge.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LittleGame_48 : MonoBehaviour
{

    public GameObject goHair;
    public GameObject goCryFace;
    private bool isFinish;

    private void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendDragItem, SelectItem);
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }

    private void GetClickItem(string arg1, Vector3 arg2)
    {
        if (isFinish)
        {
            return;
        }
        // Matching is by name, so any clicked object with the same name also passes.
        if (arg1 == goCryFace.name)
        {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(goCryFace.transform.position, true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
    }

    private void SelectItem(GameObject arg1)
    {
        if (arg1 == goHair)
        {
            goCryFace.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendDragItem, SelectItem);
    }
}
