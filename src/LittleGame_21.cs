/*
 * A find-it scene. Touch drags scroll root sideways within fixed limits. A SendClickItemName
 * message whose name matches target shows success at the click position and then the settlement
 * panel, while any other name shows the judge there without success.
 */
using UnityEngine;

public class LittleGame_21 : MonoBehaviour
{
    public GameObject target;
    public GameObject root;
    bool isFinish = false;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }

    private void GetClickItem(string t1 , Vector3 t2)
    {
        if (!isFinish)
        {
            if (target.name == t1)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(t2, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(t2);
            }
        }
    }

    void Update()
    {
        if (Input.touchCount > 0 && GameGlobalController.GamePlay)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // Scales the finger's per-frame pixel movement by deltaTime and 0.1, then moves
                // along root's own x axis.
                root.transform.Translate(new Vector3(Input.touches[0].deltaPosition.x * Time.deltaTime * 0.1f, 0), Space.Self);
                Vector3 limitPos = root.transform.localPosition;
                // Clamps local x to the range -457 to -106; for example, a move ending at -100 is
                // pulled back to -106.
                if (limitPos.x > -106)
                {
                    limitPos.x = -106;
                }
                else if(limitPos.x < -457)
                {
                    limitPos.x = -457;
                }
                root.transform.localPosition = limitPos;
            }
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
}
