/*
 * Title screen with start, level select and settings buttons. A PanelShow message shows or hides
 * it, and Start fills the key count from the logged-in user.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPanel : MonoBehaviour
{
    public GameObject rootPanel;

    public Button btnStart;

    public Button btnLevelSelect;

    public Button btnSet;

    public Text keyText;

    // Start is called before the first frame update
    void Start()
    {
        btnStart.onClick.AddListener(ClickStart);
        btnLevelSelect.onClick.AddListener(ClickLevelSelect);
        btnSet.onClick.AddListener(ClickSet);

        MessageManager.Instance.AddListener<bool>(PanelOp.PanelShow, PanelShow);
        // Without a logged-in user the key text keeps its scene value.
        if (NetWorkManager.Instance.LoginUser != null)
        {
            keyText.text = NetWorkManager.Instance.LoginUser.keyNumber.ToString();
        }
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<bool>(PanelOp.PanelShow, PanelShow);
    }

    void PanelShow(bool t1)
    {
        rootPanel.SetActive(t1);
    }

    void ClickSet()
    {
        // Each handler opens its panel only if that singleton exists; the click sound plays either
        // way.
        if (SetMrgPanel.Instance)
        {
            SetMrgPanel.Instance.OpenPanel();
        }
        AudioManager.Instance.PlaySound(MusicType.Click);
    }

    void ClickLevelSelect()
    {
        if (LevelSelectPanel.Instance)
        {
            LevelSelectPanel.Instance.OpenPanel();
        }
        AudioManager.Instance.PlaySound(MusicType.Click);
    }

    void ClickStart()
    {
        // Start hides this screen, opens CommonPanel and asks for the default game through a
        // SendOpenDefaultGame message.
        rootPanel.SetActive(false);
        if (CommonPanel.Instance)
        {
            CommonPanel.Instance.OpenPanel();
        }
        MessageManager.Instance.Dispatch(LittleGame.SendOpenDefaultGame);
        AudioManager.Instance.PlaySound(MusicType.Click);
    }
}
