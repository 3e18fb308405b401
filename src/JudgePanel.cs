/*
 * Shows a right or wrong feedback object with its sound, either at a given world position or at
 * the screen centre. A correct answer locks panel operations until the feedback's callback runs
 * and then unlocks them; a wrong one leaves the lock alone.
 */
using System;
using UnityEngine;

public class JudgePanel : MonoBehaviour
{
    [SerializeField]
    private GameObject preCorrect;
    [SerializeField]
    private GameObject preWrong;
    [SerializeField]
    private GameObject rootPanel;

    public static JudgePanel Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void ShowJudge(Vector3 pos, bool isCorrect = false, Action callBack = null)
    {
        if (isCorrect)
        {
            GameGlobalController.CanOperationPanel = false;
            // Combining with a null callBack yields just the unlock, so the unlock runs even when
            // no callback was passed.
            callBack += () => {
                GameGlobalController.CanOperationPanel = true;
            };
            CreateJudge(preCorrect, pos, callBack);
            AudioManager.Instance.PlaySound(MusicType.Correct);
        }
        else
        {
            CreateJudge(preWrong, pos, callBack);
            AudioManager.Instance.PlaySound(MusicType.Wrong);
        }

    }

    public void ShowJudge(bool isCorrect = false, Action callBack = null)
    {
        // The screen centre is converted to world space, then z is set to 0 so the object sits on
        // the 2D plane.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2, 0));
        pos.z = 0;
        if (isCorrect)
        {
            GameGlobalController.CanOperationPanel = false;
            callBack += () => {
                GameGlobalController.CanOperationPanel = true;
            };
            CreateJudge(preCorrect, pos, callBack);
            AudioManager.Instance.PlaySound(MusicType.Correct);
        }
        else
        {
            CreateJudge(preWrong, pos, callBack);
            AudioManager.Instance.PlaySound(MusicType.Wrong);
        }

    }

    private GameObject CreateJudge(GameObject preGo, Vector3 pos, Action callBack = null)
    {
        GameObject go = Instantiate(preGo);
        go.transform.SetParent(rootPanel.transform);
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.position = pos;


        // The callback, including any unlock, is handed to TweenScale.SetInfo; CanOperationPanel
        // stays false until it is called.
        go.GetComponent<TweenScale>().SetInfo(callBack);

        return go;
    }

}
