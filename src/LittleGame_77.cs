/*
 * Listens for GameObjects on SendHitItem and SendClickItemName. The first hit swaps goHideElephent
 * for goShowElephent and rotates goRotateItem to z = -26 over 0.8 s. After the rotation,
 * ShowJudge(true) is called, and its callback opens the settlement panel. Before that, a click on
 * any object other than goHideElephent shows a failed judge at that object's position.
 */
using DG.Tweening;
using UnityEngine;

public class LittleGame_77 : MonoBehaviour
{
    private bool isFinish = false;
    public GameObject targetTouch;
    public GameObject goShowElephent;
    public GameObject goHideElephent;
    public GameObject goRotateItem;
    void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendClickItemName, GetClickItem);
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendHitItem, GetHitItem);
    }

    private void GetHitItem(GameObject t1)
    {
        // Any GameObject arriving on SendHitItem counts; the sender is not checked.
        if(isFinish == false)
        {
            goHideElephent.SetActive(false);
            goShowElephent.SetActive(true);
            // Set before the tween starts, so later hits and clicks are ignored during the 0.8 s
            // rotation.
            isFinish = true;

            goRotateItem.transform.DORotate(new Vector3(0, 0, -26), 0.8f, RotateMode.FastBeyond360).OnComplete(() =>
            {

                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });

            });



        }

    }

    private void GetClickItem(GameObject t1)
    {
        // Clicks on goHideElephent itself are excluded from the failure judge.
        if (isFinish == false && t1 != goHideElephent)
        {
            JudgePanel.Instance.ShowJudge(t1.transform.position, false, null);
        }
    }

    void Update()
    {
        
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendHitItem, GetHitItem);
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendClickItemName, GetClickItem);
    }
}
