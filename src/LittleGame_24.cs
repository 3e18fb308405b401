/*
 * A pick-the-right-button puzzle. btnCorrect shows success at its own position and then the
 * settlement panel, and each of the five wrong buttons shows the judge at its own position. Every
 * button plays the click sound, and after success only the sound remains.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_24 : MonoBehaviour
{
    public Button btnWrong01;
    public Button btnWrong02;
    public Button btnWrong03;
    public Button btnWrong04;
    public Button btnWrong05;
    public Button btnCorrect;
    bool isFinish = false;
    void Start()
    {
        // isFinish is set on the first correct press, so later presses of any button skip the
        // judge.
        btnCorrect.onClick.AddListener(() => {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(btnCorrect.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        });
        // The five wrong-button handlers differ only in which button's position they pass, so a
        // failed judge appears at the button that was pressed.
        btnWrong01.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnWrong01.transform.position);
            }
        });
        btnWrong02.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnWrong02.transform.position);
            }
        });
        btnWrong03.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnWrong03.transform.position);
            }
        });
        btnWrong04.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnWrong04.transform.position);
            }
        });
        btnWrong05.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                JudgePanel.Instance.ShowJudge(btnWrong05.transform.position);
            }
        });
    }
}
