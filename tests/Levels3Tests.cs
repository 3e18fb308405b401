/*
 * Each test starts one level with Play.Level, which boots a new device saved one level short and
 * presses start. It then adds the objects the level's parts need with Play.Add, which makes an
 * Image plus the given parts, and Play.Box, which adds a 2D box collider, a trigger on request and
 * a body unless told not to. The level is driven by taps, drags, held pointers, shakes, gyro tilts
 * or pinches, and Play.Wrongs counts clip_Wrong plays. Play.Won waits for the settlement panel,
 * then checks one correct mark, the end words, the server's progress and an empty engine error
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Levels 60 to 90.
public class Levels3Tests
{
    /// <summary>
    /// The test expects a lone tap to be marked wrong by 0.2 s of game time, and two taps with no
    /// frame stepped between them to win.
    /// </summary>
    [Fact]
    public void L60TwoTapsWithinATenthOfASecondWinOneIsWrong()
    {
        GameObject level = Play.Level(60);
        GameObject bell = Play.Add(level, "bell", typeof(SendClickTime));
        Play.Tap(bell);
        Play.Run(0.2f);
        Assert.Equal(1, Play.Wrongs);
        // Pointer.Tap is used rather than Play.Tap, which steps a frame before and after each tap
        // and settles web requests, so those frames do not separate the two taps.
        Pointer.Tap(bell);
        Pointer.Tap(bell);
        Play.Won(60);
    }

    [Fact]
    public void L62DraggingTheTargetOffScreenWins()
    {
        LittleGame_62 g = Play.Level(62).GetComponent<LittleGame_62>();
        // Tapping an unrelated ClickItem is the wrong answer that gives the single wrong mark.
        Play.Tap(Play.Add(g.gameObject, "sun", typeof(ClickItem)));
        Assert.Equal(1, Play.Wrongs);
        // The target is given DragUI and ClickItemTwoSignal here, so the drags below have parts to
        // act on.
        g.target.AddComponent<DragUI>();
        g.target.AddComponent<ClickItemTwoSignal>();
        Play.Drag(g.target, new Vector2(300, 0));
        Assert.False(Play.Settled);
        // Play.Drag measures its offset from the object's current screen point, so this push
        // starts where the 300 px drag left the target; only after it does the test expect the
        // win.
        Play.Drag(g.target, new Vector2(900, 0));
        Play.Won(62);
    }

    [Fact]
    public void L63ThreeShakesPutHimToSleepThenTheToolWinsADragWhileAwakeIsWrong()
    {
        LittleGame_63 g = Play.Level(63).GetComponent<LittleGame_63>();
        // goSleep is hidden first, so its activeSelf after the shakes shows that the shakes turned
        // it on.
        g.goSleep.SetActive(false);
        g.targetTool.AddComponent<DragAndSelect>();
        // A drag while he is awake should give one wrong and show goCry.
        Play.Drag(g.targetTool, new Vector2(100, 0));
        Assert.Equal(1, Play.Wrongs);
        Assert.True(g.goCry.activeSelf);
        // Each Play.Shake cycle is one rest frame and one upward-jolt frame, with gravity tilted
        // sideways.
        Play.Shake(3);
        Assert.True(g.goSleep.activeSelf);
        Play.Drag(g.targetTool, new Vector2(100, 0));
        Play.Won(63);
    }

    /// <summary>
    /// Level 64 needs three tilted shakes and level 66 needs one. Shaking one fewer time must leave
    /// the level unsettled, and the final Play.Shake(1) must win.
    /// </summary>
    [Theory]
    [InlineData(64, 3)]
    [InlineData(66, 1)]
    public void TiltedShakesWin(int gameID, int shakes)
    {
        Play.Level(gameID);
        Play.Shake(shakes - 1);
        Assert.False(Play.Settled);
        Input.gyro.gravity = Vector3.zero;
        Play.Shake(0);
        Input.acceleration = new Vector3(0, 0.4f, 0);
        Play.Step();
        Assert.False(Play.Settled);
        Play.Shake(1);
        Play.Won(gameID);
    }

    [Fact]
    public void L65MemoryCardsEightPairsWinAMismatchTurnsThemBack()
    {
        LittleGame_65 g = Play.Level(65).GetComponent<LittleGame_65>();
        List<SwitchImg> cards = new List<SwitchImg>();
        // Card i gets imgID i / 2, so cards 0 and 1 share image 0, cards 2 and 3 share image 1,
        // and so on: eight pairs, with cards 0 and 2 a mismatch. Play.Set writes the fields by
        // reflection, whether public or not.
        for (int i = 0; i < 16; i++)
        {
            SwitchImg card = Play.Add(g.gameObject, "card" + i).AddComponent<SwitchImg>();
            Play.Set(card, "imgID", i / 2);
            Play.Set(card, "sp_Back", new Sprite { name = "back" });
            cards.Add(card);
        }
        // The test expects the cards to be face down after 3.7 s.
        Play.Run(3.7f);
        Assert.False(cards[0].IsOpen);
        Play.Tap(cards[0].gameObject);
        Play.Run(0.7f);
        // Cards 0 (image 0) and 2 (image 1) differ. A wrong mark is expected within 1.1 s, and
        // card 0 is expected face down again, showing the "back" sprite, 1.6 s later.
        Play.Tap(cards[2].gameObject);
        Play.Run(1.1f);
        Assert.Equal(1, Play.Wrongs);
        Play.Run(1.6f);
        Assert.False(cards[0].IsOpen);
        Assert.Equal("back", cards[0].GetComponent<Image>().sprite.name);
        // Tapping in index order opens each pair's two cards one after the other, 0.7 s apart, so
        // every pair matches.
        foreach (SwitchImg card in cards)
        {
            Play.Tap(card.gameObject);
            Play.Run(0.7f);
        }
        Play.Won(65);
    }

    [Fact]
    public void L68MergingFlamesToEightAndTappingWins()
    {
        GameObject level = Play.Level(68);
        List<GameObject> flames = new List<GameObject>();
        // Eight flames, each with count 1, are placed 110 px apart from x = -400 to 370, so their
        // 50 px trigger boxes do not overlap.
        for (int i = 0; i < 8; i++)
        {
            GameObject f = Play.Box(Play.Add(level, "flame" + i, typeof(DragUI), typeof(FireAddScale)), 50, true);
            f.GetComponent<FireAddScale>().count = 1;
            f.transform.localPosition = new Vector3(-400 + 110 * i, 0, 0);
            flames.Add(f);
        }
        // One frame is stepped so the new colliders are in place before tapping and dragging.
        Play.Step();
        // Tapping a single unmerged flame should be wrong.
        Play.Tap(flames[7]);
        Assert.Equal(1, Play.Wrongs);
        GameObject survivor = flames[0];
        // Each drag merges flame i with the survivor. The truth test on flames[i] uses Unity's
        // overloaded bool, which is false for a destroyed object, so survivor follows whichever of
        // the two flames still exists.
        for (int i = 1; i < 8; i++)
        {
            Play.DragOnto(flames[i], survivor);
            survivor = flames[i] ? flames[i] : survivor;
        }
        // Seven merges of count-1 flames into the first give 8, and after 0.4 s the merged flame's
        // scale x is expected to be 1 to three decimals.
        Assert.Equal(8, survivor.GetComponent<FireAddScale>().count);
        Play.Run(0.4f);
        Assert.Equal(1, survivor.transform.localScale.x, 3);
        Play.Tap(survivor);
        Play.Won(68);
    }

    [Fact]
    public void L70DraggingTheTargetShowsItAndTheWheelTurnsToAWin()
    {
        LittleGame_70 g = Play.Level(70).GetComponent<LittleGame_70>();
        // target_Show is hidden so the drag's showing it can be seen. Turning the wheel before
        // that drag must not settle even after 5.2 s.
        g.target_Show.SetActive(false);
        g.go_RotateItem.AddComponent<ClickItem>();
        Play.Tap(g.go_RotateItem);
        Play.Run(5.2f);
        Assert.False(Play.Settled);
        g.target.AddComponent<DragAndSelect>();
        Play.Drag(g.target, new Vector2(0, 100));
        Assert.True(g.target_Show.activeSelf);
        // After the drag the wheel is still turning at 4 s, and Play.Won waits up to 30 s of game
        // time for the settlement.
        Play.Tap(g.go_RotateItem);
        Play.Run(4);
        Assert.False(Play.Settled);
        Play.Won(70);
    }

    [Fact]
    public void L72HoldingTwoSecondsFillsTheGaugeThenThirtySixWins()
    {
        LittleGame_72 g = Play.Level(72).GetComponent<LittleGame_72>();
        // tipsRoot is hidden and the gauge emptied, so both reflect only the hold below. Answering
        // "36" before the hold is wrong.
        g.tipsRoot.SetActive(false);
        GameObject answer = Play.Add(g.gameObject, "36", typeof(ClickItem));
        Play.Tap(answer);
        Assert.Equal(1, Play.Wrongs);
        g.imgTemp.fillAmount = 0;
        // Pointer.Press keeps the button held across the 2.1 s of frames until Release.
        Pointer held = Pointer.Press(Play.Add(g.gameObject, "button", typeof(ClickItemTwoSignal)));
        Play.Run(2.1f);
        held.Release();
        // After the tips appear, the test expects the gauge at 0.836 to three decimals, and only
        // then does the answer win.
        Play.Until(() => g.tipsRoot.activeSelf);
        Assert.Equal(0.836f, g.imgTemp.fillAmount, 3);
        Play.Tap(answer);
        Play.Won(72);
    }

    [Fact]
    public void L74EveryDragIsWrong()
    {
        // Any drag on level 74 is expected to be wrong.
        GameObject level = Play.Level(74);
        Play.Drag(Play.Add(level, "box", typeof(DragAndSelect)), new Vector2(50, 0));
        Assert.Equal(1, Play.Wrongs);
    }

    [Fact]
    public void L76HoldingStopsTheRabbitTheTurtleWinsTheRabbitResets()
    {
        LittleGame_76 g = Play.Level(76).GetComponent<LittleGame_76>();
        // The finish line is a trigger with no body at x = 100, carrying SendHitItemName.
        Play.Box(Play.Add(g.gameObject, "line", typeof(SendHitItemName)), 20, true, false).transform.localPosition = new Vector3(100, 0, 0);
        g.go_Turtle.transform.localPosition = new Vector3(0, 0, 0);
        Play.Box(g.go_Rabbit, 20);
        Play.Box(g.go_Turtle, 20);
        // Lifting the turtle to y = 300 takes it out of the line's row, so the rabbit gets there
        // first. The test expects one wrong and the rabbit back at x = 0.
        g.go_Turtle.transform.localPosition = new Vector3(0, 300, 0);
        Play.Until(() => Play.Wrongs == 1);
        Assert.Equal(0, g.go_Rabbit.transform.localPosition.x, 0);
        g.go_Turtle.transform.localPosition = Vector3.zero;
        // With the turtle back in the row and the brake held, the test waits for the correct mark.
        // Putting the rabbit on the line afterwards must add no wrong.
        Pointer held = Pointer.Press(Play.Add(g.gameObject, "brake", typeof(ClickItemTwoSignal)));
        Play.Until(() => Play.Sounds("clip_Correct") == 1);
        g.go_Rabbit.transform.localPosition = new Vector3(100, 0, 0);
        Play.Step(2);
        Assert.Equal(1, Play.Wrongs);
        Play.Won(76);
        // The brake is released only after Play.Won, so it stays held through the settlement.
        held.Release();
    }

    [Fact]
    public void L77AHitSwapsTheElephantTapsAreWrongButTheHiddenElephant()
    {
        LittleGame_77 g = Play.Level(77).GetComponent<LittleGame_77>();
        // The hidden elephant gets DragUIAndReset so it can be tapped. The test expects that tap
        // not to count as wrong, and a tap on a leaf with the same part to give the single wrong.
        g.goHideElephent.AddComponent<DragUIAndReset>();
        Play.Tap(g.goHideElephent);
        Play.Tap(Play.Add(g.gameObject, "leaf", typeof(DragUIAndReset)));
        Assert.Equal(1, Play.Wrongs);
        // targetTouch gets a solid collider with no body at x = 300. The mouse's
        // PointUpTouchSendHit aims at it, and dropping the mouse there should show goShowElephent.
        Play.Box(g.targetTouch, 50, false, false).transform.localPosition = new Vector3(300, 0, 0);
        GameObject mouse = Play.Box(Play.Add(g.gameObject, "mouse", typeof(DragUI), typeof(PointUpTouchSendHit)), 50);
        mouse.GetComponent<PointUpTouchSendHit>().goTouch = g.targetTouch;
        Play.DragOnto(mouse, g.targetTouch);
        Assert.True(g.goShowElephent.activeSelf);
        Play.Won(77);
    }

    [Fact]
    public void L78TiltMovesTheDogNeverBehindItsStartToTheTarget()
    {
        LittleGame_78 g = Play.Level(78).GetComponent<LittleGame_78>();
        Play.Box(g.goDog, 20);
        // The bone is a trigger with no body at x = 200. Half a second tilted left must leave the
        // dog at exactly x = 0, and after tilting right Play.Won waits for the win.
        Play.Box(Play.Add(g.gameObject, "bone", typeof(SendHitItemName)), 20, true, false).transform.localPosition = new Vector3(200, 0, 0);
        Input.gyro.gravity = new Vector3(-0.8f, 0, 0);
        Play.Run(0.5f);
        Assert.Equal(0, g.goDog.transform.localPosition.x);
        Input.gyro.gravity = new Vector3(0.8f, 0, 0);
        Play.Won(78);
    }

    [Fact]
    public void L79TappingTheTargetWhileThePlaneIsInsideWins()
    {
        // The design runs on the level's prefab before start is pressed. End at x = 600 and the
        // 100 px target at x = 300 put the target on the plane's way.
        LittleGame_79 g = Play.Level(79, prefab =>
        {
            LittleGame_79 p = prefab.GetComponent<LittleGame_79>();
            p.endPoint.transform.localPosition = new Vector3(600, 0, 0);
            Play.Box(p.goPlane, 20);
            GameObject target = Play.Box(Play.Add(prefab, "target", typeof(ClickItem), typeof(SendHitEnterAndExit)), 100, false, false);
            target.transform.localPosition = new Vector3(300, 0, 0);
        }).GetComponent<LittleGame_79>();
        // The target is looked up by name under the started level, not taken from the prefab.
        GameObject target = g.transform.Find("target").gameObject;
        Play.Tap(target);
        Assert.Equal(1, Play.Wrongs);
        // Tapping before the plane is inside is wrong; once isEnter is set, the same tap wins.
        Play.Until(() => g.isEnter);
        Play.Tap(target);
        Play.Won(79);
    }

    [Fact]
    public void L81HittingTheHiddenObjectWins()
    {
        LittleGame_81 g = Play.Level(81).GetComponent<LittleGame_81>();
        // The spot is a collider with no body at x = 300. goHide gets a body, DragUI and a
        // PointUpTouchSendHit aimed at the spot.
        GameObject spot = Play.Box(Play.Add(g.gameObject, "spot"), 50, false, false);
        spot.transform.localPosition = new Vector3(300, 0, 0);
        Play.Box(g.goHide, 50).AddComponent<DragUI>();
        g.goHide.AddComponent<PointUpTouchSendHit>().goTouch = spot;
        // A drag straight up, away from the spot, must not settle, while dropping on the spot
        // shows goShow and wins.
        Play.Drag(g.goHide, new Vector2(0, 100));
        Assert.False(Play.Settled);
        Play.DragOnto(g.goHide, spot);
        Assert.True(g.goShow.activeSelf);
        Play.Won(81);
    }

    [Fact]
    public void L82FiveHitsWinEachHitObjectHidden()
    {
        GameObject level = Play.Level(82);
        GameObject spot = Play.Box(Play.Add(level, "spot"), 50, false, false);
        spot.transform.localPosition = new Vector3(0, 500, 0);
        // The five moles start 200 px apart from x = -400 to 400 and are dropped one at a time on
        // the spot at y = 500. Each is expected hidden after its drop, and the fifth wins.
        for (int i = 0; i < 5; i++)
        {
            GameObject mole = Play.Box(Play.Add(level, "mole" + i, typeof(DragUI), typeof(PointUpTouchSendHit)), 50);
            mole.transform.localPosition = new Vector3(-400 + 200 * i, 0, 0);
            mole.GetComponent<PointUpTouchSendHit>().goTouch = spot;
            Play.DragOnto(mole, spot);
            Assert.False(mole.activeSelf);
        }
        Play.Won(82);
    }

    [Fact]
    public void L84FaceUpThreeSecondsWinsTapsAreWrong()
    {
        GameObject level = Play.Level(84);
        // Tapping is wrong on this level.
        Play.Tap(Play.Add(level, "bed", typeof(ClickItem)));
        Assert.Equal(1, Play.Wrongs);
        // Gravity z at 0.95 is held for 2 s, broken for one frame, then held for 2 s more. The
        // test expects no win yet, so the break restarts the count, and Play.Won waits out the
        // rest.
        Input.gyro.gravity = new Vector3(0, 0, 0.95f);
        Play.Run(2);
        Input.gyro.gravity = Vector3.zero;
        Play.Step();
        Input.gyro.gravity = new Vector3(0, 0, 0.95f);
        Play.Run(2);
        Assert.False(Play.Settled);
        Play.Won(84);
    }

    [Fact]
    public void L90BothTargetsEnteredWithTheMiddleItemWiderWins()
    {
        LittleGame_90 g = Play.Level(90).GetComponent<LittleGame_90>();
        // goThree gets OperationScale. The targets sit at (-300, 300) and (300, 300), each piece
        // starts below its target, and its SendNumHit is aimed at that target.
        g.goThree.AddComponent<OperationScale>();
        GameObject[] targets = { g.goTarget01, g.goTarget02 };
        GameObject[] pieces = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            Play.Box(targets[i], 50, false, false).transform.localPosition = new Vector3(-300 + 600 * i, 300, 0);
            pieces[i] = Play.Box(Play.Add(g.gameObject, "piece" + i, typeof(DragUI), typeof(SendNumHit)), 50);
            pieces[i].transform.localPosition = new Vector3(-300 + 600 * i, -300, 0);
            pieces[i].GetComponent<SendNumHit>().goNum = targets[i];
            Play.DragOnto(pieces[i], targets[i]);
        }
        // Both targets entered is not yet a win while goThree is unwidened.
        Assert.True(g.isEnter01 && g.isEnter02);
        Assert.False(Play.Settled);

        // Play.Pinch moves two touches on row 960, either side of x = 540, from 200 to 900 px
        // apart over six frames. The test expects scale x 2, after which dropping piece 0 again
        // wins.
        Play.Pinch(200, 900);
        Assert.Equal(2, g.goThree.transform.localScale.x);
        Play.DragOnto(pieces[0], targets[0]);
        Play.Won(90);
    }
}
