/*
 * Plays levels one at a time. Play.Level opens a level by its id, and the test fetches the level's
 * component and adds the input components its objects expect. It then drives taps, clicks, drags,
 * touches and gyro values and checks the outcome. Most tests first make a wrong move and expect
 * Play.Wrongs to be 1, then make the right one and end with Play.Won for that id. Several checks
 * read the shared SettlementPanel rootPanel to show that a partial solution has not won yet. Input
 * values and singletons are shared statics, which is why tests must not run in parallel.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Levels 01 to 29: each opened through the program, given the level design it needs, played.
public class Levels1Tests
{
    [Fact]
    public void L01SwipeFromACornerTurnsTheRectangleIntoTheTiltedParallelogramWhichWins()
    {
        // Both parallelograms start hidden, so the tap picks the rectangle, and that first tap is
        // the one wrong answer.
        LittleGame01 g = Play.Level(1).GetComponent<LittleGame01>();
        g.parallelogram_RightGo.name = "parallelogram_Right";
        g.parallelogram_RightGo.AddComponent<ClickItem>();
        g.parallelogram_RightGo.SetActive(false);
        g.parallelogram_LeftGo.SetActive(false);
        g.rectangleGo.AddComponent<ClickItem>();
        // The expected swipe direction is the normalized diagonal, about (0.707, 0.707). The touch
        // below moves from (500, 900) to (600, 1000), a (100, 100) step in that same direction.
        g.dir = new Vector3(1, 1, 0).normalized;
        Play.Tap(g.parallelogram_RightGo.activeSelf ? g.parallelogram_RightGo : g.rectangleGo);
        Assert.Equal(1, Play.Wrongs);

        // The pointer sits over the corner object while the touch begins, moves and ends, with one
        // step each. The gesture ends when Input.touches is emptied.
        Pointer.Enter(Play.Add(g.gameObject, "corner", typeof(SendTargetID)));
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(500, 900) } };
        Play.Step();
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(600, 1000) } };
        Play.Step();
        Input.touches = new Touch[0];
        Play.Step();
        Assert.True(g.parallelogram_RightGo.activeSelf);
        Assert.False(g.rectangleGo.activeSelf);
        Play.Tap(g.parallelogram_RightGo);
        Play.Won(1);
    }

    [Fact]
    public void L02DroppingTheTextOnTheTargetAreaWins()
    {
        LittleGame02 g = Play.Level(2).GetComponent<LittleGame02>();
        g.targetTextGo.AddComponent<DragUI>();
        g.currentTouchArea.AddComponent<TouchArea>();
        GameObject other = Play.Add(g.gameObject, "other", typeof(TouchArea));
        // The drop on another TouchArea leaves the text active. The drop on currentTouchArea then
        // shows endTargetTextGo.
        Play.Drag(g.targetTextGo, new Vector2(0, 300), other);
        Assert.True(g.targetTextGo.activeSelf);
        Play.Drag(g.targetTextGo, new Vector2(0, 300), g.currentTouchArea);
        Assert.True(g.endTargetTextGo.activeSelf);
        Play.Won(2);
    }

    [Theory]
    [InlineData(3, "btnReduce", 3, "btnConfirm")]
    [InlineData(17, "btn_Add", 4, "btn_Confirm")]
    [InlineData(25, "btnAdd", 16, "btnConfirm")]
    [InlineData(34, "btnRight", 6, "btnConfirm")]
    public void CountersWinOnlyAtTheirValue(int gameID, string press, int presses, string confirm)
    {
        GameObject level = Play.Level(gameID);
        // The level's component type is found by the PreGameName in its game data, resolved in the
        // assembly that holds GameLoader. This lets one test body serve levels with different
        // classes, whose buttons are then read by field name.
        Component g = level.GetComponent(typeof(GameLoader).Assembly.GetType(DataManager.Instance.GetGameData(gameID).PreGameName));
        // Confirming before any press counts one wrong. Pressing the given button the given number
        // of times and then confirming wins; on level 3, for example, that is three btnReduce
        // presses.
        Play.Click(Play.Field<Button>(g, confirm));
        Assert.Equal(1, Play.Wrongs);
        for (int i = 0; i < presses; i++) Play.Click(Play.Field<Button>(g, press));
        Play.Click(Play.Field<Button>(g, confirm));
        Play.Won(gameID);
    }

    [Fact]
    public void L04SelectingTheTargetWinsOthersAreWrongAndDraggingSelectsNothing()
    {
        LittleGame04 g = Play.Level(4).GetComponent<LittleGame04>();
        g.targetGo.AddComponent<DragAndSelect>();
        Play.Tap(Play.Add(g.gameObject, "other", typeof(DragAndSelect)));
        Assert.Equal(1, Play.Wrongs);
        // A drag on the target must not select it: the settlement panel stays closed until the
        // plain tap.
        Play.Drag(g.targetGo, new Vector2(100, 0));
        Assert.False(Play.Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        Play.Tap(g.targetGo);
        Play.Won(4);
    }

    [Theory]
    [InlineData(5, "29", "btnConfirm", "btnCancel")]
    [InlineData(15, "88746", "btn_Confirm", "btn_BackSpace")]
    [InlineData(22, "999", "btnConfirm", "btnBackSpace")]
    [InlineData(69, "965", "btnConfirm", "btnBackSpace")]
    public void KeypadsWinOnTheirCode(int gameID, string code, string confirm, string back)
    {
        GameObject level = Play.Level(gameID);
        Component g = level.GetComponent(typeof(GameLoader).Assembly.GetType(DataManager.Instance.GetGameData(gameID).PreGameName));
        // Ten keys with SendNumClick carry the digits "0" to "9" and sit under the level root.
        // keys[c - '0'] maps a code character to its key, so '8' gives keys[8].
        GameObject[] keys = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            keys[i] = Play.Add(level, "key" + i, typeof(SendNumClick));
            keys[i].GetComponent<SendNumClick>().num = i.ToString();
        }
        // Typing 1 and confirming is the wrong entry. Then 2 is typed and back is pressed twice,
        // so the entry holds neither the 2 nor any left-over 1 before the code goes in.
        Play.Tap(keys[1]);
        Play.Click(Play.Field<Button>(g, confirm));
        Assert.Equal(1, Play.Wrongs);
        Play.Tap(keys[2]);
        Play.Click(Play.Field<Button>(g, back));
        Play.Click(Play.Field<Button>(g, back));
        foreach (char c in code) Play.Tap(keys[c - '0']);
        // After "999" on level 22, num3 shows the third digit, "9".
        if (gameID == 22) Assert.Equal("9", g.GetComponent<LittleGame_22>().num3.text);
        Play.Click(Play.Field<Button>(g, confirm));
        Play.Won(gameID);
    }

    [Fact]
    public void L06TripleTapMovesTheChickenAndTheEggWins()
    {
        LittleGame_06 g = Play.Level(6).GetComponent<LittleGame_06>();
        g.eggGo.AddComponent<ClickItem>();
        // The egg's Image starts disabled. Three quick taps on the ClickMulti chick enable it, and
        // after 0.4 seconds the chicken must sit at x = -200.
        g.eggGo.GetComponent<Image>().enabled = false;
        GameObject chick = Play.Add(g.gameObject, "chick", typeof(ClickMulti));
        for (int i = 0; i < 3; i++) Pointer.Tap(chick);
        Assert.True(g.eggGo.GetComponent<Image>().enabled);
        Play.Run(0.4f);
        Assert.Equal(-200, g.chickenGo.transform.localPosition.x);
        Play.Tap(g.eggGo);
        Play.Won(6);
    }

    [Fact]
    public void L07DroppingTheItemOnItsPlaceWinsTheButtonsAreWrong()
    {
        LittleGame_07 g = Play.Level(7).GetComponent<LittleGame_07>();
        Play.Click(g.btnLeft);
        Assert.Equal(1, Play.Wrongs);
        g.targetItem.gameObject.AddComponent<DragUI>();
        // The drop target is a fresh object with SendMoveUI, and dropping the item there 200 units
        // to the right hides it.
        Play.Drag(g.targetItem.gameObject, new Vector2(200, 0), Play.Add(g.gameObject, "place", typeof(SendMoveUI)));
        Assert.False(g.targetItem.gameObject.activeSelf);
        Play.Won(7);
    }

    [Fact]
    public void L09TiltOpensTheLetterThenTheTargetWins()
    {
        LittleGame_09 g = Play.Level(9).GetComponent<LittleGame_09>();
        g.goTarget.AddComponent<ClickItem>();
        Play.Tap(g.goTarget);
        Assert.Equal(1, Play.Wrongs);
        // A gravity of 0.5 along y for one step is enough to open the letter; before that, the
        // same tap was wrong.
        Input.gyro.gravity = new Vector3(0, 0.5f, 0);
        Play.Step();
        Assert.True(g.go_LetterOpen.activeSelf);
        Play.Tap(g.goTarget);
        Play.Won(9);
    }

    [Fact]
    public void L10DroppingTheMoonOnItsPlaceMakesTheFlowerBloom()
    {
        LittleGame_10 g = Play.Level(10).GetComponent<LittleGame_10>();
        g.targetMoon.gameObject.AddComponent<DragUI>();
        // The moon is dropped 200 units up onto a fresh SendMoveUI place, and no tap is needed
        // after it.
        Play.Drag(g.targetMoon.gameObject, new Vector2(0, 200), Play.Add(g.gameObject, "place", typeof(SendMoveUI)));
        Assert.True(g.go_flower.activeSelf);
        Assert.False(g.go_flowerDown.activeSelf);
        Play.Won(10);
    }

    [Fact]
    public void L11TheFlameLightsThreeUnlitCandles()
    {
        LittleGame_11 g = Play.Level(11).GetComponent<LittleGame_11>();
        GameObject fire = Play.Field<GameObject>(g, "go_fire");
        fire.name = "fire";
        // The fire object, renamed "fire", gets a UserFire and a box. Each candle is a box with a
        // "flame" child.
        Play.Box(fire.AddComponent<UserFire>().gameObject, 20, true);
        for (int i = 0; i < 3; i++)
        {
            GameObject candle = Play.Box(Play.Add(g.gameObject, "candle" + i), 20, false, false);
            candle.transform.localPosition = new Vector3(200 * (i + 1), 0, 0);
            // Only candle0 starts lit, so moving the fire over x = 200, 400 and 600 lights just
            // two unlit candles and the panel stays closed. The unlit candle3 at x = 800 makes
            // three, and that wins.
            Play.Add(candle, "flame").SetActive(i == 0);
        }
        for (int i = 0; i < 3; i++)
        {
            fire.transform.localPosition = new Vector3(200 * (i + 1), 0, 0);
            Play.Step(2);
        }
        Assert.False(Play.Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        GameObject fourth = Play.Box(Play.Add(g.gameObject, "candle3"), 20, false, false);
        fourth.transform.localPosition = new Vector3(800, 0, 0);
        Play.Add(fourth, "flame").SetActive(false);
        fire.transform.localPosition = new Vector3(800, 0, 0);
        Play.Step(2);
        Play.Won(11);
    }

    [Fact]
    public void L12BothTargetsInsideTheirAreasAtOnceWin()
    {
        LittleGame_12 g = Play.Level(12).GetComponent<LittleGame_12>();
        GameObject[] targets = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Area i sits at (300·i, 300) and has targetName "target" + i. Target i starts below
            // it at y = -300.
            GameObject area = Play.Box(Play.Add(g.gameObject, "area" + i, typeof(ColliderTouchArea)), 50, true, false);
            area.transform.localPosition = new Vector3(300 * i, 300, 0);
            area.GetComponent<ColliderTouchArea>().targetName = "target" + i;
            targets[i] = Play.Box(Play.Add(g.gameObject, "target" + i), 20);
            targets[i].transform.localPosition = new Vector3(300 * i, -300, 0);
        }
        // Each target first enters its area alone, with target0 leaving before target1 arrives, so
        // the panel stays closed. Once target0 returns while target1 is still inside, both are in
        // and the level wins.
        targets[0].transform.localPosition = new Vector3(0, 300, 0);
        Play.Step(2);
        targets[0].transform.localPosition = new Vector3(0, -300, 0);
        Play.Step(2);
        targets[1].transform.localPosition = new Vector3(300, 300, 0);
        Play.Step(2);
        Assert.False(Play.Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        targets[0].transform.localPosition = new Vector3(0, 300, 0);
        Play.Step(2);
        Play.Won(12);
    }

    [Fact]
    public void L13ErasingTheTextThenTappingTheTargetWins()
    {
        LittleGame_13 g = Play.Level(13).GetComponent<LittleGame_13>();
        g.goTarget.AddComponent<ClickItem>();
        Play.Tap(g.goTarget);
        Assert.Equal(1, Play.Wrongs);
        GameObject text = Play.Field<Text>(g, "targetText").gameObject;
        text.AddComponent<EraseText>();
        // The drag across the text with EraseText, followed by the 0.6 second wait, sets isErase.
        // Tapping the target before that was wrong.
        Play.Drag(text, new Vector2(300, 0), null, 20);
        Play.Run(0.6f);
        Assert.True(g.isErase);
        Play.Tap(g.goTarget);
        Play.Won(13);
    }

    [Fact]
    public void L16TheTapRunsTheWaterAndHoldingTheHoleTwoSecondsWins()
    {
        LittleGame_16 g = Play.Level(16).GetComponent<LittleGame_16>();
        g.go_Waterflow.SetActive(false);
        GameObject hole = Play.Add(g.gameObject, "hole", typeof(PressHole));
        // The hold is timed by a real 2.1 second sleep, just over two seconds, followed by two
        // steps. Before the tap starts the water, this hold does not win.
        Pointer held = Pointer.Press(hole);
        Thread.Sleep(2100);
        Play.Step(2);
        held.Release();
        Assert.False(Play.Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        Play.Tap(Play.Add(g.gameObject, "WaterTap", typeof(ClickItem)));
        Assert.True(g.go_Waterflow.activeSelf);
        held = Pointer.Press(hole);
        Thread.Sleep(2100);
        Play.Step(2);
        held.Release();
        Play.Won(16);
    }

    [Fact]
    public void L18TwoShakesWhileTiltedTipTheBottleTapsAreWrong()
    {
        LittleGame_18 g = Play.Level(18).GetComponent<LittleGame_18>();
        // The tap on the DragUIAndReset glass is the wrong answer; two shakes then tip the bottle.
        Play.Tap(Play.Add(g.gameObject, "glass", typeof(DragUIAndReset)));
        Assert.Equal(1, Play.Wrongs);
        Play.Shake(2);
        Assert.True(g.go_BottleDown.activeSelf);
        Play.Won(18);
    }

    [Fact]
    public void L19DraggingTheRabbitsIntoALineWins()
    {
        LittleGame_19 g = Play.Level(19).GetComponent<LittleGame_19>();
        GameObject[] rabbits = { g.go02, g.go03, g.go04, g.go05, g.go06 };
        // The rabbits start at x = 100 to 500, y = 100, with point at (600, 0). Each drag moves
        // one rabbit down to y = 0, in line with point. Four in line leave the panel closed, and
        // the fifth wins.
        g.point.transform.localPosition = new Vector3(600, 0, 0);
        for (int i = 0; i < 5; i++)
        {
            rabbits[i].transform.localPosition = new Vector3(100 * (i + 1), 100, 0);
            rabbits[i].AddComponent<DragUI>();
            rabbits[i].AddComponent<SendRabbitMove>();
        }
        for (int i = 0; i < 4; i++) Play.Drag(rabbits[i], new Vector2(0, -100));
        Assert.False(Play.Field<GameObject>(SettlementPanel.Instance, "rootPanel").activeSelf);
        Play.Drag(rabbits[4], new Vector2(0, -100));
        Play.Won(19);
    }

    [Fact]
    public void L20TheDirectionButtonsSteerTheDogIntoTheTarget()
    {
        LittleGame_20 g = Play.Level(20).GetComponent<LittleGame_20>();
        Play.Box(g.dogTran.gameObject, 20);
        GameObject target = Play.Box(Play.Add(g.gameObject, "target", typeof(SendHitItemName)), 20, true, false);
        target.transform.localPosition = new Vector3(100, 100, 0);
        GameObject[] buttons = new GameObject[4];
        // Up and then Right are each held for one second. The test expects these two holds to
        // bring the dog into the target box at (100, 100).
        foreach (ButtonOp.ButtonType t in new[] { ButtonOp.ButtonType.Up, ButtonOp.ButtonType.Right })
        {
            GameObject b = Play.Add(g.gameObject, t.ToString(), typeof(ButtonOp));
            b.GetComponent<ButtonOp>().currentType = t;
            Pointer p = Pointer.Press(b);
            Play.Run(1f);
            p.Release();
        }
        Play.Won(20);
    }

    [Fact]
    public void L21SwipeScrollsTheSceneWithinItsBoundsAndTheTargetWins()
    {
        LittleGame_21 g = Play.Level(21).GetComponent<LittleGame_21>();
        // A -2000 horizontal touch delta held for ten steps goes far beyond the asserted x of
        // -457, so the check is on where scrolling stops.
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-2000, 0) } };
        Play.Step(10);
        Input.touches = new Touch[0];
        Assert.Equal(-457, g.root.transform.localPosition.x);
        g.target.AddComponent<ClickItem>();
        Play.Tap(Play.Add(g.root, "tree", typeof(ClickItem)));
        Assert.Equal(1, Play.Wrongs);
        Play.Tap(g.target);
        Play.Won(21);
    }

    [Fact]
    public void L23DroppingTheTargetWinsOncePinchedSmallEnoughElseItGoesBack()
    {
        LittleGame_23 g = Play.Level(23).GetComponent<LittleGame_23>();
        g.target.gameObject.AddComponent<DragUI>();
        g.target.gameObject.AddComponent<OperationScale>();
        GameObject hole = Play.Add(g.gameObject, "hole", typeof(GetDropItem));
        // Dropping the target on the hole before pinching is wrong and sends it back to the
        // origin. After the pinch its scale must lie between 0.05 and 0.6, and the same drop then
        // wins.
        Play.Drag(g.target.gameObject, new Vector2(0, 200), hole);
        Assert.Equal(1, Play.Wrongs);
        Assert.Equal(Vector3.zero, g.target.localPosition);
        Play.Pinch(400, 40);
        Assert.InRange(g.target.localScale.x, 0.05f, 0.6f);
        Play.Drag(g.target.gameObject, new Vector2(0, 200), hole);
        Play.Won(23);
    }

    [Fact]
    public void L24OnlyTheRightButtonWins()
    {
        LittleGame_24 g = Play.Level(24).GetComponent<LittleGame_24>();
        Play.Click(g.btnWrong03);
        Assert.Equal(1, Play.Wrongs);
        Play.Click(g.btnCorrect);
        Play.Won(24);
    }

    [Theory]
    [InlineData(26, "target")]
    [InlineData(49, "target")]
    [InlineData(56, "target")]
    [InlineData(80, "target")]
    [InlineData(87, "Target")]
    [InlineData(35, "goTarget")]
    [InlineData(73, "")]
    public void TappingTheNamedTargetWinsOthersAreWrong(int gameID, string name)
    {
        GameObject level = Play.Level(gameID);
        // For level 73 the targetStr field is set to "shell". The assignment inside the call also
        // makes "shell" the name looked up below.
        if (gameID == 73) Play.Set(level.GetComponent<LittleGame_73>(), "targetStr", name = "shell");
        // The named child is used when the level has one; otherwise a new child with that name is
        // added.
        GameObject target = level.transform.Find(name)?.gameObject ?? Play.Add(level, name);
        target.AddComponent<ClickItem>();
        Play.Tap(Play.Add(level, "other", typeof(ClickItem)));
        Assert.Equal(1, Play.Wrongs);
        Play.Tap(target);
        Play.Won(gameID);
    }

    [Fact]
    public void L27TiltPoursTheWaterAndWinsASecondLaterTapsAreWrong()
    {
        LittleGame_27 g = Play.Level(27).GetComponent<LittleGame_27>();
        Play.Tap(Play.Add(g.gameObject, "cup", typeof(ClickItem)));
        Assert.Equal(1, Play.Wrongs);
        g.goWater.SetActive(false);
        // A gravity of 0.9 along x for one step shows the water, and the win follows without
        // further input.
        Input.gyro.gravity = new Vector3(0.9f, 0, 0);
        Play.Step();
        Assert.True(g.goWater.activeSelf);
        Play.Won(27);
    }

    [Fact]
    public void L28AMoverHittingTheHeadWinsAnotherIsWrongAndTheEraserStopsIt()
    {
        LittleGame_28 g = Play.Level(28).GetComponent<LittleGame_28>();
        // The head is a 300 box at (0, 400). goTarget gets tagetID 1, and the stone gets tagetID 2
        // and speed 5. goTarget starts at y = -1000 and the stone at (100, 0).
        Play.Box(Play.Add(g.gameObject, "head"), 300, true, false).transform.localPosition = new Vector3(0, 400, 0);
        GameObject good = Play.Field<GameObject>(g, "goTarget");
        GameObject bad = Play.Add(g.gameObject, "stone");
        foreach (GameObject mover in new[] { good, bad })
        {
            Play.Box(mover, 50);
            mover.AddComponent<CarAutoSlowMove>().tagetID = mover == bad ? 2 : 1;
        }
        Play.Set(bad.GetComponent<CarAutoSlowMove>(), "speed", 5f);
        good.transform.localPosition = new Vector3(0, -1000, 0);
        bad.transform.localPosition = new Vector3(100, 0, 0);
        // The first wait needs one wrong. goTarget must then still lie below y = -900, less than
        // 100 units from its start.
        Play.Until(() => Play.Wrongs == 1);
        Play.Until(() => bad.transform.localPosition.y < 50);
        Assert.True(good.transform.localPosition.y < -900);
        // The eraser carries targetId 2 and sits at (300, -300). A 10 unit drag on it must win and
        // raise exactly one SendErase message.
        GameObject eraser = Play.Box(Play.Add(g.gameObject, "eraser", typeof(EraseAndInActive)), 50, false, false);
        eraser.transform.localPosition = new Vector3(300, -300, 0);
        eraser.GetComponent<EraseAndInActive>().targetId = 2;
        int erased = 0;
        System.Action<int> count = id => erased++;
        MessageManager.Instance.AddListener(LittleGame.SendErase, count);
        Play.Drag(eraser, new Vector2(10, 0));
        Play.Won(28);
        // The listener is removed before the count is asserted, so a failing assertion cannot
        // leave it on the shared MessageManager for later tests.
        MessageManager.Instance.RemoveListener(LittleGame.SendErase, count);
        Assert.Equal(1, erased);
    }
}
