/*
 * Dragging target, reported through SendDragItem, hides it and shows target_Show. Clicking
 * go_RotateItem by name spins it to angle around z over 5 s. When the spin completes, the game is
 * won if target_Show is active. isRotate blocks new clicks while a spin is running.
 */
using DG.Tweening;
using UnityEngine;

public class LittleGame_70 : MonoBehaviour
{
    public GameObject target_Show;
    public GameObject target;
    bool isFinish;
    bool isRotate;
    public GameObject go_RotateItem;
    public float angle = 180f;
    void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendDragItem, DragItem);
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
    void GetClickItem(string t1, Vector3 t2)
    {
        if (isFinish) return;
        // The clicked name must match go_RotateItem's GameObject name exactly.
        if (t1 == go_RotateItem.name && !isRotate)
        {
            isRotate = true;
            // FastBeyond360 turns through the full value of angle instead of taking the shortest
            // path.
            this.go_RotateItem.transform.DOLocalRotate(new Vector3(0, 0, angle), 5f, RotateMode.FastBeyond360).OnComplete(() =>
            {
                if (this.target_Show.activeSelf)
                {
                    this.isFinish = true;
                    JudgePanel.Instance.ShowJudge(true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });
                }
                // Clearing the flag in the callback lets the player spin again after a spin ends
                // without a win.
                this.isRotate = false;
            });
        }
    }
    void DragItem(GameObject t1)
    {
        if (t1 == target)
        {
            target_Show.SetActive(true);

            t1.SetActive(false);
        }
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendDragItem, DragItem);
    }
}
