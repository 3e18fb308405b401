/*
 * Lights candles by touch and can tilt with the device. Touching a trigger whose name contains
 * "candle" shows its first child. It broadcasts SendCandleFired only if that child was hidden, so
 * a lit candle is not counted twice. Any object not named "fire" then hides itself.
 */
using UnityEngine;


public class UserFire : MonoBehaviour
{
    public bool isOpenGyro;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Contains("candle"))
        {
            if (GameGlobalController.GamePlay)
            {
                Transform firebac = collision.transform.GetChild(0);
                if (firebac != null)
                {
                    if (!firebac.gameObject.activeSelf)
                    {
                        MessageManager.Instance.Dispatch(LittleGame.SendCandleFired);
                    }
                }
                if (firebac)
                {
                    firebac.gameObject.SetActive(true);
                }
                if (this.name != "fire")
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }

    private void Update()
    {
        if (isOpenGyro && GameGlobalController.GamePlay)
        {
            // Example: a gravity.x of 0.3 gives a z angle of 30 degrees. When tilt is off or play
            // stops, the angle is forced back to 0 every frame.
            transform.localEulerAngles = new Vector3(0, 0, 100*Input.gyro.gravity.x);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
}
