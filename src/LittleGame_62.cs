/*
 * Won by dragging target off screen and letting go. A release reported through SendPress is judged
 * by projecting target to screen space. Any SendClickItemName click shows a failure mark at the
 * reported position.
 */
using UnityEngine;

public class LittleGame_62 : MonoBehaviour
{
    public GameObject target;
    bool isFinish;

    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
        MessageManager.Instance.AddListener<GameObject, bool>(LittleGame.SendPress, Press);
    }
    void Press(GameObject t1, bool t2)
    {
        // Only the false flag is judged; a true flag returns at once.
        if (t2) return;

        if (t1 == target)
        {
            if (!isFinish)
            {
                // WorldToScreenPoint gives pixels from the bottom-left corner. A point counts as
                // off screen when it is below 0 or past Screen.width or Screen.height, so x = -20
                // qualifies.
                Vector2 targetPos = Camera.main.WorldToScreenPoint(target.transform.position);
                if (targetPos.x < 0 || targetPos.y < 0 || targetPos.x > Screen.width || targetPos.y > Screen.height)
                {
                    isFinish = true;
                    JudgePanel.Instance.ShowJudge(true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });
                }
            }
        }
    }
    void GetClickItem(string t1, Vector3 t2)
    {
        JudgePanel.Instance.ShowJudge(t2, false);
    }



    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject, bool>(LittleGame.SendPress, Press);
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
}
