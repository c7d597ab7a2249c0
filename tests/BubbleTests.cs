using System;
using UnityEngine;
using Xunit;

public class BubbleTests : EngineTest
{
    static GameObject MainCamera()
    {
        var camera = Make("Main Camera", "MainCamera", new Vector3(0, 0, -10));
        camera.AddComponent<Camera>();
        return camera;
    }

    [Theory]
    [InlineData("blue", "score", "pop")]
    [InlineData("gold", "coins", "popgold")]
    public void HeldMousePopsTheBubbleUnderTheCursor(string tag, string key, string effect)
    {
        var gui = Player();
        MainCamera().AddComponent<BubblePopper>().layerMask = 1 << 8;
        var bubble = Bubble(tag, new Vector3(3, 0, 0), 8);
        // The ray starts at (3, 0.2, -10) and passes 0.2 from the bubble's centre at (3, 0, 0),
        // inside its radius of 0.5, so it hits.
        Input.mousePosition = new Vector3(3, 0.2f, 0);
        Input.mouseHeld = true;
        Engine.Frame(Step);
        Assert.False(bubble);
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.Equal(0.02f, gui.progressval);
        // The effect appears at the bubble's centre, not at the point the ray struck.
        Assert.Equal((3.0, 0.0, 0.0), Place(Assert.Single(Found(effect))));
        Assert.Single(Found("sparkle"));
    }

