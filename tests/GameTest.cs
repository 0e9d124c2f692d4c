using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Each test starts a new run of the game: prefs, saved money and upgrades, input and the level's goal list cleared.
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        DataHolder.money = 0;
        DataHolder.gunDamageMult = DataHolder.maxFlySpeedMult = DataHolder.turnSpeedMult = 1;
        Engine.quit = false;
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
}
