/*
 * Shake puzzle with three dice images. Any SendClickItemName message rerolls the dice from
 * sps_Dice. Update compares the y acceleration with the previous frame's value, and each rise of
 * at least 0.6 made while the device is tilted to |gravity.x| of 0.5 or more counts as one shake.
 * After two shakes, all dice show sps_Dice[0] and a coroutine shows success after 0.3 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_44 : MonoBehaviour
{

    public Sprite[] sps_Dice;
    public Image img01;
    public Image img02;
    public Image img03;
    private float acceleration_oldY = 0;//最近上次传感器获得的y轴的加速度值
    private float distance = 0.6f;
    private bool isFinishFlag;
    private int count = 0;
    private void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickEvent);
    }

    private void GetClickEvent(string arg1, Vector3 arg2)
    {
        img01.sprite = sps_Dice[UnityEngine.Random.Range(0, sps_Dice.Length - 1)];
        // This die draws from index 1 upward, unlike the other two, which start at 0.
        img02.sprite = sps_Dice[UnityEngine.Random.Range(1, sps_Dice.Length - 1)];
        img03.sprite = sps_Dice[UnityEngine.Random.Range(0, sps_Dice.Length - 1)];
    }

    private void Update()
    {
        if (!isFinishFlag && GameGlobalController.GamePlay)
        {
            float value = Input.acceleration.y;//获得Y轴上加速度
            // Example: y going from -0.2 to 0.5 in one frame gives 0.7, above the 0.6 threshold. A
            // slow drift never passes, because only the change from one frame to the next counts.
            float moveAcc = value - acceleration_oldY;//当前加速度与上次加速度的差值
            acceleration_oldY = value;//更新一下oldY，用于下次比较
            if (moveAcc >= distance)//超过设定阀值
            {
                if (Mathf.Abs(Input.gyro.gravity.x) >= 0.5f)
                {
                    count++;
                }
                // Checked only on a frame with a large jump, so the puzzle completes on the second
                // qualifying shake.
                if (count >= 2)
                {
                    isFinishFlag = true;
                    img01.sprite = sps_Dice[0];
                    img02.sprite = sps_Dice[0];
                    img03.sprite = sps_Dice[0];
                    StartCoroutine(CutTime());
                }
            }
        }
    }

    private IEnumerator CutTime()
    {
        // Panel operation is switched off for the wait, and this coroutine does not switch it back
        // on.
        GameGlobalController.CanOperationPanel = false;
        yield return new WaitForSeconds(0.3f);
        JudgePanel.Instance.ShowJudge(true, () =>
        {
            SettlementPanel.Instance.OpenPanel();
        });

    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickEvent);
    }
}
