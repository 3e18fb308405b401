/*
 * Drilling piece: once this object's trigger meets goTarget, drag events start counting, its own
 * image turns transparent and goTarget02 appears. More than 50 counted drag events win the game
 * and start a looping fire animation. Releasing the pointer before that rewinds the position,
 * colour, count and goTarget02.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 木棍钻孔，直到出火
/// </summary>
public class WoodTouch : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {
    public GameObject goTarget;
    public GameObject goTarget02;
    public bool isDragCount;
    public int count;
    public Vector3 StartPos;
    private bool isFinish;

    public Image fireImg;
    public Sprite[] spsFires;
    public bool isPlayFire;
    void Start() {
        StartPos = transform.position;
    }
    public void OnDrag(PointerEventData eventData) {
        // isDragCount is set only by the trigger and cleared on pointer up, so each new press must
        // reach goTarget again before counting resumes.
        if (!isFinish && GameGlobalController.GamePlay && isDragCount) {
            count++;
            // Because the test is count > 50, the 51st counted drag event wins.
            if (count > 50) {
                StartCoroutine(PlayFires());
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, delegate {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (!isFinish) {
            GetComponent<Image>().color = Color.white;
            isDragCount = false;
            transform.position = StartPos;
            count = 0;
            goTarget02.SetActive(false);
        }
    }

    private IEnumerator PlayFires() {
        // The guard keeps a second call from starting another loop. The loop never ends: it cycles
        // sprites every 0.1 s with a local index that hides the field, for example 0, 1, 2, 0 with
        // three sprites.
        if (!isPlayFire) {
            isPlayFire = true;
            int count = 0;
            fireImg.gameObject.SetActive(true);
            fireImg.transform.DOScale(1, 0.3f);
            while (true) {
                yield return new WaitForSeconds(0.1f);
                fireImg.sprite = spsFires[count];
                count++;
                if (count>=spsFires.Length) {
                    count = 0;
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.transform.gameObject == goTarget) {
            isDragCount = true;
            var a = Color.white;
            a.a = 0;
            GetComponent<Image>().color = a;
            goTarget02.SetActive(true);
        }
    }
}
