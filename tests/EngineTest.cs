/*
 * Base class for the scene tests. It resets the static engine on construction, steps frames of
 * fixed length, and builds named, tagged, positioned objects. Prefabs start inactive, so they
 * neither run nor appear in tag searches and only their copies are found. Results are read back as
 * rounded positions or captured console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    /// <summary>
    /// Seconds per frame. Every Run and every single frame in the tests advances by this much.
    /// </summary>
    protected const float Step = 0.02f;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from an empty engine state.
    /// </summary>
    protected EngineTest() => Engine.Reset();

    protected static void Run(float seconds)
    {
        // Rounding the frame count guards against float division. 0.5 / 0.02 may land just under
        // 25, but the loop still runs 25 frames.
        for (var i = 0; i < Math.Round(seconds / Step); i++)
            Engine.Frame(Step);
    }

    protected static GameObject Make(string name, string tag = "Untagged", Vector3 position = default)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = position;
        return obj;
    }

    protected static GameObject Prefab(string name, string tag = "Untagged")
    {
        var prefab = Make(name, tag);
        prefab.SetActive(false);
        return prefab;
    }

    protected static PlayerGui Player()
    {
        var gui = Make("Player").AddComponent<PlayerGui>();
        // The game-over menu starts inactive so tests can check whether the GUI opened it.
        gui.govmenu = Prefab("govmenu");
        return gui;
    }

    // A copy of a bubble prefab, as BubbleCloner spawns them.
    protected static GameObject Bubble(string tag, Vector3 position, int layer = 0)
    {
        var prefab = Prefab("bubble", tag);
        prefab.layer = layer;
        prefab.AddComponent<ConstantForce>();
        var pop = prefab.AddComponent<OnPop>();
        pop.thiscollider = prefab.AddComponent<Collider>();
        pop.pop = Prefab("pop", "pop");
        pop.popgold = Prefab("popgold", "popgold");
        pop.sparkle = Prefab("sparkle", "sparkle");
        // Tests work with this copy, and RuleTests checks that its OnPop references point at the
        // copy's own parts.
        return UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
    }

    protected static GameObject[] Found(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected static (double, double, double) Place(GameObject obj) => Round(obj.transform.position);

    /// <summary>
    /// Two decimals absorb float drift so positions compare equal as tuples.
    /// </summary>
    protected static (double, double, double) Round(Vector3 v) => (Math.Round(v.x, 2), Math.Round(v.y, 2), Math.Round(v.z, 2));

    protected static string Screen(Action run)
    {
        var output = Console.Out;
        var screen = new StringWriter();
        Console.SetOut(screen);
        try
        {
            run();
        }
        finally
        {
            // Restoring in finally means a throwing frame cannot leave Console redirected for
            // later tests.
            Console.SetOut(output);
        }
        return screen.ToString();
    }
}
