/*
 * Shows a login gift animation and hands control back through a callback once the player collects
 * it. OpenPanel pauses play, stores the callback and tweens the animated object to goEnd. The
 * AniEndLoginAward message then reveals the count text and collect button. Collecting hides
 * everything, runs the callback and resets the object to goStart at zero scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoginAwardPanel : MonoBehaviour
{
    [SerializeField]
    GameObject rootPanel;
    [SerializeField]
    Button btn_Get;

    System.Action confirmCallBack;


    public Animator ani;

    public GameObject goStart;
    public GameObject goEnd;

    public Text numText;

    public static LoginAwardPanel Instance { get; private set; }
    private void Awake()
    {
        Instance = this;
        MessageManager.Instance.AddListener(PanelOp.AniEndLoginAward,LoginAwardAniFinish);
        btn_Get.onClick.AddListener(() =>
			{
                rootPanel.SetActive(false);
                AudioManager.Instance.PlaySound(MusicType.Click);
            // The callback runs at most once per OpenPanel, since it is cleared right after the
            // call.
            if (confirmCallBack!=null)
            {
                confirmCallBack();
              
                confirmCallBack =null;
          
            }
            ani.gameObject.transform.position = goStart.transform.position;
            ani.transform.localScale = Vector3.zero;
                ani.Play("idle");
                numText.gameObject.SetActive(false);
                GameGlobalController.GamePlay = true;
                btn_Get.gameObject.SetActive(false);
			});
    }
    void LoginAwardAniFinish()
    {
        numText.gameObject.SetActive(true);
        btn_Get.gameObject.SetActive(true);
    }

    private void Update()
    {
        // Pressing E replays the gift animation from goStart without opening the panel or storing
        // a callback.
        if (Input.GetKeyDown(KeyCode.E))
        {
            ani.Play("idle");
            ani.gameObject.transform.position = goStart.transform.position;
            ani.transform.localScale = Vector3.zero;
            ani.Play("Lipinhe_ani");
            ani.gameObject.transform.DOScale(Vector3.one, 0.2f);
            ani.transform.DOMove(goEnd.transform.position, 0.2f);
        }
    }

    /// <summary>
    /// 带奖励内容Body
    /// </summary>
    public void OpenPanel(System.Action callBack = null)
    {
        rootPanel.SetActive(true);
        confirmCallBack = callBack;

        GameGlobalController.GamePlay = false;
        ani.Play("Lipinhe_ani");
        ani.gameObject.transform.DOScale(Vector3.one, 0.2f);
        // Scale and move both take 0.2 seconds; the button is revealed by the animation-end
        // message, not by this tween's completion.
        ani.transform.DOMove(goEnd.transform.position, 0.2f).OnComplete(() =>
        {
        });
    }


	private void OnDestroy()
	{
        MessageManager.Instance.RemoveListener(PanelOp.AniEndLoginAward, LoginAwardAniFinish);
    }

}
