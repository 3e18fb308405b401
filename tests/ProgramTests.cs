/*
 * Plays the program's panels end to end by clicking their buttons, then checks player state,
 * header text, panel visibility and the marks Play.Server records. Each test starts from Play.Boot
 * or Play.BootAt. It clicks through Play.Click and moves time on with Play.Step, Play.Run or
 * Play.Until before asserting, so the order of clicks is the scenario itself. Tests that change
 * Play.Server settings or AndroidJavaObject.AdFill put the old values back in a finally block, so
 * later tests start from the same settings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// P4 to P15: the program's panels, played through their buttons.
public class ProgramTests
{
    static TipsPanel Tips => TipsPanel.Instance;
    static CommonPanel Header => CommonPanel.Instance;
    /// <summary>
    /// Looks up a header button by field name through Play.Field; btnRedo and btnUseKey are read
    /// straight from CommonPanel instead.
    /// </summary>
    static Button HeaderButton(string name) => Play.Field<Button>(Header, name);

    /// <summary>
    /// Most tests enter their level this way: the start screen is up after Play.Boot, and its start
    /// button opens the next unfinished level.
    /// </summary>
    static void ClickStart() => Play.Click(Object.FindObjectOfType<StartPanel>().btnStart);

    /// <summary>Wins level 24 (GameID 26, "tap target") and waits for the settlement.</summary>
    static void WinTapTarget(GameObject level)
    {
        // The test wins the level by clicking a ClickItem it creates under the level object, so it
        // does not depend on the level's own layout.
        GameObject target = new GameObject("target");
        target.transform.SetParent(level.transform);
        target.AddComponent<ClickItem>();
        Play.Click(target.transform);
        // Waits until the settlement's root panel is active, then calls Play.Settle before the
        // caller reads or clicks anything on it.
        Play.Until(() => Play.Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        Play.Settle();
    }

    [Fact]
    public void LevelSelectShowsProgressEntersOpenLevelsRefusesLockedOnesAndMarksThePlayedOne()
    {
        Play.BootAt(40);
        Assert.Equal(LevelType.Completed, Play.Grid(40).IsComplete);
        Assert.Equal(LevelType.UnComplete, Play.Grid(41).IsComplete);
        Assert.Equal(LevelType.Unlock, Play.Grid(42).IsComplete);

        // Opening the level select from the header pauses play, so GamePlay is false.
        Play.Click(HeaderButton("btnLevelSelect"));
        Assert.False(GameGlobalController.GamePlay);
        Play.Click(Play.Grid(42));
        Assert.Equal("关卡未开启，无法进入。", Tips.smallPanelContent.text);
        Play.Click(Tips.btn_Small_Close);

        // Entering an open level loads that grid's gameID and costs one stamina: 5 at boot becomes
        // 4.
        Play.Click(Play.Grid(30));
        Assert.Equal(Play.Grid(30).gameID, GameLoader.currentGameID);
        Assert.Equal(4, Play.Player.powerNumber);
        Assert.True(GameGlobalController.GamePlay);

        // Reopening the list marks level 30 as the current selection, swaps its sprite to
        // sp_CurrentLevel and scrolls the content to y 900; closing it resumes play.
        Play.Click(HeaderButton("btnLevelSelect"));
        Assert.Same(Play.Grid(30), LevelSelectPanel.Instance.currentSelect);
        Assert.Equal(Play.Grid(30).sp_CurrentLevel, Play.Grid(30).img_Complete.sprite);
        Assert.Equal(900, Play.Field<GameObject>(LevelSelectPanel.Instance, "rootContent").transform.localPosition.y);
        Play.Click(Play.Field<Button>(LevelSelectPanel.Instance, "btnClose"));
        Assert.True(GameGlobalController.GamePlay);
    }

    [Fact]
    public void WinOpensSettlementRecordsThePassAndNextReplayAndTheLastLevelBehave()
    {
        // Progress 23 makes the start button open level 24, which runs GameID 26.
        Play.BootAt(23);
        Play.Player.headUrl = "";
        ClickStart();
        Assert.Equal(26, GameLoader.currentGameID);
        WinTapTarget(Object.FindObjectOfType<GameLoader>().currentGame);
        Assert.Empty(Engine.Errors);
        Assert.Equal("恭喜过关，第24关完成！", Play.Field<Text>(SettlementPanel.Instance, "content").text);
        // The win records level 24 as the player's level and opens level 25 as the next playable
        // grid.
        Assert.Equal(24, Play.Player.level);
        Assert.Equal(LevelType.Completed, Play.Grid(24).IsComplete);
        Assert.Equal(LevelType.UnComplete, Play.Grid(25).IsComplete);

        // Replay reloads the same game (GameID 26). Winning it again and taking "next level" moves
        // on to GameID 27 and play level 25.
        Play.Click(SettlementPanel.Instance.btnRest);
        Assert.Equal(26, GameLoader.currentGameID);
        WinTapTarget(Object.FindObjectOfType<GameLoader>().currentGame);
        Play.Click(Play.Field<Button>(SettlementPanel.Instance, "btnNextLevel"));
        Assert.Equal(27, GameLoader.currentGameID);
        Assert.Equal(25, LevelSelectPanel.Instance.currentPlayLevelID);

        Play.BootAt(86);
        ClickStart();
        GameObject hole = Object.FindObjectOfType<GameLoader>().currentGame;
        Assert.NotNull(hole.GetComponent<OutHole>());
        // A trigger collider on the hole, plus a collider and Rigidbody2D on its target, let 2D
        // physics report the contact; Step(2) runs frames so the physics bodies are in place
        // before the click.
        hole.AddComponent<BoxCollider2D>().isTrigger = true;
        hole.GetComponent<OutHole>().target.AddComponent<BoxCollider2D>();
        hole.GetComponent<OutHole>().target.AddComponent<Rigidbody2D>();
        Play.Step(2);
        Play.Click(hole.transform);
        Play.Until(() => Play.Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        Play.Settle();
        Assert.Equal(87, Play.Player.level);
        Play.Click(Play.Field<Button>(SettlementPanel.Instance, "btnNextLevel"));
        Assert.Equal("关卡已全部完成！", Tips.smallPanelContent.text);
        // The level object still exists after the all-complete tip, so "next level" did not unload
        // it.
        Assert.True(hole);
    }

    [Fact]
    public void RedoReloadsTheLevelBeingPlayed()
    {
        Play.Boot();
        ClickStart();
        GameObject first = Object.FindObjectOfType<GameLoader>().currentGame;
        // Redo replaces the level object. Unity's == reports the first one as null once it has
        // been destroyed, and the new one is again a LittleGame01.
        Play.Click(Header.btnRedo);
        GameObject second = Object.FindObjectOfType<GameLoader>().currentGame;
        Assert.True(first == null);
        Assert.NotNull(second.GetComponent<LittleGame01>());
    }

    [Fact]
    public void HintSpendsAKeyAndShowsTextOrImageSaysNoHintAndOffersAVideoWithoutKeys()
    {
        // Level 4 has no hint. The no-hint message appears and the key count stays at 3, so
        // nothing is spent.
        Play.BootAt(3);
        ClickStart();
        Play.Click(Header.btnUseKey);
        Assert.Equal("没有提示", Tips.bigPanelContent01.text);
        Assert.Equal(3, Play.Player.keyNumber);
        Play.Click(Tips.btn_Big_Confirm);

        // Level 2's hint uses the image layout: sprite tips_02 plus a caption. It spends a key,
        // and the header follows from 3 to 2.
        Play.Open(2);
        Play.Click(Header.btnUseKey);
        Assert.True(Tips.rootBigType02.activeSelf);
        Assert.Equal("tips_02", Tips.imgBig.sprite.name);
        Assert.Equal("看图找答案", Tips.bigPanelContent02.text);
        Assert.Equal("2", Header.textKey.text);
        Play.Click(Tips.btn_Big_Confirm);

        // Level 1's hint uses the text-only layout.
        Play.Open(1);
        Play.Click(Header.btnUseKey);
        Assert.True(Tips.rootBigType01.activeSelf);
        Assert.Equal("换个角度想一想", Tips.bigPanelContent01.text);
        Play.Click(Tips.btn_Big_Confirm);

        // With no keys, confirming the small panel plays a video that grants one key, so the count
        // goes from 0 to 1.
        Play.Player.keyNumber = 0;
        Play.Click(Header.btnUseKey);
        Assert.Equal("提示不足", Tips.title_Small.text);
        Play.Click(Tips.btn_Small_Confirm);
        Assert.Equal(1, Play.Player.keyNumber);
        Assert.Equal("1", Header.textKey.text);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void RewardedVideosGrantKeysAndStaminaByEitherRoute(int androidAd)
    {
        // Runs once per ad route. AndroidAd is reset in finally so other tests use route 0.
        Play.Server.AndroidAd = androidAd;
        try
        {
            Play.Boot();
            ClickStart();
            // After start, keys go 3 to 4 and the popup shows "1". About 1.2 s later it is hidden,
            // with its root back at y 341.
            Play.Click(HeaderButton("btnAddkey"));
            Play.Until(() => Play.Player.keyNumber == 4 && Header.textKey.text == "4");
            Assert.True(RewardShowPanel.Instance.keyTranRoot.gameObject.activeSelf);
            Assert.Equal("1", RewardShowPanel.Instance.keyNumText.text);
            Play.Run(1.2f);
            Assert.False(RewardShowPanel.Instance.keyTranRoot.gameObject.activeSelf);
            Assert.Equal(341, RewardShowPanel.Instance.keyTranRoot.localPosition.y);

            // Stamina 4 after start plus a 5-point video gives 9, above the HealthMax of 5.
            Play.Click(HeaderButton("btnAddHealth"));
            Play.Until(() => Play.Player.powerNumber == 9 && Header.textHealth.text == "9");
            Assert.Equal("5", RewardShowPanel.Instance.healthNumText.text);

            // The settlement's get-key button also pays one key, even though no settlement was
            // opened.
            Play.Click(SettlementPanel.Instance.btnGetkey);
            Play.Until(() => Play.Player.keyNumber == 5 && Header.textKey.text == "5");
            Play.Settle();
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            Play.Server.AndroidAd = 0;
        }
    }

    [Fact]
    public void AnAdErrorSaysTheVideoIsNotReady()
    {
        Play.Server.AndroidAd = 1;
        try
        {
            Play.Boot();
            // Without ad fill, the first video still pays (3 to 4). The second reports "not ready"
            // and leaves keys at 4.
            AndroidJavaObject.AdFill = false;
            Play.Click(HeaderButton("btnAddkey"));
            Play.Until(() => Play.Player.keyNumber == 4);
            Play.Settle();
            Play.Click(HeaderButton("btnAddkey"));
            Play.Until(() => Tips.rootSmallPanel.activeSelf);
            Assert.Equal("视频没准备好", Tips.smallPanelContent.text);
            Assert.Equal(4, Play.Player.keyNumber);
        }
        finally
        {
            Play.Server.AndroidAd = 0;
            AndroidJavaObject.AdFill = true;
        }
    }

    [Fact]
    public void OutOfStaminaOpensTheLevelUnderTheMaskAndTheVideoRewardLiftsItAndPays()
    {
        Play.Boot();
        // Stamina is set to 0 and the same device is booted again, so the next start begins the
        // player with no stamina.
        Play.Player.powerNumber = 0;
        Play.Boot(SystemInfo.deviceUniqueIdentifier);
        ClickStart();
        // Level 1 still loads, but under the load mask's defineClick blocker, with the
        // out-of-stamina tip on top.
        Assert.Equal(1, GameLoader.currentGameID);
        Assert.True(LoadMaskPanel.Instance.defineClick.activeSelf);
        Assert.Equal("体力不足", Tips.title_Small.text);
        Play.Click(Tips.btn_Small_Close);

        Play.Click(LoadMaskPanel.Instance.btnClickMask);
        Assert.Equal("观看视频，获得5体力", Tips.smallPanelContent.text);
        Play.Click(Tips.btn_Small_Confirm);
        // The video's 5 stamina lifts the mask. Paying 1 for the level leaves 0 + 5 - 1 = 4.
        Play.Until(() => !LoadMaskPanel.Instance.defineClick.activeSelf);
        Play.Settle();
        Assert.Equal(4, Play.Player.powerNumber);
        Assert.Equal("4", Header.textHealth.text);
        Assert.True(GameGlobalController.GamePlay);
        // The marks Play.Server holds for this player must be exactly 1, 1, 2, in this order.
        Assert.Equal(new[] { 1, 1, 2 }, Play.Server.Marks.Where(m => m.Item1 == Play.Player.id).Select(m => m.Item2));
    }

    [Fact]
    public void BelowTheMaximumTheHeaderCountsDownAndAtZeroRecoversStamina()
    {
        // A 3 s recovery makes the countdown testable; 600 is put back afterwards, the value
        // StartTests expects.
        Play.Server.RecoverSeconds = 3;
        try
        {
            Play.Boot();
            ClickStart();
            Play.Run(1.1f);
            Assert.True(Header.goTimeRoot.activeSelf);
            // Stamina is 4 after start, so the timer is shown; after 1.1 s of a 3 s recovery it
            // reads 0:02.
            Assert.Equal("0:02", Header.calcTimeText.text);
            Play.Until(() => Header.textHealth.text == "5");
            Assert.Equal(5, Play.Player.powerNumber);
            // Once stamina is back at the maximum of 5, the timer root hides.
            Play.Step(3);
            Assert.False(Header.goTimeRoot.activeSelf);
        }
        finally
        {
            Play.Server.RecoverSeconds = 600;
        }
    }

    [Fact]
    public void LoginGiftPlaysTheBoxShowsTheClaimButtonAndIsHiddenOnceClaimed()
    {
        Play.Boot();
        Button gift = HeaderButton("btnLoginAward");
        Play.Click(gift);
        LoginAwardPanel panel = LoginAwardPanel.Instance;
        Button claim = Play.Field<Button>(panel, "btn_Get");
        // The gift box animation plays first, and the claim button appears only after about a
        // second.
        Assert.Equal("Lipinhe_ani", panel.ani.State);
        Assert.False(claim.gameObject.activeSelf);
        Play.Run(1.1f);
        Assert.True(claim.gameObject.activeSelf);
        Play.Click(claim);
        // Claiming hides the gift button and adds 2 keys (3 to 5); the settings panel shows the
        // same count as "x5".
        Assert.False(gift.gameObject.activeSelf);
        Assert.Equal("5", Header.textKey.text);
        Assert.True(GameGlobalController.GamePlay);
        Play.Click(HeaderButton("btnSet"));
        Assert.Equal("x5", Play.Field<Text>(SetMrgPanel.Instance, "keyText").text);
        Play.Click(Play.Field<Button>(SetMrgPanel.Instance, "btn_Close"));

        // Booting the same device again keeps the gift button hidden, so the claim persists across
        // boots.
        Play.Boot(SystemInfo.deviceUniqueIdentifier);
        Assert.False(HeaderButton("btnLoginAward").gameObject.activeSelf);
    }

    [Fact]
    public void AchievementsListTheServersTiersAndThePlayersStanding()
    {
        Play.BootAt(6);
        // Head sprites load asynchronously, so the test waits for all 5 before opening the panel.
        Play.Until(() => NetWorkManager.dic_sps_heads.Count == 5);
        Play.Click(HeaderButton("btnAchieve"));
        AchievementPanel panel = AchievementPanel.Instance;
        Assert.True(panel.rootPanel.activeSelf);
        Assert.Equal(5, panel.rootContent.transform.childCount);
        AchievelmentElement[] tiers = panel.rootContent.GetComponentsInChildren<AchievelmentElement>();
        // At progress 6, tier index 1 is unlocked and tier index 2 (level 15) is still locked; the
        // head, title, IQ level and percentage come from the server's data.
        Assert.Equal("第15关解锁", tiers[2].levelText.text);
        Assert.False(tiers[1].go_Locked.activeSelf);
        Assert.True(tiers[2].go_Locked.activeSelf);
        Assert.NotNull(tiers[0].imgHead.sprite);
        Assert.Equal("小学生", panel.nameText.text);
        Assert.Equal("2", panel.iqLevelText.text);
        Assert.Equal("你已超越玩家20%", panel.playerPrecent.text);
        Play.Click(panel.btnClose);
        Assert.True(GameGlobalController.GamePlay);
    }

    [Fact]
    public void SettingsMuteTheSourcesSwapTheSpritesAndAreRestoredAtTheNextStart()
    {
        Play.Boot();
        Play.Click(Object.FindObjectOfType<StartPanel>().btnSet);
        SetMrgPanel set = SetMrgPanel.Instance;
        Assert.Equal("x3", Play.Field<Text>(set, "keyText").text);
        Button sound = Play.Field<Button>(set, "btn_SoundSwitch"), music = Play.Field<Button>(set, "btn_BGMusicSwitch");
        // Each switch mutes its own AudioSource, and the sound switch's sprite becomes sps[0].
        Play.Click(sound);
        Play.Click(music);
        Assert.True(Play.Field<AudioSource>(AudioManager.Instance, "audioOtherSound").mute);
        Assert.True(Play.Field<AudioSource>(AudioManager.Instance, "audioSouceBg").mute);
        Assert.Equal(Play.Field<Sprite[]>(set, "sps")[0], sound.image.sprite);
        Play.Click(Play.Field<Button>(set, "btn_Close"));

        // Mute states survive a reboot. Toggling both switches again unmutes the sound source.
        Play.Boot();
        Assert.True(SetMrgPanel.Instance.IsMuteSound);
        Assert.True(Play.Field<AudioSource>(AudioManager.Instance, "audioSouceBg").mute);
        Play.Click(Object.FindObjectOfType<StartPanel>().btnSet);
        Play.Click(Play.Field<Button>(SetMrgPanel.Instance, "btn_SoundSwitch"));
        Play.Click(Play.Field<Button>(SetMrgPanel.Instance, "btn_BGMusicSwitch"));
        Play.Click(Play.Field<Button>(SetMrgPanel.Instance, "btn_Close"));
        Assert.False(Play.Field<AudioSource>(AudioManager.Instance, "audioOtherSound").mute);
    }

    [Fact]
    public void KeyEReplaysTheGiftBoxAndKeyRShowsTenStamina()
    {
        Play.Boot();
        LoginAwardPanel panel = LoginAwardPanel.Instance;
        // E replays the gift box animation and makes the claim button appear again.
        Input.PressKey(KeyCode.E);
        Play.Step();
        Assert.Equal("Lipinhe_ani", panel.ani.State);
        Play.Run(1.1f);
        Assert.True(Play.Field<Button>(panel, "btn_Get").gameObject.activeSelf);

        // R shows the stamina popup with 10.
        Input.PressKey(KeyCode.R);
        Play.Step();
        Assert.Equal("10", RewardShowPanel.Instance.healthNumText.text);
        Assert.True(RewardShowPanel.Instance.healthTranRoot.gameObject.activeSelf);
    }

    [Fact]
    public void HeaderClicksAreMarkedAtTheServer()
    {
        Play.Boot();
        Play.Click(HeaderButton("btnSet"));
        Play.Click(Play.Field<Button>(SetMrgPanel.Instance, "btn_Close"));
        Play.Click(HeaderButton("btnLevelSelect"));
        Play.Click(Play.Field<Button>(LevelSelectPanel.Instance, "btnClose"));
        Play.Click(HeaderButton("btnAchieve"));
        Play.Click(AchievementPanel.Instance.btnClose);
        // Opening settings, level select and achievements from the header records marks 3, 4 and
        // 5, in that order.
        Assert.Equal(new[] { 3, 4, 5 }, Play.Server.Marks.Where(m => m.Item1 == Play.Player.id).Select(m => m.Item2));
    }
}
