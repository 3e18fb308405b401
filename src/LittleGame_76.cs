/*
 * Runs a race. While playing, the turtle moves right at 0.3 units/s each frame, and the rabbit
 * moves at 0.5 units/s unless a SendPress true is holding it. A SendHitItem naming the rabbit
 * resets both to their start positions and calls ShowJudge(false). A SendHitItem naming the turtle
 * ends the game with ShowJudge(true), whose callback opens the settlement panel. Listeners are
 * added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class LittleGame_76 : MonoBehaviour
{

    public GameObject go_Rabbit;
    public GameObject go_Turtle;
    /// <summary>
    /// Mirrors the last SendPress bool; while it is true the rabbit stays still.
    /// </summary>
    private bool isPress = false;
    private  Vector3 startPosRabbit;
    private  Vector3 startPosTurtle;
    private bool isFinish = false;
    void Start()
    {
        startPosRabbit = go_Rabbit.transform.localPosition;
        startPosTurtle = go_Turtle.transform.localPosition;
        MessageManager.Instance.AddListener<bool>(LittleGame.SendPress, Press);
        MessageManager.Instance.AddListener<string>(LittleGame.SendHitItem,GetHitName);
      
    }

    private void GetHitName(string t1)
    {
        if (isFinish)
        {
            return;
        }

        if(t1 == go_Rabbit.name)
        {
            go_Rabbit.transform.localPosition = startPosRabbit;
            go_Turtle.transform.localPosition = startPosTurtle;

            // After a reset the race keeps running; only isFinish stops Update.
            JudgePanel.Instance.ShowJudge(false, null);
            return;
        }

        if(t1 == go_Turtle.name)
        {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });

        }
    }

    private void Press(bool t1)
    {
        isPress = t1;
    }

    void Update()
    {
        if (isFinish == false && GameGlobalController.GamePlay == true)
        {
            if (isPress == false)
            {
                // Translate defaults to local space. At 60 fps the rabbit gains about 0.5 / 60 ≈
                // 0.0083 units per frame.
                go_Rabbit.transform.Translate(0.5f * Time.deltaTime, 0, 0);
            }

            go_Turtle.transform.Translate(0.3f * Time.deltaTime, 0, 0);
        }
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendHitItem, GetHitName);
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendPress, Press);
    }
}
