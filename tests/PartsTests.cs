/*
 * Each test starts a level with Play.Level, builds any extra objects with Play.Add and Play.Box,
 * and drives the level with clicks, taps, drags, holds and timed frames. It then checks wrong
 * marks, object state and, where the part can win, Play.Won. Levels 101 to 109 each start on a
 * part that judges its own win. Level 67 hosts the other parts, added at runtime and checked
 * without a win. Drag step counts matter here, so some tests split steps across separate presses
 * to show where counts reset and where they carry over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The level parts: those that judge a win by themselves, through the rows the table gives them,
// and the others on a level that holds no logic of its own (67).
public class PartsTests
{
    [Fact]
    public void CommonCountNumWinsAtItsTarget()
    {
        CommonCountNum g = Play.Level(101).GetComponent<CommonCountNum>();
        // Confirming the starting number is wrong. After one reduce and twelve adds, the test
        // expects the shown text "21" to be accepted.
        Play.Click(g.btnConfirm);
        Assert.Equal(1, Play.Wrongs);
        Play.Click(g.btn_Reduce);
        for (int i = 0; i < 12; i++) Play.Click(g.btn_Add);
        Assert.Equal("21", g.numText.text);
        Play.Click(g.btnConfirm);
        Play.Won(101);
    }

    [Fact]
    public void CommonInputJudgeWinsOnTheExactNumberAndClearsAWrongOne()
    {
        CommonInputJudge g = Play.Level(102).GetComponent<CommonInputJudge>();
        // tagetNum is set by reflection. The test expects "07" to count as wrong and clear the
        // input, although it parses to 7, so only the exact digits "7" win.
        Play.Set(g, "tagetNum", 7);
        g.input.text = "07";
        Play.Click(g.btnConfirm);
        Assert.Equal(1, Play.Wrongs);
        Assert.Equal("", g.input.text);
        g.input.text = "7";
        Play.Click(g.btnConfirm);
        Play.Won(102);
    }

    [Fact]
    public void OpenOkWinsOnlyOnTheFiveStar()
    {
        GameObject level = Play.Level(103);
        // A tap on the level object itself is wrong. Only a new OpenOk whose starLevel is 5 shows
        // its OkGo and wins.
        Play.Tap(level);
        Assert.Equal(1, Play.Wrongs);
        OpenOk five = Play.Add(level, "five", typeof(OpenOk)).GetComponent<OpenOk>();
        five.starLevel = 5;
        five.OkGo = Play.Add(level, "ok");
        Play.Tap(five.gameObject);
        Assert.True(five.OkGo.activeSelf);
        Play.Won(103);
    }

    /// <summary>
    /// Level 104 needs 21 drag steps and level 105 needs 20. Two presses of one step fewer each
    /// must not settle, so the count does not carry over between presses. The exact count in one
    /// press wins.
    /// </summary>
    [Theory]
    [InlineData(104, 21)]
    [InlineData(105, 20)]
    public void DragAndEraseFinishWinAfterEnoughDragStepsInOnePress(int gameID, int steps)
    {
        GameObject level = Play.Level(gameID);
        Play.Drag(level, new Vector2(200, 0), null, steps - 1);
        Play.Drag(level, new Vector2(200, 0), null, steps - 1);
        Assert.False(Play.Settled);
        Play.Drag(level, new Vector2(200, 0), null, steps);
        if (gameID == 104) Assert.True(level.GetComponent<DragFinish>().goShow.activeSelf);
        Play.Won(gameID);
    }

    [Fact]
    public void TouchAndFinishWinsAfterThirtyDragStepsWhileTouching()
    {
        GameObject level = Play.Level(106);
        TouchAndFinish g = level.GetComponent<TouchAndFinish>();
        Play.Box(level, 100, true, false);
        // The level is a 100 px trigger with no body, and the target starts at y = 500, out of
        // touch.
        Play.Box(g.goTarget, 50).transform.localPosition = new Vector3(0, 500, 0);
        Play.Drag(level, new Vector2(100, 0), null, 40);
        // Forty drag steps while not touching must leave count at 0.
        Assert.Equal(0, g.count);
        g.goTarget.transform.localPosition = Vector3.zero;
        // Two frames let the moved target's contact register before the thirty-step drag that wins
        // and hides the target.
        Play.Step(2);
        Play.Drag(level, new Vector2(100, 0), null, 30);
        Play.Won(106);
        Assert.False(g.goTarget.activeSelf);
    }

    [Fact]
    public void WoodTouchWinsAfterTouchingAndRubbingLettingGoResets()
    {
        GameObject level = Play.Level(107);
        WoodTouch g = level.GetComponent<WoodTouch>();
        Play.Box(level, 100, true, false);
        // The target overlaps the level trigger at the origin. After two frames the test expects
        // goTarget02 shown.
        Play.Box(g.goTarget, 50);
        Play.Step(2);
        Assert.True(g.goTarget02.activeSelf);
        // A 50-step drag with isDragCount off leaves count at 0, hides goTarget02 and does not
        // settle.
        Play.Drag(level, new Vector2(100, 0), null, 50);
        Assert.Equal(0, g.count);
        Assert.False(g.goTarget02.activeSelf);
        Assert.False(Play.Settled);
        g.isDragCount = true;
        // With isDragCount on, 51 steps are expected to set a sprite from spsFires within 0.15 s
        // and win.
        Play.Drag(level, new Vector2(100, 0), null, 51);
        Play.Run(0.15f);
        Assert.Contains(g.fireImg.sprite, g.spsFires);
        Play.Won(107);
    }

    [Fact]
    public void CarMoveBridgedByTheTreeReachesTheEndHellResetsIt()
    {
        // Level 108 returns the car itself. hell sits at x = 200 and End at x = 400 on the car's
        // parent, and treePoint is at x = 200.
        GameObject car = Play.Level(108);
        Transform road = car.transform.parent;
        Play.Box(car, 50, false, false);
        GameObject hell = Play.Box(Play.Add(road.gameObject, "hell"), 50, false, false);
        hell.transform.localPosition = new Vector3(200, 0, 0);
        Play.Box(Play.Add(road.gameObject, "End"), 50, false, false).transform.localPosition = new Vector3(400, 0, 0);
        GameObject point = Play.Add(road.gameObject, "treePoint");
        point.transform.localPosition = new Vector3(200, 0, 0);
        TreeTouch tree = Play.Add(road.gameObject, "tree", typeof(TreeTouch)).GetComponent<TreeTouch>();
        tree.treePoint = point;
        tree.transform.localPosition = new Vector3(0, -500, 0);
        Play.Step();

        Play.Tap(tree.gameObject);
        // Tapping the tree does nothing here. After the car is tapped it is expected past x = 50
        // in one second, then back at the origin with no Rigidbody2D 1.7 s later.
        Play.Tap(car);
        Play.Run(1);
        Assert.True(car.transform.localPosition.x > 50);
        Play.Run(1.7f);
        Assert.Equal(Vector3.zero, car.transform.localPosition);
        Assert.True(car.GetComponent<Rigidbody2D>() == null);
        // A short drag returns the tree to (0, -500). A drag that ends on treePoint leaves it at
        // that point, turned to 270 degrees.
        Play.Drag(tree.gameObject, new Vector2(100, 0));
        Assert.Equal(new Vector3(0, -500, 0), tree.transform.localPosition);
        Play.Drag(tree.gameObject, new Vector2(200, 500));
        Assert.Equal(point.transform.localPosition, tree.transform.localPosition);
        Assert.Equal(270, tree.transform.localEulerAngles.z);
        // With hell hidden, tapping the car wins.
        hell.SetActive(false);
        Play.Tap(car);
        Play.Won(108);
    }

    [Fact]
    public void PointUpRestTransOverAHoleDrawsAnotherHoleToRise()
    {
        GameObject level = Play.Level(109);
        OutHole first = level.GetComponent<OutHole>();
        // The first hole gets holeID 1 and a 100 px trigger. Holes 2 and 3 share its target and
        // sit at x = 600 and 900, y = -100.
        first.holeID = 1;
        Play.Box(level, 100, true, false);
        List<OutHole> holes = new List<OutHole> { first };
        for (int i = 2; i <= 3; i++)
        {
            OutHole h = Play.Add(level.transform.parent.gameObject, "hole" + i, typeof(OutHole)).GetComponent<OutHole>();
            h.holeID = i;
            h.target = first.target;
            h.transform.localPosition = new Vector3(300 * i, -100, 0);
            holes.Add(h);
        }
        GameObject hammer = Play.Box(Play.Add(level.transform.parent.gameObject, "hammer", typeof(DragUI), typeof(PointUpRestTrans)), 50);
        hammer.transform.localPosition = new Vector3(0, -600, 0);
        // The hammer is dropped on the first hole. After 0.6 s the test expects that hole down at
        // y = -100, the hammer back at (0, -600), and exactly one hole risen above y = -1.
        Play.DragOnto(hammer, level);
        Play.Run(0.6f);
        Assert.Equal(-100, first.transform.localPosition.y, 1);
        Assert.Equal(new Vector3(0, -600, 0), hammer.transform.localPosition);
        Assert.Single(holes, h => h.transform.localPosition.y > -1);
    }

    [Fact]
    public void DragPartsSnapBackCrossJudgeHideLimitAndClamp()
    {
        GameObject level = Play.Level(67);
        GameObject item = Play.Add(level, "item", typeof(DropItem));
        GameObject judge = Play.Add(level, "judge", typeof(DropItemJudge));
        judge.GetComponent<DropItemJudge>().goTarget = item;
        // Dropping the item on a judge aimed at that item snaps it back to the origin and gives
        // one wrong.
        Play.Drag(item, new Vector2(300, 0), judge);
        Assert.Equal(Vector3.zero, item.transform.localPosition);
        Assert.Equal(1, Play.Wrongs);

        List<GameObject> dropped = new List<GameObject>();
        System.Action<GameObject> listen = dropped.Add;
        // The listener collects every object sent with DropUI.
        MessageManager.Instance.AddListener(LittleGame.DropUI, listen);
        // The bin is a trigger with no body at y = 400. The paper has a 20 px box with a body.
        Play.Box(Play.Add(level, "bin", typeof(DropItemRestDrag)), 50, true, false).transform.localPosition = new Vector3(0, 400, 0);
        GameObject paper = Play.Box(Play.Add(level, "paper", typeof(TouchLimitDrag)), 20);
        Play.Step();
        // With dragging turned off by SendCanDrag, the drag must leave the paper at the origin.
        MessageManager.Instance.Dispatch(LittleGame.SendCanDrag, false);
        Play.Drag(paper, new Vector2(0, 400));
        Assert.Equal(Vector3.zero, paper.transform.localPosition);
        MessageManager.Instance.Dispatch(LittleGame.SendCanDrag, true);
        Play.Drag(paper, new Vector2(0, 400));
        // Once allowed, a drag into the bin hides the paper and sends DropUI exactly once with it.
        Play.Step(2);
        Assert.False(paper.activeSelf);
        Assert.Equal(new[] { paper }, dropped);
        // The listener is removed because it captures this test's list and would otherwise keep
        // collecting on any later DropUI dispatch.
        MessageManager.Instance.RemoveListener(LittleGame.DropUI, listen);

        ScreenMove slider = Play.Add(level, "slider", typeof(ScreenMove)).GetComponent<ScreenMove>();
        Play.Step();
        // With targetX -2, the test expects a drag left and up to stop at x = -200 with y
        // unchanged, and a drag right to stop at x = 0.
        slider.targetX = -2;
        Play.Drag(slider.gameObject, new Vector2(-500, 300));
        Assert.Equal(new Vector3(-200, 0, 0), slider.transform.localPosition);
        Play.Drag(slider.gameObject, new Vector2(600, 0));
        Assert.Equal(Vector3.zero, slider.transform.localPosition);
    }

    [Fact]
    public void TapPartsScaleShowBreakAndFade()
    {
        GameObject level = Play.Level(67);
        GameObject button = Play.Add(level, "button", typeof(ClickButtonEffect));
        // The button is expected above scale 1.1 at 0.2 s and back to 1 at 0.6 s.
        Play.Tap(button);
        Play.Run(0.2f);
        Assert.True(button.transform.localScale.x > 1.1f);
        Play.Run(0.4f);
        Assert.Equal(1, button.transform.localScale.x, 3);

        // The tap shows the hidden go_ShowTarget.
        ClickShowItem show = Play.Add(level, "show", typeof(ClickShowItem)).GetComponent<ClickShowItem>();
        show.go_ShowTarget = Play.Add(level, "hidden");
        show.go_ShowTarget.SetActive(false);
        Play.Tap(show.gameObject);
        Assert.True(show.go_ShowTarget.activeSelf);

        ObstacleOp wall = Play.Add(level, "wall", typeof(ObstacleOp)).GetComponent<ObstacleOp>();
        wall.obstacleNormalImg = Play.Add(level, "normal").GetComponent<Image>();
        wall.obstacleBrokenImg = Play.Add(level, "broken").GetComponent<Image>();
        wall.obstacleBrokenImg.gameObject.SetActive(false);
        // A drag on the wall hides its normal image. Within 0.6 s the broken image fades to alpha
        // 0.
        Play.Drag(wall.gameObject, new Vector2(50, 0));
        Assert.False(wall.obstacleNormalImg.gameObject.activeSelf);
        Play.Run(0.6f);
        Assert.Equal(0, wall.obstacleBrokenImg.color.a, 3);

        // ControlScaleAni on its own Image is expected near alpha 0 at 2.05 s and near 1 after two
        // seconds more.
        Image glow = Play.Add(level, "glow", typeof(ControlScaleAni)).GetComponent<Image>();
        Play.Run(2.05f);
        Assert.True(glow.color.a < 0.05f);
        Play.Run(2);
        Assert.True(glow.color.a > 0.95f);
    }

    [Fact]
    public void EraseMaskRevealsTheTargetAfterThirtyDragSteps()
    {
        GameObject level = Play.Level(67);
        EraseMask mask = Play.Add(level, "mask", typeof(Mask), typeof(EraseMask)).GetComponent<EraseMask>();
        mask.currentMask = mask.GetComponent<Mask>();
        mask.targetImg = Play.Add(level, "picture").GetComponent<Image>();
        mask.targetImg.color = new Color(1, 1, 1, 0);
        // Twenty-nine steps leave the mask on, and one step in a second press turns it off, so
        // unlike levels 104 and 105 these steps carry over between presses. The picture then fades
        // in to alpha 1 within 0.6 s.
        Play.Drag(mask.gameObject, new Vector2(100, 0), null, 29);
        Assert.True(mask.currentMask.enabled);
        Play.Drag(mask.gameObject, new Vector2(100, 0), null, 1);
        Assert.False(mask.currentMask.enabled);
        Play.Run(0.6f);
        Assert.Equal(1, mask.targetImg.color.a, 3);
    }

    [Fact]
    public void RandomStoneDropsFourStonesASecondUnlessHeld()
    {
        // The design adds a RandomStone with two points and two stone prefabs. The prefabs are
        // parented two levels above the GameLoader's rootGame, read by reflection.
        GameObject level = Play.Level(67, prefab =>
        {
            RandomStone p = Play.Add(prefab, "sky", typeof(RandomStone)).GetComponent<RandomStone>();
            for (int i = 0; i < 2; i++)
            {
                p.point.Add(Play.Add(prefab, "point" + i));
                p.preStone.Add(Play.Add(Play.Field<GameObject>(Object.FindObjectOfType<GameLoader>(), "rootGame").transform.parent.parent.gameObject, "stone" + i, typeof(Rigidbody2D)));
            }
        });
        RandomStone sky = level.GetComponentInChildren<RandomStone>();
        // One frame is expected to drop four stones under the sky, each with a nonzero force.
        Play.Step();
        Assert.Equal(4, sky.transform.childCount);
        Assert.NotEqual(Vector2.zero, sky.transform.GetChild(0).GetComponent<Rigidbody2D>().Force);
        // While the umbrella is held the count stays at four for two seconds. About a second after
        // release the test expects twelve.
        Pointer held = Pointer.Press(Play.Add(level, "umbrella", typeof(ClickItemTwoSignal)));
        Play.Run(2);
        Assert.Equal(4, sky.transform.childCount);
        held.Release();
        Play.Run(1.05f);
        Assert.Equal(12, sky.transform.childCount);
    }
}
