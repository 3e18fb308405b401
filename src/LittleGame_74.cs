/*
 * Every drag reported through SendDragItem shows a failure mark at the dragged object's position.
 * This script has no way to win.
 */
using UnityEngine;

public class LittleGame_74 : MonoBehaviour
{
    void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendDragItem, GetDragItem);
    }

    void GetDragItem(GameObject t1)
    {
        JudgePanel.Instance.ShowJudge(t1.transform.position, false);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendDragItem, GetDragItem);
    }
}
