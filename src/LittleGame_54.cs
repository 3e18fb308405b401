/*
 * Tilt puzzle: once gravity.z reaches 0.8 during play, the bright object is swapped for the dark
 * one and panel operation is turned off. After one second, the success judge shows and then
 * settlement opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_54 : MonoBehaviour
{

    public GameObject go_bright;
    public GameObject go_Dark;
    private bool isFinish;

    private void Start()
    {

    }

    private void Update()
    {
        if (!isFinish && GameGlobalController.GamePlay)
        {
            if (Input.gyro.gravity.z >= 0.8f)
            {
                // Set before the coroutine starts, so Update starts it only once.
                isFinish = true;
                go_bright.SetActive(false);
                go_Dark.SetActive(true);
                StartCoroutine(CutTime());
            }
        }
    }

    private IEnumerator CutTime()
    {
        GameGlobalController.CanOperationPanel = false;
        yield return new WaitForSeconds(1);
        JudgePanel.Instance.ShowJudge(true, () =>
        {
            SettlementPanel.Instance.OpenPanel();
        });
    }
}
