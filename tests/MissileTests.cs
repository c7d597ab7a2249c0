/*
 * Checks the launcher and the homing missile: firing while Fire1 is held, steering toward the
 * nearest bubble, exploding when time runs out, when no bubble remains or on hitting terrain or
 * another missile, and scoring bubble hits. Missile wires up a prefab like the fired one, parents
 * it to the launcher and instantiates it facing +x. AssertExploded then reads the explosion's side
 * effects from that copy.
 */
using System;
using UnityEngine;
using Xunit;

public class MissileTests : EngineTest
{
    /// <summary>
    /// Each missile prefab is parented here, and it is new for every test because xUnit constructs
    /// the class per test.
    /// </summary>
    readonly Transform launcher;

    public MissileTests() => launcher = Make("launcher").transform;

    // A copy of the missile prefab as the launcher fires it, facing +x, its smoke under the launcher.
    homing Missile(Vector3 position, float fuseDelay = 0.1f, float explodetime = 3)
    {
        var prefab = Prefab("missile", "torpedo");
        prefab.AddComponent<Rigidbody>();
        var missile = prefab.AddComponent<homing>();
        missile.smokePrefab = prefab.AddComponent<ParticleSystem>();
        missile.smokePrefab.emissionRate = 20;
        // The missile's own transform serves as both its model and its smoke, which is how
        // AssertExploded can see the smoke detached.
        missile.missileMod = missile.smoke = prefab.transform;
        prefab.transform.parent = launcher;
        missile.explosion = Prefab("explosion", "explosion");
        missile.pop = Prefab("pop", "pop");
        missile.sparkle = Prefab("sparkle", "sparkle");
        (missile.fuseDelay, missile.explodetime, missile.missileForce, missile.turn) = (fuseDelay, explodetime, 5, 10);
        return UnityEngine.Object.Instantiate(missile, position, Quaternion.LookRotation(Vector3.right));
    }

    static void AssertExploded(homing missile)
    {
        Assert.False(missile);
        Assert.Single(Found("explosion"));
        Assert.Equal(0, missile.smokePrefab.emissionRate);
        Assert.Null(missile.smoke.parent);
    }

    [Fact]
    public void LauncherFiresWhileFire1IsHeldAtMostOncePerFireRate()
    {
        var fire = launcher.gameObject.AddComponent<misslelauncher>();
        launcher.position = new Vector3(1, 2, 3);
        launcher.rotation = Quaternion.LookRotation(Vector3.right);
        var prefab = Prefab("missile", "torpedo");
        fire.missile = prefab.AddComponent<Rigidbody>();
        // Half a second without the button fires nothing.
        Run(0.5f);
        Assert.Empty(Found("torpedo"));
        Input.buttonsHeld.Add("Fire1");
        // Holding Fire1 for 2.5 seconds fires three missiles, each at the launcher's position and
        // facing +x.
        Run(2.5f);
        var missiles = Found("torpedo");
        Assert.Equal(3, missiles.Length);
        Assert.All(missiles, m => Assert.Equal(((1.0, 2.0, 3.0), (1.0, 0.0, 0.0)), (Place(m), Round(m.transform.forward))));
    }

    [Fact]
    public void MissileHomesOnTheNearestBubbleThenExplodesAfterExplodetime()
    {
        Player();
        // The gold is about 14.1 units away and the blue 10, so the missile should turn toward the
        // blue at +z.
        Make("gold", "gold", new Vector3(-10, 0, -10));
        Make("blue", "blue", new Vector3(0, 0, 10));
        var missile = Missile(default);
        Run(1);
        // By one second the 0.1 fuse has passed and the body is kinematic, facing and moving
        // mostly along +z.
        Assert.True(missile.rigidbody.isKinematic);
        Assert.InRange(missile.transform.forward.z, 0.9f, 1);
        Assert.InRange(missile.transform.position.z, 1, 5);
        // At 2.9 seconds the missile is still alive, and 0.2 more seconds carry it past
        // explodetime 3.
        Run(1.9f);
        Assert.True(missile);
        Run(0.2f);
        AssertExploded(missile);
    }

    [Fact]
    public void MissileExplodesOnceNoBubbleIsLeft()
    {
        Player();
        var blue = Make("blue", "blue", new Vector3(0, 0, 10));
        // The blue is destroyed at 0.1 seconds, before the 0.5 fuse runs out. With no bubble left,
        // the missile explodes long before explodetime.
        var missile = Missile(default, fuseDelay: 0.5f);
        Run(0.1f);
        UnityEngine.Object.Destroy(blue);
        Run(0.6f);
        AssertExploded(missile);
    }

    [Fact]
    public void MissileHitsScoreBlueOneAndGoldTwo()
    {
        var gui = Player();
        var missile = Missile(default);
        missile.gameObject.AddComponent<Collider>();
        // Both bubbles overlap the missile at the origin, so a single frame hits each one.
        Make("blue", "blue", new Vector3(0, 0.8f, 0)).AddComponent<Collider>();
        Make("gold", "gold", new Vector3(0, -0.8f, 0)).AddComponent<Collider>();
        Engine.Frame(Step);
        Assert.Empty(Found("blue"));
        Assert.Empty(Found("gold"));
        // Blue scores 1 and gold 2 for a total of 3. The two hits raise progress to 0.04, each
        // leaves a pop, and the missile survives.
        Assert.Equal(3, PlayerPrefs.GetInt("score"));
        Assert.Equal(0.04f, gui.progressval, 4);
        Assert.Equal(2, Found("pop").Length);
        Assert.True(missile);
    }

    [Theory]
    [InlineData("terrain")]
    [InlineData("torpedo")]
    public void MissileExplodesOnTerrainOrAnotherMissile(string tag)
    {
        Player();
        var missile = Missile(default);
        missile.gameObject.AddComponent<Collider>();
        Make("obstacle", tag, new Vector3(0.5f, 0, 0)).AddComponent<Collider>();
        // A bubble stays in the scene so that only the collision, not the empty-target rule, can
        // cause the explosion.
        Make("blue", "blue", new Vector3(0, 0, 10));
        Engine.Frame(Step);
        AssertExploded(missile);
        // Hitting terrain or another missile scores nothing.
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }
}
