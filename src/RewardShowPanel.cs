/*
 * Plays a short floating popup for a key or health reward: the count is written, the badge rises
 * to local y 500, fades out, then is hidden and reset. ShowKey and ShowHealth run the same
 * sequence on separate objects, so both can play at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RewardShowPanel : MonoBehaviour
{
    public Transform keyTranRoot;
    public Text keyXText;
    public Text keyNumText;

    public Transform healthTranRoot;
    public Text healthXText;
    public Text healthNumText;

    public static RewardShowPanel Instance { get; private set; }
    private void Awake()
    {
        Instance = this;
    }

    public void ShowKey(int keyCount)
    {
        keyNumText.text = keyCount + "";
        keyTranRoot.gameObject.SetActive(true);
        keyTranRoot.DOLocalMoveY(500f, 0.5f).OnComplete(() =>
         {
             keyXText.DOFade(0f, 0.3f);
             keyNumText.DOFade(0f, 0.3f);
             keyTranRoot.GetComponent<Image>().DOFade(0f, 0.3f).OnComplete(
                 () =>
                 {
                     // Back at y 341 and faded in while hidden, so the next call starts from the
                     // same height and full opacity; a call made before this runs starts the rise
                     // from wherever the badge is.
                     Vector3 pos = keyTranRoot.transform.localPosition;
                     pos.y = 341;
                     keyTranRoot.transform.localPosition = pos;
                     keyTranRoot.gameObject.SetActive(false);
                     keyXText.DOFade(1f, 0.1f);
                     keyNumText.DOFade(1f, 0.1f);
                     keyTranRoot.GetComponent<Image>().DOFade(1f, 0.1f);
                 });
         });
    }
    public void ShowHealth(int healthCount)
    {
        healthNumText.text = healthCount + "";
        healthTranRoot.gameObject.SetActive(true);
        healthTranRoot.DOLocalMoveY(500f, 0.5f).OnComplete(() =>
        {
            healthXText.DOFade(0f, 0.3f);
            healthNumText.DOFade(0f, 0.3f);
            healthTranRoot.GetComponent<Image>().DOFade(0f, 0.3f).OnComplete(
                () =>
                {
                    // Same reset as in ShowKey, applied to the health badge.
                    Vector3 pos = healthTranRoot.transform.localPosition;
                    pos.y = 341;
                    healthTranRoot.transform.localPosition = pos;
                    healthTranRoot.gameObject.SetActive(false);
                    healthXText.DOFade(1f, 0.1f);
                    healthNumText.DOFade(1f, 0.1f);
                    healthTranRoot.GetComponent<Image>().DOFade(1f, 0.1f);
                });
        });
    }






    private void Update()
    {
        // Pressing R shows a health popup with the count 10.
        if (Input.GetKeyDown(KeyCode.R))
        {
            ShowHealth(10);
        }
    }

}
