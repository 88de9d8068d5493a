/*
 * Each test loads a scene with Play.Start, feeds it frame lines such as "10 W" or "click=Retry",
 * then reads the shared static world by object name, TextMeshPro text, Engine.Describe or static
 * engine fields. Every assertion sees the state left by the lines before it, so the order of Steps
 * calls inside a test matters. The build indices checked here are 0 for MainMenu, 1 for the
 * tutorial range and 2 for Level1.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, played through the scenes of the start.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void MainMenuFreesTheCursorAndItsButtonsLoadTheScenesOrQuit()
    {
        (Cursor.lockState, Cursor.visible) = (CursorLockMode.Locked, false);
        Start("MainMenu", "1");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Steps("click=ArcherRange");
        Assert.Equal(1, Scene);
        Start("MainMenu", "click=Level1");
        Assert.Equal(2, Scene);
        // Quit is checked through the Engine.Quit flag rather than a scene change.
        Start("MainMenu", "click=Quit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void WWalksForwardAndLeftShiftRunsFaster()
    {
        Start("Tutorial", "10 W");
        Assert.Equal(new Vector3(0, 1, 2), Find("Player").transform.position);
        // Ten walking frames cover 2 units, so reaching 5.4 means ten running frames cover 3.4,
        // which is 1.7 times the walking distance.
        Steps("10 W LeftShift");
        Assert.Equal(5.4f, Find("Player").transform.position.z, 3);
    }

    [Fact]
    public void MouseTurnsThePlayerAndTiltsTheCameraWithinSixtyDegrees()
    {
        Start("Tutorial", "1 MouseX=10 MouseY=-5");
        Assert.Equal(90f, Find("Player").transform.localEulerAngles.y, 2);
        Assert.Equal(30f, Find("Camera").transform.localEulerAngles.x, 2);
        // One frame of MouseY=-5 gave 30 degrees, so -10 would add 60 and reach 90; the tilt stops
        // at 60.
        Steps("1 MouseY=-10");
        Assert.Equal(60f, Find("Camera").transform.localEulerAngles.x, 2);
        // MouseY=30 would swing 180 degrees upward from 60, so the tilt stops at -60, which
        // localEulerAngles reports as 300.
        Steps("1 MouseY=30");
        Assert.Equal(300f, Find("Camera").transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void CursorIsLockedWithACrosshairWhilePlayingAndFreedWhileTimeIsFrozen()
    {
        Start("Tutorial", "1");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Assert.Contains("label \"+\"", Engine.Describe());
        Steps("1 Escape", "1");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Assert.DoesNotContain("label \"+\"", Engine.Describe());
    }

    [Fact]
    public void ReleasedDrawSpawnsAnArrowAndCountsDownArrowsLeft()
    {
        Start("Tutorial", "50 Mouse0");
        // Holding the draw spawns nothing; the arrow appears only on the empty release frame after
        // it.
        Assert.Null(Find("Arrow(Clone)"));
        Steps("1");
        Assert.NotNull(Find("Arrow(Clone)"));
        Assert.Equal("2", Text("ArrowsLeft"));
    }

    [Fact]
    public void DrawMeterFillsWithTheDrawFromRedThroughYellowToGreen()
    {
        Start("Tutorial", "1 Mouse0");
        var meter = Find("DrawMeter").GetComponent<Image>();
        // After one frame the fill is 0.01, so a full draw takes 100 frames. The colour lerps red
        // to yellow at twice the fill, giving 0.02 here.
        Assert.Equal((0.01f, Color.Lerp(Color.red, Color.yellow, 0.02f).ToString()), (meter.fillAmount, meter.color.ToString()));
        Steps("74 Mouse0");
        // 1 plus 74 frames gives 0.75; the yellow-to-green lerp runs over the upper half, so (0.75
        // - 0.5) × 2 = 0.5.
        Assert.Equal(0.75f, meter.fillAmount, 3);
        Assert.Equal(Color.Lerp(Color.yellow, Color.green, 0.5f).ToString(), meter.color.ToString());
        // 105 frames in all, and the fill stops at 1 with pure green.
        Steps("30 Mouse0");
        Assert.Equal((1f, Color.green), (meter.fillAmount, meter.color));
    }

    [Fact]
    public void ArrowTurnsAlongItsPathAndSticksWhereItHits()
    {
        Start("Tutorial", "100 Mouse0", "1", "5");
        var arrow = Find("Arrow(Clone)");
        var body = arrow.GetComponent<Rigidbody>();
        Assert.True(arrow.transform.up.y < 0);
        Assert.True(Vector3.Distance(body.velocity.normalized, arrow.transform.up) < 0.01f);
        // Thirty more frames let the arrow reach the target. The next ten frames check that a
        // kinematic body no longer moves.
        Steps("30");
        var stuck = arrow.transform.position;
        Steps("10");
        Assert.Equal(stuck, arrow.transform.position);
        Assert.True(body.isKinematic);
        Assert.Equal(Find("Target").transform, arrow.transform.parent);
        Assert.Null(arrow.GetComponent<Collider>());
        // The landed count is private, so it is read by reflection, and it is compared as an
        // unsigned 1u.
        var landed = typeof(GameLoopManager).GetField("_arrowsLanded", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(1u, landed.GetValue(GameLoopManager.Instance));
    }

    [Fact]
    public void TargetHitAddsTheRingsPoints()
    {
        Start("Tutorial");
        // Positive MouseY lifts the aim, about 2.4 degrees at the rate the mouse test implies.
        Shoot(100, "MouseY=0.4");
        Assert.Equal("Points\n100", Text("Points"));
    }

    [Fact]
    public void ArrowsTakeHeartsAndAHeadshotKillsForBonusAndKillPoints()
    {
        Start("Level1", "1");
        var enemy = HoldEnemy();
        var hearts = enemy.transform.GetChild(1);
        Shoot(100);
        // Five heart children and a full-draw body shot: 3 damage leaves two hearts active.
        Assert.Equal(2, Enumerable.Range(0, 5).Count(i => hearts.GetChild(i).gameObject.activeInHierarchy));
        Assert.Equal("Points\n0", Text("Points"));
        // 3 damage × 1.5 = 4.5: 45 bonus points, then 200 + 50 × 4.5 for the kill.
        Shoot(100, "MouseY=1.2");
        Assert.Equal("Points\n470", Text("Points"));
        Assert.True(enemy == null);
    }

    [Fact]
    public void HeartsShowAHalfHeartAndFaceTheCamera()
    {
        Start("Level1", "1");
        var hearts = HoldEnemy().transform.GetChild(1);
        // 5 minus 4.5 from one headshot leaves 0.5, shown as a half heart in the first slot.
        Shoot(100, "MouseY=1.2");
        Assert.Equal("heart_half", hearts.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, Enumerable.Range(0, 5).Count(i => hearts.GetChild(i).gameObject.activeInHierarchy));
        var toCamera = Find("Camera").transform.position - hearts.position;
        // The sum is near zero only when forward is a level unit vector pointing straight away
        // from the camera. The camera's height is dropped, so only the heading is checked.
        Assert.True((hearts.forward + new Vector3(toCamera.x, 0, toCamera.z).normalized).magnitude < 1e-3f);
    }

    [Fact]
    public void SpawnedEnemyWalksToThePlayerAndStrikesAfterItsWindUp()
    {
        // The console is redirected before the scene starts, so that log lines from the first
        // frame are captured too.
        var output = Output();
        Start("Level1", "100");
        var enemy = Find("Enemy(Clone)").transform;
        Assert.InRange(Vector3.Distance(enemy.position, Find("Player").transform.position), 9.5f, 10f);
        Assert.NotNull(Find("Sphere"));
        Assert.DoesNotContain("I took", output.ToString());
        // No strike lands in the first 100 frames; one lands within the next 30.
        Steps("30");
        Assert.Contains("I took 1 damage! I have 2 health.", output.ToString());
        Steps("130");
        Assert.Contains("Heart1: sprite heart_full (x2)", Engine.Describe());
    }

    [Fact]
    public void ThirdStrikeShowsGameOverWhoseButtonsRestartOrLeave()
    {
        Start("Level1", "300");
        Assert.Null(Find("GameOverPanel"));
        Steps("150");
        Assert.NotNull(Find("GameOverPanel"));
        Assert.Equal(0f, Time.timeScale);
        // Escape during game over must not open the pause panel.
        Steps("1 Escape");
        Assert.Null(Find("PausePanel"));
        Steps("click=Retry");
        Assert.Equal((2, 1f), (Scene, Time.timeScale));
        Assert.Null(Find("GameOverPanel"));
        // The same 300 plus 150 frames after the reload bring game over again, and Menu then
        // returns to scene 0.
        Steps("450", "click=Menu");
        Assert.Equal((0, 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void EscapePausesAndResumesAndThePauseButtonsRestartOrLeave()
    {
        Start("Tutorial", "5 W", "1 Escape");
        Assert.NotNull(Find("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Steps("1", "1 Escape");
        Assert.Null(Find("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Steps("1", "1 Escape", "click=Restart");
        // Restart reloads the tutorial with its start position (0, 1, 0) and normal time.
        Assert.Equal((1, 1f, Vector3.up), (Scene, Time.timeScale, Find("Player").transform.position));
        Steps("1 Escape", "click=MainMenu");
        Assert.Equal((0, 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void ArrowBoxHintsAndRefillsOnlyWhileThePlayerIsInside()
    {
        Start("Tutorial", "1");
        Assert.Null(Find("ArrowHint"));
        // E pressed outside the box leaves the count at 2 after the shot.
        Steps("25 Mouse0", "1", "1 E");
        Assert.Equal("2", Text("ArrowsLeft"));
        // Twelve frames of strafing right enter the box, and twelve to the left in the later step
        // leave it.
        Steps("12 D");
        Assert.NotNull(Find("ArrowHint"));
        Steps("1 E");
        Assert.Equal("3", Text("ArrowsLeft"));
        Steps("12 A");
        Assert.Null(Find("ArrowHint"));
    }

    [Fact]
    public void TutorialRoundGoesOnTheBoardWhichSurvivesAReload()
    {
        Start("Tutorial", "1 MouseY=0.4");
        Shoot(100);
        Shoot(100);
        Shoot(100);
        // Three shots of 100 points use all three arrows, and the finished round of 300 fills the
        // first place.
        var board = ("1. 300\n2. ----\n3. ----\n4. ----\n5. ----\n", "6. ----\n7. ----\n8. ----\n9. ----\n10. ----\n");
        Assert.Equal(board, (Text("Scores1"), Text("Scores2")));
        Steps("1 Escape", "click=Restart", "1");
        Assert.Equal(board, (Text("Scores1"), Text("Scores2")));
        Assert.Equal(("Points\n0", "3"), (Text("Points"), Text("ArrowsLeft")));
        // After backing off 30 frames, three more shots end with no points, and the board stays as
        // it was.
        Steps("30 S");
        Shoot(100);
        Shoot(100);
        Shoot(100);
        Assert.Equal("0", Text("ArrowsLeft"));
        Assert.Equal(board, (Text("Scores1"), Text("Scores2")));
    }

    [Fact]
    public void ArrowIsGoneAfterItsLifetime()
    {
        Start("Tutorial", "25 Mouse0", "1", "240");
        Assert.NotNull(Find("Arrow(Clone)"));
        // The arrow outlasts 240 frames after its release but is gone within 255.
        Steps("15");
        Assert.Null(Find("Arrow(Clone)"));
    }

    [Fact]
    public void DropdownSampleReportsBothValuesOrAsksForASelection()
    {
        Start("DropdownSample", "click=Submit");
        Assert.Equal("Error: Please make a selection", Text("Text"));
        // A pick line sets a dropdown's value directly, as a player's choice would.
        Steps("pick=Dropdown:1 pick=DropdownWithPlaceholder:2 click=Submit");
        Assert.Equal("Selected values:\n1 - 2", Text("Text"));
    }
}
