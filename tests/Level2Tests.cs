/*
 * Plays the level-two scene (index 4): bombing the base to finish the goal, the beam gun and
 * bomber loadout, and the Scicily escort. It also covers a missile that swings out and back, the
 * launcher, cut-off and laser turrets, and a carrier whose missile splits into a pod. Tests use
 * Fly when they need control and Host.Load when they watch the scene from its start. A private
 * field is read by reflection where no public one shows the state.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level2Tests : GameTest
{
    static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void BombingTheBaseToZeroEndsTheGoalAndLandingCompletesTheLevel()
    {
        PlayerPrefs.SetInt("HighestLevel", 2);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Fly(4);
        var goal = Get<BombDestructable>("Base");
        // Three bombs are dropped with the base under the player, each followed by a 3.1 s wait.
        // The base flag and Building1 hold until the third bomb. Then both buildings are gone, $30
        // is paid, and the arrow and console turn to the Circinae.
        for (int i = 0; i < 3; i++)
        {
            Assert.False(goal.baseDestroyed);
            Assert.NotNull(Find("Building1"));
            Ahead("Base", 0);
            Play("key space", "wait 3.1");
        }
        Assert.True(goal.baseDestroyed);
        Assert.Null(Find("Building1"));
        Assert.Null(Find("Building2"));
        Assert.Equal("$30", Text("Money"));
        Assert.Equal(Find("Circinae").transform, Get<SonarArrow>("SonarArrow").goal);
        Assert.Equal("Goal done: return to the Circinae", Text("Console"));
        Player.position = Find("Circinae").transform.position;
        Play("wait 1.1");
        // Landing then raises HighestLevel from 2 to 3 and sets LevelComplete.
        Assert.Equal(3, PlayerPrefs.GetInt("HighestLevel"));
        Assert.True(Get<Animator>("LevelTransition").GetBool("LevelComplete"));
    }

    [Fact]
    public void BeamGunFiresAlongTheHeadingAndBomberDropsReloadedBombs()
    {
        Fly(4);
        // A 0.1 s press makes one Shot at speed 20 along the heading, and it is gone after 5 s.
        Play("press 0", "wait 0.1", "release 0");
        Assert.Equal(1, Count("Shot"));
        Assert.True(Vector2.Distance(Find("Shot").GetComponent<Rigidbody2D>().velocity, Player.right * 20) < 0.5f);
        Play("wait 5");
        Assert.Equal(0, Count("Shot"));
        var bombs = Get<Slider>("BombBar");
        Assert.Equal(3, bombs.maxValue);
        // Three drops empty the bar to 0, though only two Bomb objects are live 0.1 s after the
        // last one; 10 s refills the bar to 3.
        Play("key space", "wait 0.1", "key space", "wait 0.1", "key space", "wait 0.1");
        Assert.Equal(2, Count("Bomb"));
        Assert.Equal(0, bombs.value);
        Play("wait 10");
        Assert.Equal(3, bombs.value);
        // At half the frame rate the shot speed is the same as before.
        Engine.frameTime = 1 / 30.0;
        Play("press 0", "wait 0.1", "release 0");
        Assert.True(Vector2.Distance(Find("Shot").GetComponent<Rigidbody2D>().velocity, Player.right * 20) < 0.5f);
    }

    [Fact]
    public void ScicilySwitchesSideOnALaserAndOutInSwingsOutThenBackIn()
    {
        Host.Load(4);
        Play("wait 0.1");
        // side is private, so it is read by reflection. A laser bullet spawned on the Scicily
        // flips its sign within 0.1 s.
        var side = typeof(ScicilyFollow).GetField("side", BindingFlags.NonPublic | BindingFlags.Instance);
        var scicily = Get<ScicilyFollow>("Scicily");
        float before = (float)side.GetValue(scicily);
        Spawn(Get<LaserTurret>("LaserTurret").bulletPrefab, scicily.transform.position.x, scicily.transform.position.y);
        Play("wait 0.1");
        Assert.Equal(-before, (float)side.GetValue(scicily));

        // The missile starts 10 units right of the player, rotated 180 degrees so its right points
        // at the player, so Facing starts near 1. It falls under -0.5 by 0.9 s as the missile
        // swings out and is back over 0.5 two seconds later.
        var missile = Object.Instantiate(Get<ShootLaunch>("Launcher").projectile, Player.position + new Vector3(10, 0, 0), Quaternion.AngleAxis(180, Vector3.forward)).transform;
        Play("wait 0.9");
        Assert.True(Facing(missile, Player.position) < -0.5f);
        Play("wait 2");
        Assert.True(Facing(missile, Player.position) > 0.5f);
    }

    [Fact]
    public void LauncherAndLaserTurretsFireAtTheirIntervalAndHoldStillWhileTheBeamLasts()
    {
        // By 3.9 s the cut-off turret aims 5 units ahead of the player along its heading, and no
        // missile is out yet.
        Host.Load(4);
        Play("wait 3.9");
        var cutOff = Find("CutOffTurret").transform;
        Vector2 aim = Player.position + Player.right * 5 - cutOff.position;
        aim.Normalize();
        Assert.True(Vector2.Distance(cutOff.up, aim) < 0.1f);
        Assert.Equal(0, Count("Missile"));
        Play("wait 0.3");
        var laser = Find("LaserTurret");
        // Child 1 of the laser turret is the beam. Its sprite and collider both reach about 100
        // past the player's distance, the animator shows shooting, and the turret does not turn
        // meanwhile.
        var beam = laser.transform.GetChild(1).gameObject;
        Assert.Equal("Beam", beam.name);
        float distance = Vector2.Distance(laser.transform.position, Player.position);
        Assert.InRange(beam.GetComponent<SpriteRenderer>().size.y, distance + 99, distance + 101);
        Assert.InRange(beam.GetComponent<BoxCollider2D>().size.y, distance + 99, distance + 101);
        Assert.True(laser.GetComponent<Animator>().GetBool("shooting"));
        Assert.Equal(0, laser.GetComponent<Rigidbody2D>().angularVelocity);
        // The first missile is out by 5.2 s, and the beam and the shooting flag are gone by 5.8 s.
        Play("wait 1");
        Assert.Equal(1, Count("Missile"));
        Play("wait 0.6");
        Assert.Null(Find("Beam"));
        Assert.False(laser.GetComponent<Animator>().GetBool("shooting"));
        // At 30 frames a second a second missile comes 4.5 s later. Each missile's squared speed
        // is 1 to three decimals.
        Engine.frameTime = 1 / 30.0;
        Play("wait 4.5");
        Assert.Equal(2, Count("Missile"));
        Assert.All(Engine.Live().Where(g => g.name == "Missile"), m => Assert.Equal(1, m.GetComponent<Rigidbody2D>().velocity.sqrMagnitude, 3));
    }

    [Fact]
    public void TheCarriedMissileLaunchesNearThePlayerThenSplitsIntoItsPod()
    {
        Fly(4);
        Play("wait 2");
        var carrier = Find("Carrier");
        // With the carrier 4 units above the player, within 0.1 s it turns inverted, the Mount
        // loses its parent and the SplitMissile's follow starts. 2 s later the missile is replaced
        // by one Pod, and by 30 s the carrier is gone.
        carrier.transform.position = Player.position + new Vector3(0, 4, 0);
        Play("wait 0.1");
        Assert.True(carrier.GetComponent<BasicPlaneFollow>().inverted);
        Assert.Null(Find("Mount").transform.parent);
        Assert.True(Get<BasicPlaneFollow>("SplitMissile").enabled);
        Play("wait 2");
        Assert.Null(Find("SplitMissile"));
        Assert.Equal(1, Count("Pod"));
        Play("wait 28");
        Assert.Null(Find("Carrier"));
    }
}
