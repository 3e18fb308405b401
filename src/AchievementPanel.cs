/*
 * Shows the player's achievement panel. OpenPanel pauses play, requests achievement data and, in
 * the callback, fills the header and rebuilds the list under rootContent from preAchiElement. It
 * reads sprites from NetWorkManager's dictionaries, not from this class's static ones. Load is a
 * coroutine that fills the static dictionaries by downloading every head and title image in turn.
 * OpenPanel and the close handler bracket GamePlay as false and then true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class AchievementPanel : MonoBehaviour
{
    public GameObject rootPanel;
    public GameObject preAchiElement;
    public GameObject rootContent;
    /// <summary>
    /// Filled by Load and keyed by list position: key 0 is the player's own head, and key k+1 is
    /// the head of iqList entry k.
    /// </summary>
    public static Dictionary<int, Sprite> dic_sps_heads;
    public static Dictionary<int, Sprite> dic_sps_IQTitle;

    public Text nameText;
    public Text iqLevelText;
    public Text playerPrecent;
    public Text iqVauleText;
    public Image imgHead;

    private List<GameObject> listElement;

    public Button btnClose;

    public static AchievementPanel Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        listElement = new List<GameObject>();

        // Closing hides the panel, destroys any tracked elements and resumes play.
        btnClose.onClick.AddListener(() => {
            rootPanel.SetActive(false);
            if (listElement != null)
            {
                for (int i = 0; i < listElement.Count; i++)
                {
                    Destroy(listElement[i]);
                }
            }
            listElement.Clear();
            GameGlobalController.GamePlay = true;
        });
    }

    public void OpenPanel()
    {
        GameGlobalController.GamePlay = false;
        NetWorkManager.Instance.GetAchievement((info) => {
            // Clears the previous rows before rebuilding. Destroy takes effect at the end of the
            // frame, so the count is read once here and old and new children briefly coexist.
            int childCount = rootContent.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Destroy(rootContent.transform.GetChild(i).gameObject);
            }

            nameText.text = info.titleName;
            iqLevelText.text = info.iqlevel.ToString();

            playerPrecent.text = string.Format("你已超越玩家{0}%", info.percent.ToString());
            iqVauleText.text = info.iqvalue.ToString();

            // The head sprite changes only when a cached sprite exists; otherwise the previous
            // sprite stays.
            if (NetWorkManager.dic_sps_heads.ContainsKey(info.headUrl))
            {
                imgHead.sprite = NetWorkManager.dic_sps_heads[info.headUrl];
            }
            List<NetBaseInfo.AchieveLData> list = info.iqList;
            for (int i = 0,j = list.Count; i <j; i++)
            {
                // The local transform is reset after parenting so the prefab's own offset,
                // rotation and scale do not carry over.
                GameObject go = Instantiate(preAchiElement);
                go.transform.SetParent(rootContent.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;

                NetBaseInfo.AchieveLData achieveLData = list[i];

                // A sprite missing from the dictionaries stays null and is passed to SetInfo as
                // null.
                Sprite sp_head = null;
                Sprite sp_iqTitle = null;
                if (NetWorkManager.dic_sps_heads.ContainsKey(achieveLData.headUrl))
                {
                    sp_head = NetWorkManager.dic_sps_heads[achieveLData.headUrl];
                }
                if (NetWorkManager.dic_sps_IQTitle.ContainsKey(achieveLData.titleUrl))
                {
                    sp_iqTitle = NetWorkManager.dic_sps_IQTitle[achieveLData.titleUrl];
                }

                // Only a status of exactly 1 is passed as true.
                go.GetComponent<AchievelmentElement>().SetInfo(sp_head, sp_iqTitle, achieveLData.iqlevel, achieveLData.gameLevel, achieveLData.status == 1);
            }

            rootPanel.SetActive(true);
        });
    }
    /// <summary>
    /// Downloads one image at a time, because each yield waits for its request before the next
    /// starts. Heads come first, then titles, and callBack runs once after all of them, even if
    /// some failed.
    /// </summary>
    IEnumerator Load(NetBaseInfo.AchieveInfo info,System.Action callBack)
    {
        // Fresh dictionaries replace the static ones on each call, dropping sprites from an
        // earlier run.
        dic_sps_heads = new Dictionary<int, Sprite>();
        dic_sps_IQTitle = new Dictionary<int, Sprite>();

        List<string> strHeads = new List<string>();
        List<string> strIQTitles = new List<string>();
        // The player's own head goes first so it ends up at key 0.
        strHeads.Add(info.headUrl);

        List<NetBaseInfo.AchieveLData> list = info.iqList;
        for (int i = 0, j = list.Count; i < j; i++)
        {
            strHeads.Add(list[i].headUrl);
            strIQTitles.Add(list[i].titleUrl);
        }

        for (int i = 0, t = strHeads.Count; i < t; i++) {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(strHeads[i]);
            yield return www.SendWebRequest();
            if (www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    Texture2D tex_temp = DownloadHandlerTexture.GetContent(www);
                    if (tex_temp)
                    {
                        // Pivot Vector2.zero puts the sprite's origin at its bottom-left corner.
                        Sprite sp_tenmp = Sprite.Create(tex_temp, new Rect(0, 0, tex_temp.width, tex_temp.height), Vector2.zero);

                        // The key is the position in strHeads, so a failed download leaves a gap
                        // rather than shifting later keys.
                        dic_sps_heads.Add(i, sp_tenmp);
                    }
                    else
                    {
                        Debug.Log("图片下载失败： " + strHeads[i]);
                    }
                }
                else
                {
                    Debug.Log("图片下载失败： " + strHeads[i]);
                }
            }
        }

        for (int i = 0,j=strIQTitles.Count; i < j; i++) {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(strIQTitles[i]);
            yield return www.SendWebRequest();
            if (www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    Texture2D tex_temp = DownloadHandlerTexture.GetContent(www);
                    if (tex_temp)
                    {
                        Sprite sp_tenmp = Sprite.Create(tex_temp, new Rect(0, 0, tex_temp.width, tex_temp.height), Vector2.zero);
              

                        // Uses the same indexing as the heads but has no player entry, so key k
                        // belongs to iqList entry k.
                        dic_sps_IQTitle.Add(i, sp_tenmp);
                    }
                    else
                    {
                        Debug.Log("图片下载失败： " + strIQTitles[i]);
                    }
                }
                else
                {
                    Debug.Log("图片下载失败： " + strIQTitles[i]);
                }
            }
        }

        if(callBack != null)
        {
            callBack();
        }
    }
}
