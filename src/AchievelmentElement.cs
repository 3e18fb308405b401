/*
 * Fills one achievement row by setting the head and title sprites, writing the unlock level into
 * the label, and showing exactly one of the locked or unlocked objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievelmentElement : MonoBehaviour
{
    public Image imgHead;

    public Image imgIQ;

    public Text levelText;

    public GameObject go_Locked;

    public GameObject go_Unlock;

    /// <summary>
    /// 设置信息
    /// </summary>
    public void SetInfo(Sprite sp_Head, Sprite sp_IQ, int iqId, int level, bool isLocked)
    {
        imgHead.sprite = sp_Head;
        imgIQ.sprite = sp_IQ;
        levelText.text = string.Format("第{0}关解锁", level);
        go_Locked.SetActive(isLocked);
        go_Unlock.SetActive(!isLocked);
    }
}
