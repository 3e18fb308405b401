/*
 * Two-finger hold puzzle: SendPress reports a press (true) or a release (false) for each object.
 * Pressed objects are kept as a distinct set and released ones are removed. Success, which also
 * shows targetShow, therefore needs two objects held at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_59 : MonoBehaviour
{

    private List<GameObject> clickGos;
    private bool isFinish;
    public GameObject targetShow;

    private void Start()
    {
        clickGos = new List<GameObject>();
        MessageManager.Instance.AddListener<GameObject, bool>(LittleGame.SendPress, Press);
    }

    private void Press(GameObject arg1, bool arg2)
    {
        // Messages that arrive while GamePlay is off are dropped, so presses made at that time are
        // never counted.
        if (isFinish || !GameGlobalController.GamePlay)
        {
            return;
        }
        if (arg2)
        {
            if (!clickGos.Contains(arg1))
            {
                clickGos.Add(arg1);
            }
            if (clickGos.Count == 2)
            {
                isFinish = true;
                targetShow.SetActive(true);
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
        else
        {
            // Example: pressing A, releasing it, and then pressing B leaves only B in the set, so
            // the count stays at 1.
            clickGos.Remove(arg1);
        }
    }

    private void Update()
    {

    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject, bool>(LittleGame.SendPress, Press);
    }
}
