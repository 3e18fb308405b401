/*
 * Won by shaking the device. Each frame compares Input.acceleration.y with the last frame's value.
 * A rise of at least 0.3 counts while the absolute value of gravity.x is at least 0.5. The third
 * counted shake shows goShowTarget and the win judge, and isFinish then stops all checks.
 */
using UnityEngine;

public class LittleGame_64 : MonoBehaviour
{
    bool isFinish;
    private float distance = 0.3f;
    float acceleration_oldY;
    int count;
    public GameObject goShowTarget;


    void Start()
    {

    }

    void Update()
    {
        if (isFinish) return;
        if ( !GameGlobalController.GamePlay) return;
        // acceleration_oldY starts at 0, so the first frame measures the rise from 0.
        float temp = Input.acceleration.y;
        float angle = temp - acceleration_oldY;
        acceleration_oldY = temp;
        if (angle >= distance)
        {
            if (Mathf.Abs(Input.gyro.gravity.x) >= 0.5f)
            {
                count++;
            }
            if (count > 2)
            {
                isFinish = true;
                goShowTarget.SetActive(true);
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }

    }


}
