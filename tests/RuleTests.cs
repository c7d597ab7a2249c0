/*
 * Covers the behaviour the scripts depend on: instantiated copies referencing their own
 * components, deferred destruction, and a zero time scale halting spawners and clocks.
 */
using System;
using UnityEngine;
using Xunit;

// The engine rules that the jobs rest on, seen through the scripts.
public class RuleTests : EngineTest
{
    [Fact]
    public void CopiesPointAtTheirOwnParts()
    {
        Player();
        var popped = Bubble("blue", default);
        var other = UnityEngine.Object.Instantiate(popped, new Vector3(5, 0, 0), Quaternion.identity);
        // Disabling the first copy's collider pops it and scores 1 for a blue. The second copy's
        // OnPop still points at its own collider, which stays enabled.
        popped.GetComponent<Collider>().enabled = false;
        Engine.Frame(Step);
        Assert.False(popped);
        Assert.True(other);
        Assert.Same(other.GetComponent<Collider>(), other.GetComponent<OnPop>().thiscollider);
        Assert.True(other.GetComponent<Collider>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void DestroyedObjectTestsFalseIsNotFoundAndGetsNoCalls()
    {
        var timer = Make("clock").AddComponent<CountdownTimer>();
        Engine.Frame(Step);
        UnityEngine.Object.Destroy(timer.gameObject);
        // Destroy is deferred, so the object still tests true right after the call.
        Assert.True(timer);
        Engine.Frame(Step);
        Run(1);
        Assert.False(timer);
        Assert.Null(GameObject.Find("clock"));
        // Only two ticks count: the first frame and the frame after Destroy, giving 60 - 2 × 0.02
        // = 59.96. The second of later frames adds nothing.
        Assert.Equal(60 - 2 * Step, timer.secondsLeft, 4);
    }

    [Fact]
    public void TimeScaleZeroStopsSpawnersAndClocks()
    {
        var gui = Player();
        var pause = gui.gameObject.AddComponent<PauseGame>();
        pause.MenuObject1 = Prefab("pause menu");
        pause.MenuObject2 = gui.govmenu;
        // The active game-over menu makes PauseGame set the scale to 0 during the first frame.
        gui.govmenu.SetActive(true);
        var cloner = Make("cloner").AddComponent<BubbleCloner>();
        cloner.blue = Prefab("blue", "blue");
        cloner.bluebub = true;
        Make("spawner").AddComponent<RandomCloner>().blue = cloner.blue;
        var timer = Make("camera").AddComponent<CountdownTimer>();
        Engine.Frame(Step);
        Assert.Equal(0, Time.timeScale);
        Run(3);
        // Each spawner's first blue appeared in the first frame, and three paused seconds add no
        // more. Each clock lost just that frame's one Step.
        Assert.Equal(2, Found("blue").Length);
        Assert.Equal(60 - Step, gui.secondsLeft);
        Assert.Equal(60 - Step, timer.secondsLeft);
    }
}
