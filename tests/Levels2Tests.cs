/*
 * Plays more levels in the same way: open a level through Play.Level, add the components its
 * objects need, drive input, and check Play.Wrongs, Play.Settled and Play.Won. Several tests pass
 * Play.Level a callback that edits the prefab, for lists that must already hold the added objects
 * when the level is built. Timed rules are probed from both sides: a run that falls short, checked
 * with Play.Settled being false, then one that wins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Levels 30 to 59.
public class Levels2Tests
{
    [Fact]
    public void L30StayingInContactFiveSecondsWinsLeavingRestartsTheCount()
    {
        GameObject level = Play.Level(30);
        HitSendInfo hit = level.GetComponent<HitSendInfo>();
        // HitSendInfo sits on the level root, so the root itself gets a box as the contact area.
        // Its target starts 500 units above and then moves onto it.
        Play.Box(level, 100, true, false);
        Play.Box(hit.target, 20).transform.localPosition = new Vector3(0, 500, 0);
        hit.target.transform.localPosition = Vector3.zero;
        Play.Run(3);
        // Leaving after 3 seconds resets time to 0 and the head to white. Had the count kept
        // going, 3 + 4 = 7 seconds would already pass five, so the unsettled check after 4 more
        // seconds shows that it restarted.
        hit.target.transform.localPosition = new Vector3(0, 500, 0);
        Play.Step(2);
        Assert.Equal(0, hit.time);
        Assert.Equal(Color.white, hit.targetHead.color);
        hit.target.transform.localPosition = Vector3.zero;
        Play.Run(4);
        Assert.False(Play.Settled);
        Play.Won(30);
        Assert.True(hit.targetWake.activeSelf);
    }

    [Theory]
    [InlineData(31)]
    [InlineData(61)]
    public void TripleTapWins(int gameID)
    {
        GameObject level = Play.Level(gameID);
        GameObject item = Play.Add(level, "item", typeof(ClickMulti));
        // Two taps, a 0.5 second pause and a third tap must not count as a triple; three taps in a
        // row then win.
        Pointer.Tap(item);
        Pointer.Tap(item);
        Play.Run(0.5f);
        Pointer.Tap(item);
        Assert.False(Play.Settled);
        for (int i = 0; i < 3; i++) Pointer.Tap(item);
        Play.Won(gameID);
    }

    [Fact]
    public void L32MergingNumbersFourTimesWins()
    {
        GameObject level = Play.Level(32);
        List<GameObject> nums = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            GameObject n = Play.Add(level, "num" + i, typeof(DragUI), typeof(NumShow));
            // Each number gets CommonPanel's digit sprites. One step runs before summing, so the
            // counts are read after the components have run.
            n.GetComponent<NumShow>().sps_Num = Play.Field<Sprite[]>(CommonPanel.Instance, "sps_Num");
            nums.Add(n);
        }
        Play.Step();
        int total = nums.ConvertAll(n => n.GetComponent<NumShow>().count).Sum();
        // Dragging numbers 1 to 4 onto number 0 merges four times, and the result holds the sum of
        // all five starting counts.
        for (int i = 1; i < 5; i++) Play.Drag(nums[i], new Vector2(0, 100), nums[0]);
        Assert.Equal(total, nums[0].GetComponent<NumShow>().count);
        Play.Won(32);
    }

    [Fact]
    public void L33DroppingTheTextOnTheLevelWins()
    {
        LittleGame_33 g = Play.Level(33).GetComponent<LittleGame_33>();
        g.goText.AddComponent<DragUI>();
        // The drop target is the level root itself; afterwards the text sits at targetPoint's
        // world position.
        Play.Drag(g.goText, new Vector2(0, 200), g.gameObject);
        Assert.Equal(g.targetPoint.transform.position, g.goText.transform.position);
        Assert.False(g.goText.GetComponent<Image>().raycastTarget);
        Play.Won(33);
    }

    [Fact]
    public void L36WhileHoldingATapSendsTheItemToTheEndLettingGoResets()
    {
        LittleGame_36 g = Play.Level(36).GetComponent<LittleGame_36>();
        g.targetEnd.transform.localPosition = new Vector3(0, 400, 0);
        Play.Box(g.targetEnd, 50, true, false);
        Play.Box(g.targetRumImg.gameObject, 50).AddComponent<SendHitItemName>();
        GameObject hold = Play.Add(g.gameObject, "hold", typeof(ClickItemTwoSignal));
        GameObject sky = Play.Add(g.gameObject, "sky", typeof(ClickItem));

        // The hold and the sky tap together send the item off. Releasing after 0.5 seconds puts it
        // back at the origin. On the second try the hold is kept until Play.Won, and the pointer
        // is released afterwards.
        Pointer held = Pointer.Press(hold);
        Play.Tap(sky);
        Play.Run(0.5f);
        held.Release();
        Play.Step();
        Assert.Equal(Vector3.zero, g.targetRumImg.transform.localPosition);

        held = Pointer.Press(hold);
        Play.Tap(sky);
        Play.Won(36);
        held.Release();
    }

    [Fact]
    public void L37ReleasingWithTheItemsFarEnoughApartWinsTapsAreWrong()
    {
        LittleGame_37 g = Play.Level(37).GetComponent<LittleGame_37>();
        Play.Tap(Play.Add(g.gameObject, "cloud", typeof(ClickItem)));
        Assert.Equal(1, Play.Wrongs);
        g.go_RedCorrcet.AddComponent<DragUI>();
        g.go_RedCorrcet.AddComponent<ClickItemTwoSignal>();
        // A 30 unit drag is not enough; a second 30 unit drag, 60 in all, wins.
        Play.Drag(g.go_RedCorrcet, new Vector2(30, 0));
        Assert.False(Play.Settled);
        Play.Drag(g.go_RedCorrcet, new Vector2(30, 0));
        Play.Won(37);
    }

    [Fact]
    public void L38DraggingAWrongItemIsWrongAndPutsThemAllBack()
    {
        List<GameObject> wrongs = null;
        // The callback adds two DragAndSelect items to the prefab and stores them in wronglist
        // before the level is made. The list is then read back from the level, whose entries are
        // its own children, as the parent check shows.
        GameObject level = Play.Level(38, prefab =>
        {
            wrongs = new List<GameObject> { Play.Add(prefab, "a", typeof(DragAndSelect)), Play.Add(prefab, "b", typeof(DragAndSelect)) };
            Play.Set(prefab.GetComponent<LittleGame_38>(), "wronglist", wrongs);
        });
        wrongs = Play.Field<List<GameObject>>(level.GetComponent<LittleGame_38>(), "wronglist");
        Assert.Same(level.transform, wrongs[0].transform.parent);
        Play.Drag(wrongs[1], new Vector2(200, 0));
        Assert.Equal(1, Play.Wrongs);
        Assert.Equal(Vector3.zero, wrongs[1].transform.localPosition);
    }

    [Fact]
    public void L39TheEffectShotWinsThePlainOneIsWrong()
    {
        LittleGame_39 g = Play.Level(39).GetComponent<LittleGame_39>();
        Play.Click(g.btn_normalTake);
        Assert.Equal(1, Play.Wrongs);
        Play.Click(g.btn_EffectTake);
        Assert.True(g.imgBeauti.gameObject.activeSelf);
        Play.Won(39);
    }

    [Theory]
    [InlineData(40, "35")]
    [InlineData(51, "0")]
    [InlineData(52, "阿拉伯数字")]
    public void AnswersWinOnlyWhenRight(int gameID, string answer)
    {
        GameObject level = Play.Level(gameID);
        Component g = level.GetComponent(typeof(GameLoader).Assembly.GetType(DataManager.Instance.GetGameData(gameID).PreGameName));
        InputField input = Play.Field<InputField>(g, "inputField");
        // "12" is the wrong answer for each level here. The level's own answer, such as "35" for
        // level 40, then wins.
        input.text = "12";
        Play.Click(Play.Field<Button>(g, "btnConfirm"));
        Assert.Equal(1, Play.Wrongs);
        input.text = answer;
        Play.Click(Play.Field<Button>(g, "btnConfirm"));
        Play.Won(gameID);
    }

    [Fact]
    public void L41ExactlyThreeRubbishItemsWithoutTheMoneyWin()
    {
        // The prefab gets three rubbish items and then the money, goTarget, as the fourth entry of
        // listItems, so listItems[0] to [2] are rubbish.
        GameObject level = Play.Level(41, prefab =>
        {
            LittleGame_41 p = prefab.GetComponent<LittleGame_41>();
            for (int i = 0; i < 3; i++) p.listItems.Add(Play.Add(prefab, "rubbish" + i, typeof(DragUI)));
            p.goTarget.AddComponent<DragUI>();
            p.listItems.Add(p.goTarget);
        });
        LittleGame_41 g = level.GetComponent<LittleGame_41>();
        GameObject bin = Play.Add(level, "bin", typeof(GetDropItem));
        // Two rubbish items plus the money in the bin make a wrong confirm that returns the money
        // to the origin. All three rubbish items are then dropped again, and the confirm wins.
        Play.Drag(g.listItems[0], new Vector2(0, 300), bin);
        Play.Drag(g.goTarget, new Vector2(0, 300), bin);
        Play.Drag(g.listItems[1], new Vector2(0, 300), bin);
        Play.Click(g.btnConfirm);
        Assert.Equal(1, Play.Wrongs);
        Assert.Equal(Vector3.zero, g.goTarget.transform.localPosition);
        for (int i = 0; i < 3; i++) Play.Drag(g.listItems[i], new Vector2(0, 300), bin);
        Play.Click(g.btnConfirm);
        Play.Won(41);
    }

    [Fact]
    public void L42SettingTheItemThenTiltingSidewaysWins()
    {
        LittleGame_42 g = Play.Level(42).GetComponent<LittleGame_42>();
        // Tilting sideways before the item is placed does not win. Gravity is reset before the
        // item is dragged 300 units onto the slot, and the opposite tilt then wins.
        Input.gyro.gravity = new Vector3(0.8f, 0, 0);
        Play.Step(2);
        Assert.False(Play.Settled);
        Input.gyro.gravity = Vector3.zero;
        Play.Box(Play.Add(g.gameObject, "slot", typeof(SendHitEnterAndExit)), 50, false, false).transform.localPosition = new Vector3(300, 0, 0);
        Play.Box(g.target.gameObject, 50);
        g.target.gameObject.AddComponent<DragUI>();
        Play.Drag(g.target.gameObject, new Vector2(300, 0));
        Play.Step(2);
        Input.gyro.gravity = new Vector3(-0.8f, 0, 0);
        Play.Won(42);
    }

    [Fact]
    public void L43TiltOpensTheBoxThenTheCounterAtSevenWins()
    {
        LittleGame_43 g = Play.Level(43).GetComponent<LittleGame_43>();
        Input.gyro.gravity = new Vector3(0, 0.8f, 0);
        Play.Step();
        Assert.True(g.goBox_OpenFont.activeSelf);
        Play.Click(g.btnConfirm);
        Assert.Equal(1, Play.Wrongs);
        // Seven btnRight clicks after the box opens make the confirm win; the same confirm before
        // them was wrong.
        for (int i = 0; i < 7; i++) Play.Click(g.btnRight);
        Play.Click(g.btnConfirm);
        Play.Won(43);
    }

    [Fact]
    public void L44TwoTiltedShakesShowThreeOnesTapsReroll()
    {
        LittleGame_44 g = Play.Level(44).GetComponent<LittleGame_44>();
        // A fixed seed of 4 makes the dice rolls repeat from run to run, so the face checks after
        // the taps and the shake are stable.
        UnityEngine.Random.Source = new System.Random(4);
        GameObject dice = Play.Add(g.gameObject, "dice", typeof(ClickItem));
        Play.Tap(dice);
        Sprite first = g.img02.sprite;
        Play.Tap(dice);
        Assert.NotEqual(g.sps_Dice[0], g.img02.sprite);
        Play.Shake(2, 0.7f);
        Assert.Equal(g.sps_Dice[0], g.img01.sprite);
        Play.Won(44);
    }

    [Fact]
    public void L29ScratchingTheCoverWins()
    {
        GameObject level = Play.Level(29);
        GameObject cover = Play.Add(level, "cover", typeof(EraseItem));
        Image answer = Play.Add(level, "answer").GetComponent<Image>();
        // The answer starts fully transparent; scratching the cover must win and raise its alpha
        // to 1.
        answer.color = new Color(1, 1, 1, 0);
        cover.GetComponent<EraseItem>().otherTarget = answer;
        Play.Drag(cover, new Vector2(500, 0), null, 49);
        Play.Drag(cover, new Vector2(10, 0), null, 1);
        Play.Won(29);
        Assert.Equal(1, answer.color.a);
    }

    [Fact]
    public void L45WipingTheTextWins()
    {
        GameObject level = Play.Level(45);
        GameObject text = Play.Add(level, "text", typeof(Erase));
        Text words = new GameObject("words").AddComponent<Text>();
        words.transform.SetParent(level.transform);
        text.GetComponent<Erase>().currentText = words;
        Play.Drag(text, new Vector2(100, 0));
        // A short wipe plus half a second has not yet settled the level; the win comes later.
        Play.Run(0.5f);
        Assert.False(Play.Settled);
        Play.Won(45);
    }

    [Fact]
    public void L46TappingAllTenNumberedItemsWins()
    {
        GameObject level = Play.Level(46, prefab =>
        {
            LittleGame_46 p = prefab.GetComponent<LittleGame_46>();
            for (int i = 1; i <= 10; i++)
            {
                p.listMask.Add(Play.Add(prefab, "mask" + i));
                p.listQuan.Add(Play.Add(prefab, "ring" + i));
                Play.Add(prefab, i.ToString(), typeof(ClickItem));
            }
        });
        for (int i = 1; i <= 10; i++)
        {
            // The tenth pass taps "1" again instead of "10", so only nine different items are
            // tapped. The level stays open until "10" is tapped.
            Play.Tap(level.transform.Find(i == 10 ? "1" : i.ToString()).gameObject);
        }
        Assert.False(Play.Settled);
        Play.Tap(level.transform.Find("10").gameObject);
        Play.Won(46);
    }

    [Fact]
    public void L47TappingOneToFourInOrderWinsAWrongOrderClears()
    {
        GameObject level = Play.Level(47, prefab =>
        {
            LittleGame_47 p = prefab.GetComponent<LittleGame_47>();
            p.imgNum = new Image[4];
            for (int i = 1; i <= 4; i++)
            {
                p.imgNum[i - 1] = Play.Add(prefab, "order" + i).GetComponent<Image>();
                Play.Add(prefab, i.ToString(), typeof(ClickItem));
            }
        });
        LittleGame_47 g = level.GetComponent<LittleGame_47>();
        // Tapping 2 before 1 is the wrong order: after 0.6 seconds there is one wrong and order
        // image 0 is hidden again. Tapping in order then leaves imgNum[3] on sps_num[3].
        foreach (string n in new[] { "2", "1", "3", "4" }) Play.Tap(level.transform.Find(n).gameObject);
        Play.Run(0.6f);
        Assert.Equal(1, Play.Wrongs);
        Assert.False(g.imgNum[0].gameObject.activeSelf);
        foreach (string n in new[] { "1", "2", "3", "4" }) Play.Tap(level.transform.Find(n).gameObject);
        Assert.Equal(g.sps_num[3], g.imgNum[3].sprite);
        Play.Won(47);
    }

    [Fact]
    public void L48DraggingTheHairShowsTheCryingFaceWhichWins()
    {
        LittleGame_48 g = Play.Level(48).GetComponent<LittleGame_48>();
        g.goCryFace.AddComponent<ClickItem>();
        g.goCryFace.SetActive(false);
        g.goHair.AddComponent<DragAndSelect>();
        // The cry face starts hidden; dragging the hair 200 units down shows it, and tapping it
        // wins.
        Play.Drag(g.goHair, new Vector2(0, -200));
        Assert.True(g.goCryFace.activeSelf);
        Play.Tap(g.goCryFace);
        Play.Won(48);
    }

    [Fact]
    public void L50AHardShakeSpinsTheItemThenTheSettlementTapsAreWrong()
    {
        LittleGame_50 g = Play.Level(50).GetComponent<LittleGame_50>();
        Play.Tap(Play.Add(g.gameObject, "wheel", typeof(ClickItem)));
        Assert.Equal(1, Play.Wrongs);
        // A user acceleration of 1.5 along x for one step starts the item turning, and two seconds
        // later the level has not settled. Its final z angle must be 2100 % 360 = 300 degrees, to
        // one decimal place.
        Input.gyro.userAcceleration = new Vector3(1.5f, 0, 0);
        Play.Step();
        Play.Run(2);
        Assert.False(Play.Settled);
        Play.Won(50, 0);
        Assert.Equal(2100 % 360, g.goRotateItem.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void L53ThreeDifferentItemsWithinAFifthOfASecondWin()
    {
        GameObject level = Play.Level(53);
        GameObject[] items = new GameObject[3];
        for (int i = 0; i < 3; i++) items[i] = Play.Add(level, "bell" + i, typeof(SendClickTime));
        // Two taps on one bell and one on another touch only two different bells, and after 0.3
        // seconds that counts as a wrong. One tap on each of the three in turn then wins.
        Pointer.Tap(items[0]);
        Pointer.Tap(items[0]);
        Pointer.Tap(items[1]);
        Play.Run(0.3f);
        Assert.Equal(1, Play.Wrongs);
        foreach (GameObject item in items) Pointer.Tap(item);
        Play.Won(53);
    }

    [Fact]
    public void L54FaceDownTurnsItDarkAndWinsASecondLater()
    {
        LittleGame_54 g = Play.Level(54).GetComponent<LittleGame_54>();
        // Gravity of 0.8 along z turns the scene dark in one step. Half a second later the level
        // has not settled, and the win comes after that.
        Input.gyro.gravity = new Vector3(0, 0, 0.8f);
        Play.Step();
        Assert.True(g.go_Dark.activeSelf);
        Assert.False(g.go_bright.activeSelf);
        Play.Run(0.5f);
        Assert.False(Play.Settled);
        Play.Won(54);
    }

    [Fact]
    public void L59TwoItemsHeldAtOnceWin()
    {
        LittleGame_59 g = Play.Level(59).GetComponent<LittleGame_59>();
        g.targetShow.SetActive(false);
        GameObject a = Play.Add(g.gameObject, "a", typeof(ClickItemTwoSignal)), b = Play.Add(g.gameObject, "b", typeof(ClickItemTwoSignal));
        // Tapping a and then b, each released, does not show targetShow. Holding a while b is
        // pressed shows it and wins, and a is released after the win.
        Pointer.Tap(a);
        Pointer.Tap(b);
        Play.Step();
        Assert.False(g.targetShow.activeSelf);
        Pointer held = Pointer.Press(a);
        Pointer.Press(b);
        Assert.True(g.targetShow.activeSelf);
        Play.Won(59);
        held.Release();
    }
}
