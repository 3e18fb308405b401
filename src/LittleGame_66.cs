/*
 * A single-shake puzzle. The first frame where Input.acceleration.y rises by at least 0.3 while
 * the absolute value of gravity.x is at least 0.5 tilts targetTran to 45 degrees around z and
 * shows the win. A rise with a weak tilt is not counted.
 */
using UnityEngine;

public class LittleGame_66 : MonoBehaviour
{
    private float distance = 0.3f;
    float acceleration_oldY;
    bool isFinishFlag;
    int count;
    public GameObject targetTran;

    void Update()
    {
        if (isFinishFlag) return;
        if ( !GameGlobalController.GamePlay) return;
        float temp = Input.acceleration.y;
        float angle = temp - acceleration_oldY;
        acceleration_oldY = temp;
        if (angle >= distance)
        {
            if (Mathf.Abs(Input.gyro.gravity.x) >= 0.5f)
            {
                count++;
            }
            // count >= 1 means the first counted shake ends the game.
            if (count >= 1)
            {
                isFinishFlag = true;
                this.targetTran.transform.localEulerAngles = new Vector3(0, 0, 45);
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }

    }
}
