using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Each test starts a new run of the game: prefs, saved money and upgrades, input and the level's goal list cleared.
public abstract class GameTest
{
    protected GameTest()
    {
        // A fixed seed makes random picks, such as the debris sprite, repeat between runs.
        Random.InitState(0);
        PlayerPrefs.DeleteAll();
        DataHolder.money = 0;
        DataHolder.gunDamageMult = DataHolder.maxFlySpeedMult = DataHolder.turnSpeedMult = 1;
        Engine.quit = false;
        // Some tests switch to 1/30 to check speeds don't depend on frame rate, so it is reset
        // here.
        Engine.frameTime = 1 / 60.0;
        Railpoint.lastPoint = Vector2.zero;
        Railpoint.horizantal = false;
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        for (int b = 0; b < 3; b++) Input.Release(b);
        ((List<GameObject>)typeof(planeGoal).GetField("planes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
    }

    protected static void Play(params string[] commands)
    {
        foreach (var c in commands) Host.Command(c);
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    protected static int Count(string name) => Engine.Live().Count(g => g.name == name);

    // How squarely a plane heads at a point: 1 straight at it, -1 straight away.
    protected static float Facing(Transform plane, Vector3 target)
    {
        // Only x and y count; a plane's nose is its right axis. A target straight above a plane
        // heading +x gives 0.
        Vector2 to = target - plane.position;
        to.Normalize();
        return to.x * plane.right.x + to.y * plane.right.y;
    }

    protected static Transform Player => Find("Player").transform;

    // Loads a level (without its hangar's planes, when quiet) and waits out its opening dialogue,
    // with the pointer right of the plane.
    protected static void Fly(int scene, bool quiet = false)
    {
        Host.Load(scene);
        // Set before any frame runs, so the hangar never spawns.
        if (quiet) Get<PlaneHangar>("PlaneHangar").maxPlanes = 0;
        // By 3.5 s the level test finds playerFly enabled again.
        Play("mouse 700 300", "wait 3.5");
    }

    // Puts an object in the player's path, just ahead of it.
    protected static void Ahead(string name, float distance = 1.5f)
    {
        Find(name).transform.position = Player.position + Player.right * distance;
    }

    // Fires one click with the plane in the line of the first fire point only.
    protected static void Shoot(string name)
    {
        Ahead(name);
        Find(name).transform.position += Player.up * 0.7f;
        Play("press 0", "wait 0.3", "release 0");
    }
}
