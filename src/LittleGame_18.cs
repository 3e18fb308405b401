/*
 * A shake puzzle. Each frame during play, the change in Input.acceleration.y since the previous
 * frame is measured, and a jump of at least distance counts only when gravity's x component is
 * also large. Two counted jumps swap the bottle for its two halves and rotate the upper half, then
 * show success and the settlement panel.
 */
using DG.Tweening;
using UnityEngine;

public class LittleGame_18 : MonoBehaviour
{
    public GameObject go_Bottle;
    public GameObject go_BottleDown;
    public GameObject go_BottleUp;

    /// <summary>
    /// Holds the previous frame's acceleration y; it starts at 0, so the first frame measures
    /// against zero.
    /// </summary>
    private float acceleration_oldY;
    private float distance = 0.3f;

    bool isFinishFlag = false;

    int count = 0;

    void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendClickItemName, GetClickItemName);
    }

    private void GetClickItemName(GameObject t1)
    {

        JudgePanel.Instance.ShowJudge();
    }

    void Update()
    {
        if (!isFinishFlag && GameGlobalController.GamePlay)
        {
            float currentY = Input.acceleration.y;
            float currentDis = currentY - acceleration_oldY;
            acceleration_oldY = currentY;
            if (currentDis >= distance)
            {
                // Counts only when gravity x is at least 0.5 in either direction. For example, y
                // going from -0.2 to 0.15 (a jump of 0.35) with gravity x at -0.6 counts.
                if (Mathf.Abs(Input.gyro.gravity.x) >= 0.5f)
                {
                    count++;
                }
                if (count >= 2)
                {
                    isFinishFlag = true;
                    go_Bottle.SetActive(false);
                    go_BottleDown.SetActive(true);
                    go_BottleUp.SetActive(true);

                    go_BottleUp.transform.DORotate(new Vector3(0, 0, -130), 0.3f).OnComplete(() =>
                    {
                        JudgePanel.Instance.ShowJudge(true, () => {
                            SettlementPanel.Instance.OpenPanel();
                        }) ;
                    });
                }
            }
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendClickItemName, GetClickItemName);
    }
}
