/*
 * Checks startup: NetWorkManager logs in against Play.Server and loads the game configs, and the
 * header is filled from the returned player. A refusing or unreachable server must open
 * WrongPanel, whose confirm quits. The start screen's buttons must open the first level and the
 * other panels. Settings changed for one case are restored in finally blocks.
 */
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// P1, P2, P3 and the server stand-in reached through NetWorkManager.
public class StartTests
{
    [Fact]
    public void StartLogsInLoadsTheConfigAndFillsTheHeaderFromTheServer()
    {
        Play.Boot();
        NetBaseInfo.UserInfo user = NetWorkManager.Instance.LoginUser;
        // The login account is tied to this device's unique identifier. The config sets recovery
        // to 600 s and the stamina maximum to 5.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, user.associatedDeviceCode);
        Assert.Equal(7, NetWorkManager.Instance.GameConfigs.Count);
        Assert.Equal(600, DataManager.Instance.HealthRecoverSeconds);
        Assert.Equal(5, DataManager.Instance.HealthMax);

        CommonPanel header = CommonPanel.Instance;
        Assert.Equal(Play.Player.titleName, header.nameText.text);
        Assert.Equal("1", header.iqLevelText.text);
        Assert.Equal("3", header.textKey.text);
        Assert.Equal("5", header.textHealth.text);
        // The head sprite is built from the player's head image, a texture 64 pixels wide.
        Assert.Equal(64, header.imgHead.sprite.texture.width);
        Play.Until(() => NetWorkManager.dic_sps_heads.Count == 5 && NetWorkManager.dic_sps_IQTitle.Count == 5);
        Assert.Empty(Engine.Errors);

        // Booting the same device again with an empty head URL must still load all configs and
        // heads without errors.
        Play.Player.headUrl = "";
        Play.Boot(SystemInfo.deviceUniqueIdentifier);
        Assert.Equal(7, NetWorkManager.Instance.GameConfigs.Count);
        Play.Until(() => NetWorkManager.dic_sps_heads.Count == 5);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NoServerOrARefusingOneOpensWrongPanelWhoseConfirmQuits()
    {
        IWebProxy proxy = HttpClient.DefaultProxy;
        try
        {
            foreach (bool refusing in new[] { true, false })
            {
                Play.Server.Refusing = refusing;
                // For the unreachable case, HTTP goes through a loopback proxy, so requests never
                // reach the server.
                if (!refusing) HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
                Play.Boot(toStartScreen: false);
                Play.Until(() => WrongPanel.Instance && WrongPanel.Instance.root.activeSelf);
                // The level select is never created, because startup stops at the error panel.
                Assert.True(LevelSelectPanel.Instance == null);
                Play.Click(WrongPanel.Instance.btnConfirm);
                Assert.True(Application.HasQuit);
            }
        }
        finally
        {
            Play.Server.Refusing = false;
            HttpClient.DefaultProxy = proxy;
        }
    }

    [Fact]
    public void StartHidesTheStartScreenAndOpensTheNextLevelSpendingStamina()
    {
        Play.Boot();
        StartPanel start = Object.FindObjectOfType<StartPanel>();
        Assert.Equal("3", start.keyText.text);
        // Start hides the start screen, opens level 1 with its title and number digits, and spends
        // one stamina (5 to 4).
        Play.Click(start.btnStart);
        Play.Until(() => GameLoader.currentGameID == 1);
        Assert.False(start.rootPanel.activeSelf);
        Assert.Equal(4, Play.Player.powerNumber);
        Assert.Equal("4", CommonPanel.Instance.textHealth.text);
        Assert.Equal("变形", Play.Field<Text>(CommonPanel.Instance, "gameTitle").text);
        Assert.Equal(2, Play.Field<GameObject>(CommonPanel.Instance, "numRoot").transform.childCount);
        Assert.True(Object.FindObjectOfType<GameLoader>().currentGame.GetComponent<LittleGame01>());

        // The start screen's level-select and settings buttons still open their panels after the
        // level has started.
        Play.Click(start.btnLevelSelect);
        Assert.True(Play.Field<GameObject>(LevelSelectPanel.Instance, "rootPanel").activeSelf);
        Play.Click(Play.Field<Button>(LevelSelectPanel.Instance, "btnClose"));
        Play.Click(start.btnSet);
        Assert.True(Play.Field<GameObject>(SetMrgPanel.Instance, "rootPanel").activeSelf);
        Play.Click(Play.Field<Button>(SetMrgPanel.Instance, "btn_Close"));
    }
}
