/*
 * Provides two reusable dialogs: a big one with a text-only or image layout, and a small one with
 * confirm and close buttons. Each dialog keeps one callback slot, so opening it again replaces a
 * callback that has not run yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsPanel : MonoBehaviour
{
    public enum PanelType
    {
        type01_NoImage,
        type02_Image
    }

    public static TipsPanel Instance { get; private set; }

    public GameObject rootBigPanel;
    public Text bigPanelContent01;
    public Text bigPanelContent02;
    public Text title_Big;
    public Image imgBig;
    public Button btn_Big_Confirm;


    public GameObject rootBigType01;
    public GameObject rootBigType02;

    public GameObject rootSmallPanel;
    public Text title_Small;
    public Text smallPanelContent;
    public Button btn_Small_Confirm;
    public Button btn_Small_Close;

    /// <summary>
    /// Both slots are public, so other code can read or replace a pending callback directly.
    /// </summary>
    public System.Action small_Action;
    public System.Action big_Action;
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Closing drops small_Action without running it, so the offer behind a tip, such as the
        // health ad in LoadMaskPanel, is declined.
        btn_Small_Close.onClick.AddListener(() =>
        {
            rootSmallPanel.SetActive(false);
            small_Action = null;
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
        btn_Small_Confirm.onClick.AddListener(() =>
        {
            // The dialog is hidden and its callback cleared before the callback runs, so a callback
            // that opens a new small tip keeps it visible with its own callback.
            rootSmallPanel.SetActive(false);
            System.Action action = small_Action;
            small_Action = null;
            if (action != null)
            {
                action();
            }
            AudioManager.Instance.PlaySound(MusicType.Click);
        });

        btn_Big_Confirm.onClick.AddListener(() =>
        {
            // Both layouts are hidden because OpenBigPanel only ever activates one and never hides
            // the other.
            rootBigType02.SetActive(false);
            rootBigType01.SetActive(false);
            rootBigPanel.SetActive(false);
            if (big_Action != null)
            {
                big_Action();
            }
            big_Action = null;
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
    }



    /// <summary>
    /// 带奖励内容
    /// </summary>
    public void OpenBigPanel(string title, string content, PanelType pType,Sprite sp = null, System.Action confirmCallBack = null)
    {

        title_Big.text = title;
        rootBigPanel.SetActive(true);
        // sp is used only by the image layout; an unmatched pType activates neither layout but
        // still shows the panel and title.
        switch (pType)
        {
            case PanelType.type01_NoImage:
                rootBigType01.SetActive(true);
                bigPanelContent01.text = content;
                break;
            case PanelType.type02_Image:
                rootBigType02.SetActive(true);
                imgBig.sprite = sp;
                bigPanelContent02.text = content;
                break;
        }

        big_Action = confirmCallBack;
    }




    /// <summary>
    /// A null confirmCallBack is allowed; confirm then only hides the dialog and plays the click
    /// sound.
    /// </summary>
    public void OpenSmallPanel(string title, string content, System.Action confirmCallBack)
    {
        title_Small.text = title;
        smallPanelContent.text = content;

        rootSmallPanel.SetActive(true);

        small_Action = confirmCallBack;

    }
}