    [Fact]
    public void PopsAfterTimeOutAwardNothing()
    {
        // With no time left the bubble still pops and shows its effect, but no point is saved.
        Player().secondsLeft = 0;
        MainCamera().AddComponent<BubblePopper>().layerMask = ~0;
        var bubble = Bubble("blue", default);
        Input.mouseHeld = true;
        Engine.Frame(Step);
        Assert.False(bubble);
        Assert.Single(Found("pop"));
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void BubbleStaysOutsideTheMaskAwayFromTheCursorOrWithTheButtonUp()
    {
        Player();
        MainCamera().AddComponent<BubblePopper>().layerMask = 1 << 8;
        var outside = Bubble("blue", default);
        var away = Bubble("blue", new Vector3(5, 0, 0), 8);
        var up = Bubble("gold", new Vector3(0, 5, 0), 8);
        Input.mouseHeld = true;
        Engine.Frame(Step);
        // The second frame puts the cursor over the gold bubble at (0, 5) with the button up, so
        // nothing is pressed there.
        Input.mouseHeld = false;
        Input.mousePosition = new Vector3(0, 5, 0);
        Engine.Frame(Step);
        Assert.True(outside && away && up);
        Assert.Equal(0, PlayerPrefs.GetInt("score") + PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void BubblesDriftUnderANewRandomForceEachFrame()
    {
        Player();
        var bubble = Bubble("blue", default);
        bubble.AddComponent<Rigidbody>();
        var floating = Make("floating").AddComponent<FloatingBubble>();
        floating.gameObject.AddComponent<ConstantForce>();
        Engine.Frame(Step);
        // The forces are read after one frame and again after a further second of frames, and they
        // must differ.
        var forces = new[] { bubble.GetComponent<ConstantForce>().force, floating.constantForce.force };
        Run(1);
        Assert.NotEqual(Round(forces[0]), Round(bubble.GetComponent<ConstantForce>().force));
        Assert.NotEqual(Round(forces[1]), Round(floating.constantForce.force));
        foreach (var force in forces)
            foreach (var axis in new[] { force.x, force.y, force.z })
                Assert.InRange(axis, -1, 1);
        Assert.NotEqual((0.0, 0.0, 0.0), Round(bubble.transform.position * 1000));
    }

    [Fact]
    public void BubbleFarFromPlayerIsRemovedWithoutAwardOrEffects()
    {
        Player();
        // The bubbles differ only by lying 29 and 31 away along z, so the removal distance falls
        // between those two.
        var near = Bubble("blue", new Vector3(0, 0, 29));
        var far = Bubble("blue", new Vector3(0, 0, 31));
        Engine.Frame(Step);
        Assert.True(near);
        Assert.False(far);
        Assert.Empty(Found("pop"));
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }

    [Theory]
    [InlineData("blue", 1)]
    [InlineData("gold", 2)]
    public void HelperScoresTouchedBubblesWithEffectsAtTheContact(string tag, int score)
    {
        var gui = Player();
        var helper = Make("fish").AddComponent<Helper>();
        helper.gameObject.AddComponent<Collider>();
        helper.pop = Prefab("pop", "pop");
        helper.sparkle = Prefab("sparkle", "sparkle");
        // The centres are 0.8 apart, under 1, so the first frame makes contact. The midpoint is
        // (0.4, 0, 0), and the fish, made first, gets the normal from bubble to fish, (-1, 0, 0),
        // onto which the pop's up axis turns.
        var bubble = Make("bubble", tag, new Vector3(0.8f, 0, 0));
        bubble.AddComponent<Collider>();
        Engine.Frame(Step);
        Assert.False(bubble);
        Assert.Equal(score, PlayerPrefs.GetInt("score"));
        Assert.Equal(0.02f, gui.progressval);
        var pop = Assert.Single(Found("pop"));
        Assert.Equal((0.4, 0.0, 0.0), Place(pop));
        Assert.Equal((-1.0, 0.0, 0.0), Round(pop.transform.rotation * Vector3.up));
        Assert.Single(Found("sparkle"));
    }

    [Fact]
    public void HelperIgnoresOtherTags()
    {
        Player();
        var helper = Make("fish").AddComponent<Helper>();
        helper.gameObject.AddComponent<Collider>();
        Make("rock", "terrain", new Vector3(0.8f, 0, 0)).AddComponent<Collider>();
        Engine.Frame(Step);
        Assert.True(GameObject.Find("rock"));
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void DestroyerCostsAPointAndDestroysWhatTouchesIt()
    {
        // The score starts at 5 and progress at 0.5, so the one touch must take them down to 4 and
        // 0.48.
        PlayerPrefs.SetInt("score", 5);
        var gui = Player();
        gui.progressval = 0.5f;
        var destroyer = Make("mine").AddComponent<Destroyer>();
        destroyer.gameObject.AddComponent<Collider>();
        destroyer.pop = Prefab("pop", "pop");
        destroyer.sparkle = Prefab("sparkle", "sparkle");
        var fish = Make("fish", position: new Vector3(0, 0.9f, 0));
        fish.AddComponent<Collider>();
        Engine.Frame(Step);
        Assert.False(fish);
        Assert.True(destroyer);
        Assert.Equal(4, PlayerPrefs.GetInt("score"));
        Assert.Equal(0.48f, gui.progressval, 4);
        Assert.Equal((0.0, 0.45, 0.0), Place(Assert.Single(Found("pop"))));
        Assert.Single(Found("sparkle"));
    }

    [Fact]
    public void FishSwimsToBlueFirstTurningTowardItAndKeepsItsTarget()
    {
        var fish = Make("fish").AddComponent<Fish>();
        fish.gameObject.AddComponent<Animator>();
        fish.speed = 2;
        var gold = Make("gold", "gold", new Vector3(0, 0, -20));
        var blue = Make("blue", "blue", new Vector3(10, 0, 0));
        // A speed of 2 for one second gives the 2 units toward the blue bubble at (10, 0, 0) that
        // the test expects.
        Run(1);
        Assert.Same(blue, fish.bubble);
        Assert.Equal((2.0, 0.0, 0.0), Place(fish.gameObject));
        Assert.Equal((1.0, 0.0, 0.0), Round(fish.transform.forward));
        UnityEngine.Object.Destroy(blue);
        Run(0.1f);
        Assert.Same(gold, fish.bubble);
        // The new blue bubble does not take the fish's target back from gold.
        Make("blue", "blue", new Vector3(10, 0, 0));
        Run(0.1f);
        Assert.Same(gold, fish.bubble);
    }

    [Fact]
    public void FishGulpsOnTouchingABubbleAndStopsOnAnythingElse()
    {
        var fish = Make("fish").AddComponent<Fish>();
        var animator = fish.gameObject.AddComponent<Animator>();
        fish.gameObject.AddComponent<Collider>();
        fish.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        Make("bubble", "gold", new Vector3(0, 0.9f, 0)).AddComponent<Collider>();
        Engine.Frame(Step);
        Assert.True(animator.GetBool("gulp"));
        // The bubble pair already touches, so only the new rock contact reaches the fish in the
        // second frame, and it clears the gulp.
        Make("rock", position: new Vector3(0, -0.9f, 0)).AddComponent<Collider>();
        Engine.Frame(Step);
        Assert.False(animator.GetBool("gulp"));
    }

    [Fact]
    public void ClickingABlueSphereScoresFiftyAndLoadsTheNextLevel()
    {
        Engine.RegisterScene(1, () => Make("level two"));
        MainCamera();
        var sphere = Make("sphere", "blue");
        sphere.AddComponent<Collider>();
        sphere.AddComponent<SphereClick>();
        // Before any click, one frame prints only the zero score.
        Assert.Equal("Score: 0" + Environment.NewLine, Screen(() => Engine.Frame(Step)));
        Input.mouseHeld = true;
        Engine.Frame(Step);
        Assert.False(sphere);
        Assert.Equal(50, PlayerPrefs.GetInt("score"));
        // Scene 1 was registered here, so its object appearing proves the click loaded it.
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(GameObject.Find("level two"));
    }
}
