/*
 * Drives the timer, pause, camera and logo scripts frame by frame and checks what they do to time
 * scale, saved prefs, menus, level loading, camera position and console output. Each test builds
 * its objects with the EngineTest helpers. It then advances the clock with Run or single
 * Engine.Frame calls of Step seconds before asserting.
 */
using System;
using UnityEngine;
using Xunit;

public class ClockTests : EngineTest
{
    [Fact]
    public void LevelClockCountsDownMirrorsPrefsAndShowsGameOverBelowFullProgress()
    {
        // Starting at half speed shows that the player GUI puts the time scale back to 1 within
        // the first half second.
        Time.timeScale = 0.5f;
        PlayerPrefs.SetInt("score", 7);
        PlayerPrefs.SetInt("coins", 3);
        var gui = Player();
        gui.secondsLeft = 2;
        // 25 frames leave 1.5 of the 2 seconds, which shows as 1, so the display drops the
        // fraction rather than rounding it.
        Run(0.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, gui.secondsdisp);
        Assert.Equal((7, 3), (gui.score, gui.coins));
        // 80 more frames take the total to 2.1 seconds, past zero. With progressval still below 1,
        // the game-over menu opens and level 0 stays loaded.
        Run(1.6f);
        Assert.Equal(0, gui.secondsdisp);
        Assert.True(gui.govmenu.active);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LevelClockLoadsTheNextLevelAtFullProgress()
    {
        // Level 1 must be registered so the load has a scene to build, and the "level two" object
        // exists only if that builder ran.
        Engine.RegisterScene(1, () => Make("level two"));
        var gui = Player();
        gui.secondsLeft = 1;
        gui.progressval = 1;
        Run(1.1f);
        Assert.Equal(1, Application.loadedLevel);
        // Once the level changes, the old GUI tests false and its game-over menu never opened.
        Assert.False(gui);
        Assert.False(gui.govmenu.active);
        Assert.True(GameObject.Find("level two"));
    }

    [Fact]
    public void EndClockCountsDownAndShowsGameOverBelowFullProgress()
    {
        var end = Make("end").AddComponent<EndGui>();
        end.govmenu = Prefab("govmenu");
        end.secondsLeft = 2;
        Run(0.5f);
        Assert.Equal(1, end.secondsdisp);
        Assert.False(end.govmenu.active);
        Run(1.6f);
        Assert.Equal(0, end.secondsdisp);
        Assert.True(end.govmenu.active);
    }

    [Fact]
    public void CountdownLabelFallsThenSaysFinished()
    {
        var timer = Make("camera").AddComponent<CountdownTimer>();
        // The first frame already subtracts one Step from 60 before printing, so the label reads
        // 59.98.
        Assert.Equal("Countdown seconds remaining = " + (60 - Step) + Environment.NewLine, Screen(() => Engine.Frame(Step)));
        // 3000 frames use up all 60 seconds, and the next frame prints the finished message
        // instead.
        Run(60);
        Assert.Equal("countdown has finished" + Environment.NewLine, Screen(() => Engine.Frame(Step)));
    }

    [Fact]
    public void EscapePausesAndResumesToTheStartTimeScale()
    {
        Time.timeScale = 0.5f;
        var pause = Make("Player").AddComponent<PauseGame>();
        pause.MenuObject1 = Prefab("pause menu");
        pause.MenuObject2 = Prefab("game over menu");
        // One frame before any key press lets PauseGame record the 0.5 start scale that it
        // restores later.
        Engine.Frame(Step);
        Input.keysDown.Add("escape");
        Engine.Frame(Step);
        Assert.True(pause.MenuObject1.active);
        Assert.Equal(0, Time.timeScale);
        // The key is added again for the second press, so each press lasts one frame.
        Input.keysDown.Add("escape");
        Engine.Frame(Step);
        Assert.False(pause.MenuObject1.active);
        Assert.Equal(0.5f, Time.timeScale);
        // An active game-over menu forces the scale to 0 on the next frame without any key.
        pause.MenuObject2.SetActive(true);
        Engine.Frame(Step);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimeNormalizerUnpausesTheScene()
    {
        Time.timeScale = 0;
        Make("logo").AddComponent<TimeNormalizer>();
        Engine.Frame(Step);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SmoothFollowEasesInXAndYOnly()
    {
        var target = Make("target", position: new Vector3(10, 5, 0));
        var follow = Make("camera", position: new Vector3(0, 0, -3)).AddComponent<SmoothFollow2D>();
        follow.target = target.transform;
        Run(0.1f);
        var early = follow.transform.position;
        // After 0.1 seconds the camera is part way toward (10, 5). The y range is half the x range
        // because y has half as far to go.
        Assert.InRange(early.x, 0.5f, 5);
        Assert.InRange(early.y, 0.25f, 2.5f);
        Run(3);
        // Three more seconds settle the camera on the target in x and y, while z keeps its -3.
        Assert.Equal((10.0, 5.0, -3.0), Place(follow.gameObject));
    }

    [Fact]
    public void LogoPlaysTheMovieFullScreenOnBlack()
    {
        Make("logo").AddComponent<Logo>();
        Assert.Equal("movie: LogoTrree.mp4 on RGBA(0, 0, 0, 1), CancelOnInput" + Environment.NewLine, Screen(() => Engine.Frame(Step)));
    }
}
