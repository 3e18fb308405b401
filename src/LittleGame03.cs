/*
 * Runs a counter puzzle in which two buttons step a number, shown in numText, within 0 to 99
 * starting from 3. Confirm accepts only a zero reached after at least one button press. Success
 * shows a correct judgement and then the settlement panel; any other confirm shows a wrong
 * judgement at the number.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LittleGame03 : MonoBehaviour
{
    public Button btnReduce;
    public Button btnAdd;

    public Button btnConfirm;

    public Text numText;

    private int currentCount = 3;

    private bool isFlagOpReduceOrAdd;
    private bool isFinishFlag;
    
    private void Start ( )
    {
        btnReduce.onClick.AddListener( ClickReduce );
        btnAdd.onClick.AddListener( ClickAdd );
        btnConfirm.onClick.AddListener( ClickConfirm );
    }

    private void ClickConfirm()
    {
        if(!isFinishFlag)
        {
            // Example: three reduce presses from 3 reach 0 and pass, but confirming before any
            // press fails.
            if(isFlagOpReduceOrAdd && currentCount == 0)
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge( numText.transform.position , true , () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                } );
                // Returning here skips the click sound on a successful confirm.
                return;
            }
            JudgePanel.Instance.ShowJudge( numText.transform.position , false );
        }
        AudioManager.Instance.PlaySound(MusicType.Click);
    }

    private void ClickAdd ( )
    {
        currentCount++;
        if(currentCount > 99)
        {
            currentCount = 99;
        }
        isFlagOpReduceOrAdd = true;
        numText.text = currentCount.ToString();
        AudioManager.Instance.PlaySound( MusicType.Click );
    }

    private void ClickReduce ( )
    {
        currentCount--;
        // The count is clamped at 0, and extra reduce presses still count as an operation.
        if(currentCount < 0)
        {
            currentCount = 0;
        }
        isFlagOpReduceOrAdd = true;
        numText.text = currentCount.ToString();
        AudioManager.Instance.PlaySound( MusicType.Click );
    }

    private void RestDatas ( )
    {
        currentCount = -1;
        numText.text = string.Empty;
    }

    private void OnDisable ( )
    {
        RestDatas();
    }
}
