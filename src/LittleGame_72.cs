/*
 * A press from SendPress held for 2 s starts CutTime. CutTime raises imgTemp's fillAmount by 0.01
 * each frame up to 0.836, then shows tipsRoot and sets isFullAmount. Before the fill finishes, any
 * clicked item shows failure. After it finishes, clicking "36" wins and other names do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_72 : MonoBehaviour
{
    bool isPress;
    public float countTime;
    public Image imgTemp;
    bool isUp;
    bool isFinish;
    public GameObject tipsRoot;
    bool isFullAmount;
    void Start()
    {
        MessageManager.Instance.AddListener<bool>(LittleGame.SendPress, Press);
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
    }
    void GetItemName(string t1, Vector3 t2)
    {
        if (isFinish) return;
        if (this.isFullAmount)
        {
            if (t1 == "36")
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(t2, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });

            }
        }
        else
        {
            JudgePanel.Instance.ShowJudge(t2, false);
        }
    }
    void Press(bool t1)
    {
        // Every press change resets the timer, so releasing before 2 s means the next hold starts
        // from zero.
        this.countTime = 0f;
        this.isPress = t1;

    }
    void Update()
    {
        if (this.isPress)
        {
            // isUp is never cleared, so the fill coroutine can start only once.
            if (this.isUp)
            {
                return;
            }
            // Once countTime reaches 2 s, isUp is set. Later frames return before adding time.
            this.countTime += Time.deltaTime;
            if (this.countTime >= 2)
            {
                this.isUp = true;
                StartCoroutine(this.CutTime());
            }
        }
    }
    IEnumerator CutTime()
    {
        // One step of 0.01 per frame, so a fill starting at 0 needs about 84 frames.
        do
        {
            yield return new WaitForEndOfFrame();
            this.imgTemp.fillAmount += 0.01f;

        } while (this.imgTemp.fillAmount < 0.836f);

        // The fill is clamped to exactly 0.836 because float steps can land slightly past it.
        this.imgTemp.fillAmount = 0.836f;
        this.tipsRoot.SetActive(true);
        this.isFullAmount = true;
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendPress, Press);
    }
}
