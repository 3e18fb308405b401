/*
 * Settings panel that toggles background music and sound effects and shows the key count. Each
 * mute property swaps its button sprite and broadcasts the new value through MessageManager, so
 * audio listeners follow it. Start reads the saved choices from PlayerPrefs, and ClickClose writes
 * them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMrgPanel : MonoBehaviour
{
    [SerializeField]
    Button btn_Close;
    [SerializeField]
    GameObject rootPanel;
    [SerializeField]
    Button btn_BGMusicSwitch;
    [SerializeField]
    Button btn_SoundSwitch;
    /// <summary>
    /// Index 0 is shown when muted and index 1 when not, so at least two sprites are needed.
    /// </summary>
    [SerializeField]
    Sprite[] sps;

    private bool isMuteBgMusic;

    /// <summary>
    /// PlayerPrefs keys; each stores 1 for not muted and 0 for muted.
    /// </summary>
    readonly string bgMusic = "BGMUSIC";
    readonly string sound = "SOUND";

    public static SetMrgPanel Instance { get; private set; }

    [SerializeField]
    Text keyText;

    //背景音乐开关
    public bool IsMuteBgMusic
    {
        get { return isMuteBgMusic; }
        private set
        {
            isMuteBgMusic = value;
            if (value)
            {
                btn_BGMusicSwitch.image.sprite = sps[0];
            }
            else
            {
                btn_BGMusicSwitch.image.sprite = sps[1];
            }

            MessageManager.Instance.Dispatch(MusicType.MuteBgMusic, value);
        }
    }

    private bool isMuteSound;

    //音效开关
    public bool IsMuteSound
    {
        get { return isMuteSound; }
        private set
        {
            isMuteSound = value;
            if (value)
            {
                btn_SoundSwitch.image.sprite = sps[0];
            }
            else
            {
                btn_SoundSwitch.image.sprite = sps[1];
            }

            MessageManager.Instance.Dispatch(MusicType.MuteSound, value);
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        btn_Close.onClick.AddListener(ClickClose);
        btn_BGMusicSwitch.onClick.AddListener(MusicSwitch);
        btn_SoundSwitch.onClick.AddListener(SoundSwitch);

        // A missing key means not muted; a stored 0 sets IsMuteSound true, which shows sps[0] and
        // dispatches MuteSound with true. Setting the property here also sends the starting state
        // to listeners already registered.
        if (PlayerPrefs.HasKey(sound))
        {
            if (PlayerPrefs.GetInt(sound) == 1)
            {
                IsMuteSound = false;
            }
            else
            {
                IsMuteSound = true;
            }
        }
        else
        {
            IsMuteSound = false;
        }

        if (PlayerPrefs.HasKey(bgMusic))
        {
            if (PlayerPrefs.GetInt(bgMusic) == 1)
            {
                IsMuteBgMusic = false;
            }
            else
            {
                IsMuteBgMusic = true;
            }
        }
        else
        {
            IsMuteBgMusic = false;
        }
    }

    private void SoundSwitch()
    {
        AudioManager.Instance.PlaySound(MusicType.Click);
        IsMuteSound = !IsMuteSound;
    }

   

    private void MusicSwitch()
    {
        AudioManager.Instance.PlaySound(MusicType.Click);
        IsMuteBgMusic = !IsMuteBgMusic;
    }

    /// <summary>
    /// Choices are written to PlayerPrefs only when the panel is closed through this button.
    /// </summary>
    private void ClickClose()
    {
        rootPanel.SetActive(false);
        AudioManager.Instance.PlaySound(MusicType.Click);
        GameGlobalController.GamePlay = true;
        PlayerPrefs.SetInt(sound, IsMuteSound ? 0 : 1);
        PlayerPrefs.SetInt(bgMusic, IsMuteBgMusic ? 0 : 1);
    }

    public void OpenPanel()
    {
        // Shows the key count from DataManager with an x prefix, for example x3, and pauses play.
        keyText.text = "x" + DataManager.Instance.KeyTips.ToString();
        GameGlobalController.GamePlay = false;
        rootPanel.SetActive(true);
    }
    private void Update()
    {
    }
}
