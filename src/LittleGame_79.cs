/*
 * Timing game. A coroutine flies goPlane back and forth between its start and endPoint, taking 3 s
 * per leg, and flips its x scale to face the direction of travel. SendHitItem messages about the
 * plane's transform set isEnter on enter and clear it on exit. A click on an object named "target"
 * while isEnter is true wins: the loop and the current tween stop, and ShowJudge(true) opens the
 * settlement panel. Clicking it at any other time shows a failed judge.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_79 : MonoBehaviour
{
    public GameObject goPlane;
    private Vector3 startPos;
    public GameObject endPoint;

    /// <summary>
    /// Handle to the loop started in Start, kept so a win can stop it.
    /// </summary>
    private Coroutine currentTine;
    /// <summary>
    /// The latest leg's tween. A win pauses it so the plane freezes in place; stopping the
    /// coroutine alone would let that leg finish.
    /// </summary>
    private Tweener currentTween;
    public bool isEnter = false;
    private bool isFinish = false;
    void Start()
    {
        startPos = goPlane.transform.localPosition;
        MessageManager.Instance.AddListener<Transform, bool>(LittleGame.SendHitItem, GetHitItem);
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);

       currentTine = StartCoroutine(CutTime());
    }

    private void GetClickItem(string t1, Vector3 t2)
    {
        if(t1 == "target"&&isFinish == false)
        {
    
            if (isEnter == true)
            {
                isFinish = true;
                StopCoroutine(currentTine);
                if (currentTween != null)
                {
                    currentTween.Pause();
                }
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(false, null);
            }
        }
    }

    private void GetHitItem(Transform t1, bool t2)
    {
        // Messages about any other transform leave isEnter unchanged.
        if (t1 == this.goPlane.transform&t2==true)
        {
            isEnter = true;
        }
        else if (t1 == this.goPlane.transform && t2 == false)
        {
            isEnter = false;
        }
    }

    IEnumerator CutTime()
    {
        while (true)
        {
            goPlane.transform.localScale = new Vector3(1, 1, 1);
          currentTween =  goPlane.transform.DOLocalMove(endPoint.transform.localPosition, 3);
            // Waiting 3.5 s against a 3 s tween leaves the plane parked for 0.5 s at each end
            // before it turns.
            yield return new WaitForSeconds(3.5f);

            // A negative x scale mirrors the plane so it faces back toward startPos.
            goPlane.transform.localScale = new Vector3(-1, 1, 1);

          currentTween =  goPlane.transform.DOLocalMove(startPos, 3);
            yield return new WaitForSeconds(3.5f);
        }
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<Transform, bool>(LittleGame.SendHitItem, GetHitItem);
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
}
