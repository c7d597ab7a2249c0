// The game's start: the host's part, which the engine would do. It builds the scenes as code and
// plays one level on the engine stand-in in stubs/ with a fixed input script. Nothing here scores:
// what it prints is what the scripts computed.
using System;
using System.IO;
using UnityEngine;

// Seconds per frame: 50 frames make one second of game time, so frame % 50 == 0 comes once a
// second and 64 * 50 frames caps the run at 64 seconds.
const float Step = 0.02f;

Engine.RegisterScene(0, () =>
{
    var logo = new GameObject("Logo");
    logo.AddComponent<Logo>();
    logo.AddComponent<TimeNormalizer>();
});
for (var level = 1; level < 10; level++)
    Engine.RegisterScene(level, Level);

// A load takes effect only at the end of a frame. The first frame builds scene 0, and the second
// runs its scripts. The third runs them once more, then drops scene 0 and builds level 1.
Application.LoadLevel(0);
Engine.Frame(Step);
Engine.Frame(Step);
Application.LoadLevel(1);
Engine.Frame(Step);

var output = Console.Out;
for (var frame = 1; frame <= 64 * 50 && Application.loadedLevel == 1; frame++)
{
    // The player: a click on a blue or a gold bubble every half second, Fire1 held for 4 seconds,
    // escape at 20 seconds and again 3 seconds later.
    var target = GameObject.FindWithTag(frame % 50 == 0 ? "blue" : "gold");
    Input.mouseHeld = frame % 25 == 0 && target;
    if (Input.mouseHeld)
        Input.mousePosition = target.transform.position;
    if (frame == 250)
        Input.buttonsHeld.Add("Fire1");
    if (frame == 450)
        Input.buttonsHeld.Clear();
    if (frame == 1000 || frame == 1150)
        Input.keysDown.Add("escape");
    // The stand-in's screen shows once a second.
    Console.SetOut(frame % 50 == 0 ? output : TextWriter.Null);
    Engine.Frame(Step);
    Console.SetOut(output);
    var gui = (PlayerGui)GameObject.Find("Player")?.GetComponent("PlayerGui");
    if (frame % 50 == 0 && gui)
        Console.WriteLine($"{frame / 50}s: {gui.secondsdisp} left, score {gui.score}, coins {gui.coins}, progress {gui.progressval:0.00}, " +
            $"missiles {GameObject.FindGameObjectsWithTag("torpedo").Length}{(Time.timeScale == 0 ? ", paused" : "")}");
}
// Find sees only active objects, and the game over menu starts as an inactive template, so it
// counts as shown only once a script activates it.
Console.WriteLine(Application.loadedLevel > 1 ? $"Level {Application.loadedLevel} loaded." : GameObject.Find("Game over menu") ? "Game over menu shows." : "Level still running.");

static void Level()
{
    var gui = new GameObject("Player").AddComponent<PlayerGui>();
    var pause = gui.gameObject.AddComponent<PauseGame>();
    // One template serves both as the PlayerGui's game over menu and as the pause script's second
    // menu.
    gui.govmenu = pause.MenuObject2 = Prefab("Game over menu");
    pause.MenuObject1 = Prefab("Pause menu");

    var camera = new GameObject("Main Camera") { tag = "MainCamera" };
    camera.transform.position = new Vector3(0, 0, -10);
    camera.AddComponent<Camera>();
    camera.AddComponent<BubblePopper>().layerMask = ~0;
    camera.AddComponent<CountdownTimer>();

    var pop = Prefab("pop");
    var sparkle = Prefab("sparkle");
    var cloner = new GameObject("Bubble cloner").AddComponent<BubbleCloner>();
    cloner.transform.position = new Vector3(0, -3, -7);
    cloner.bluebub = cloner.goldbub = true;
    cloner.blue = Bubble("blue", pop, sparkle);
    cloner.gold = Bubble("gold", Prefab("popgold"), sparkle);

    var fish = new GameObject("Fish");
    fish.AddComponent<Animator>();
    fish.AddComponent<Collider>();
    fish.AddComponent<Rigidbody>().isKinematic = true;
    fish.AddComponent<Fish>().speed = 3;
    var helper = fish.AddComponent<Helper>();
    (helper.pop, helper.sparkle) = (pop, sparkle);

    var missile = Prefab("Missile");
    missile.tag = "torpedo";
    missile.AddComponent<Collider>();
    var homing = missile.AddComponent<homing>();
    (homing.fuseDelay, homing.explodetime, homing.missileForce, homing.turn) = (0.3f, 5, 6, 3);
    homing.smokePrefab = missile.AddComponent<ParticleSystem>();
    // Both fields point at the missile's own transform; when the missile is copied, fields
    // pointing at its own parts are moved onto the copy's parts.
    homing.missileMod = homing.smoke = missile.transform;
    (homing.explosion, homing.pop, homing.sparkle) = (Prefab("explosion"), pop, sparkle);
    var launcher = new GameObject("Launcher").AddComponent<misslelauncher>();
    launcher.transform.position = new Vector3(0, -6, 0);
    // The launcher holds the template's Rigidbody; instantiating a component copies its whole
    // object and returns the copy's matching component.
    launcher.missile = missile.AddComponent<Rigidbody>();
}

// Inactive objects get no messages, collide with nothing and are not found, so they work as
// templates. Instantiate's copies start active, since the copy does not take over the flag.
static GameObject Prefab(string name)
{
    var prefab = new GameObject(name);
    prefab.SetActive(false);
    return prefab;
}

static GameObject Bubble(string tag, GameObject pop, GameObject sparkle)
{
    var bubble = Prefab(tag + " bubble");
    bubble.tag = tag;
    bubble.AddComponent<Rigidbody>();
    bubble.AddComponent<ConstantForce>();
    var onPop = bubble.AddComponent<OnPop>();
    onPop.thiscollider = bubble.AddComponent<Collider>();
    (onPop.pop, onPop.popgold, onPop.sparkle) = (pop, pop, sparkle);
    return bubble;
}
