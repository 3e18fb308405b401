/*
 * Tilt game. While playing, a device gravity x of magnitude 0.6 or more slides goDog sideways at
 * gravity.x * speed units/s, and it is never moved left of its start x. A SendHitItem carrying the
 * dog's name ends the game with ShowJudge(true), whose callback opens the settlement panel.
 */
using UnityEngine;

public class LittleGame_78 : MonoBehaviour
{
    public float speed = 2;
    public GameObject goDog;
    public float startX;
    private bool isFinish = false;
    void Start()
    {
        startX = goDog.transform.localPosition.x;
        MessageManager.Instance.AddListener<string>(LittleGame.SendHitItem,GetHitItem);

    }

    private void GetHitItem(string t1)
    {
        if (isFinish == false && GameGlobalController.GamePlay == true)
        {
            if (t1 == goDog.name)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    void Update()
    {
        if(isFinish == false && GameGlobalController.GamePlay == true)
        {
            // Tilts below 0.6 in either direction are ignored. For example, gravity.x = -0.8 with
            // speed 2 moves the dog -1.6 units/s, which the clamp below stops at startX.
            if (Mathf.Abs(Input.gyro.gravity.x) >= 0.6f)
            {

                goDog.transform.Translate(Input.gyro.gravity.x * speed * Time.deltaTime, 0, 0, Space.Self);

                Vector3 vector3 = goDog.transform.localPosition;
                // Only the left side is clamped; movement to the right has no limit here.
                if (vector3.x < startX)
                {
                    vector3.x = startX;
                }
                goDog.transform.localPosition = vector3;

            }
        }
      
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendHitItem,GetHitItem);
    }
}
