/*
 * Plays the level-one scene (index 3) from the player's side: the opening dialogue, and the goal
 * of shooting down two planes and landing on the Circinae. It also covers money, flying, boosting,
 * rolling, shooting, bombing, health, the camera and the speed needle. Most tests start with Fly,
 * then drive input through Play commands and read components and PlayerPrefs. HighestLevel and
 * CurrentLevel are set first wherever completing the level writes progress.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level1Tests : GameTest
{
    [Fact]
    public void LevelStartHoldsThePlayerAtTheCircinaeThroughTheDialogue()
    {
        // Host.Load alone lets the test watch the dialogue. By 0.5 s the console shows the first
        // line and by 1.5 s the second, while the player sits on the Circinae with playerFly off
        // and the Circinae inverted.
        Host.Load(3);
        Play("wait 0.5");
        Assert.Equal("Circinae to pilot: two scouts shadow the fleet.", Text("Console"));
        Play("wait 1");
        Assert.Equal("Shoot both of them down.", Text("Console"));
        Assert.Equal(Find("Circinae").transform.position, Player.position);
        Assert.False(Get<playerFly>("Player").enabled);
        Assert.True(Get<BasicPlaneFollow2>("Circinae").inverted);
        // Flight control returns by 3.5 s, and the Circinae stops being inverted by 13.5 s.
        Play("wait 2");
        Assert.True(Get<playerFly>("Player").enabled);
        Play("wait 10");
        Assert.False(Get<BasicPlaneFollow2>("Circinae").inverted);
    }

    [Fact]
    public void ShootingDownBothGoalPlanesThenLandingCompletesTheLevel()
    {
        // Both keys start at 1, so completing level one raises HighestLevel to 2.
        PlayerPrefs.SetInt("HighestLevel", 1);
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Fly(3);
        var transition = Get<Animator>("LevelTransition");
        var arrow = Get<SonarArrow>("SonarArrow");
        // The sonar arrow sits on the player and points at GoalPlane2 first.
        Assert.Equal(Find("GoalPlane2").transform, arrow.goal);
        Assert.Equal(Player.position, arrow.transform.position);
        foreach (var name in new[] { "GoalPlane1", "GoalPlane2" })
        {
            Assert.NotEqual(Find("Circinae").transform, arrow.goal);
            // Three Shoot clicks, each landing one bullet, bring down a goal plane. The arrow
            // turns to the Circinae only after both planes are down.
            for (int i = 0; i < 3; i++) Shoot(name);
            Assert.Null(Find(name));
        }
        Assert.Equal(Find("Circinae").transform, arrow.goal);
        Assert.Equal("Goal done: return to the Circinae", Text("Console"));
        // A second spent away from the Circinae does not complete the level, but landing on it
        // does within 1.1 s.
        Play("wait 1");
        Assert.False(transition.GetBool("LevelComplete"));
        Player.position = Find("Circinae").transform.position;
        Play("wait 1.1");
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevel"));
        Assert.True(transition.GetBool("LevelComplete"));
    }

    [Fact]
    public void TouchingTheCircinaeBeforeTheGoalDoesNothing()
    {
        // Landing before the goal planes are down leaves HighestLevel at 1 and LevelComplete
        // unset.
        PlayerPrefs.SetInt("HighestLevel", 1);
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Fly(3);
        Play("wait 1");
        Player.position = Find("Circinae").transform.position;
        Play("wait 1.5");
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevel"));
        Assert.False(Get<Animator>("LevelTransition").GetBool("LevelComplete"));
    }

    [Fact]
    public void ShotDownPlanesPayTheirValueWhichStaysAcrossScenes()
    {
        Fly(3);
        // Both bullets of the second click hit at once: the plane dies once.
        for (int i = 0; i < 2; i++)
        {
            // Ahead without Shoot's upward offset lines the plane up with both fire points.
            Ahead("GoalPlane1");
            Play("press 0", "wait 0.3", "release 0");
        }
        Assert.Null(Find("GoalPlane1"));
        Assert.Equal("$10", Text("Money"));
        // planeDestroyed on the player stays false after the kill. Loading scene 2 afterwards
        // still shows $10, so the sum outlives the scene.
        Assert.False(Get<PlayerEnterExit>("Player").planeDestroyed);
        Host.Load(2);
        Play("wait 0.1");
        Assert.Equal("$10", Text("Money"));
    }

    [Fact]
    public void PlayerFliesTowardThePointerAtAWheelSetSpeedScaledByItsUpgrade()
    {
        // With the 1.5 speed upgrade, scrolling fully up gives 12 and fully down gives 3, which
        // are 8 and 2 times 1.5. In one second at 12 the plane moves 12 along x, because the
        // pointer to its right has turned it to face +x.
        DataHolder.maxFlySpeedMult = 1.5f;
        Fly(3);
        Play("wait 2");
        Assert.True(Vector3.Distance(Player.right, Vector3.right) < 0.1f);
        var fly = Get<playerFly>("Player");
        Play("scroll 10", "wait 0.1");
        Assert.Equal(12, fly.flySpeed);
        float x = Player.position.x;
        Play("wait 1");
        // Precision 0 compares the two values after rounding them to whole units.
        Assert.Equal(12, Player.position.x - x, 0);
        Play("scroll -10", "wait 0.1");
        Assert.Equal(3, fly.flySpeed);
        // With overide on, a Circinae moved 20 units above turns the plane toward it within 2 s,
        // even though the pointer is still to the right.
        fly.overide = true;
        Find("Circinae").transform.position = Player.position + new Vector3(0, 20, 0);
        Play("wait 2");
        Assert.True(Facing(Player, Find("Circinae").transform.position) > 0.9f);
    }

    [Fact]
    public void BoostRisesPastMaxSpeedAndBackWhileItsBarEmptiesAndRefills()
    {
        // A right click starts the boost. The bar drops under 0.1 of its 5.5 and the speed peaks
        // at 11 a second later. The speed is back to 5 after another 2.5 s, and the bar is full
        // again 2 s after that.
        Fly(3);
        var fly = Get<playerFly>("Player");
        var bar = Get<Slider>("BoostBar");
        // The frame after Fly's 3.5 s has no physics step: the click takes all the same.
        Play("press 1", "wait 0.02", "release 1");
        Assert.True(bar.value < 0.1f);
        Assert.Equal(5.5f, bar.maxValue, 3);
        Play("wait 1");
        Assert.Equal(11, fly.flySpeed, 3);
        Play("wait 2.5");
        Assert.Equal(5, fly.flySpeed, 3);
        Assert.True(bar.value < bar.maxValue);
        Play("wait 2");
        Assert.Equal(bar.maxValue, bar.value);
    }

    [Fact]
    public void MiddleDragRollsAndAShortOneHoldsKnifeEdgeUntilReleased()
    {
        Fly(3);
        var animator = Get<Animator>("Player");
        Vector3 start = Player.position;
        // Dragging the pointer 100 left with the middle button down sets Right to 1 and manuvar,
        // and both reset a second after release. A press without moving sets Right to 2, which
        // holds while the button stays down and clears 0.1 s after release.
        Play("mouse 400 300", "press 2", "wait 0.1", "mouse 300 300", "wait 0.2");
        Assert.Equal(1, animator.GetInteger("Right"));
        Assert.True(Get<playerFly>("Player").manuvar);
        Play("release 2", "wait 1");
        Assert.Equal(0, animator.GetInteger("Right"));
        Assert.False(Get<playerFly>("Player").manuvar);
        Play("press 2", "wait 0.5");
        Assert.Equal(2, animator.GetInteger("Right"));
        Play("wait 1");
        Assert.Equal(2, animator.GetInteger("Right"));
        Play("release 2", "wait 0.1");
        Assert.Equal(0, animator.GetInteger("Right"));
    }

    [Fact]
    public void PlayerShootFiresFromBothPointsAndDropsReloadedBombs()
    {
        Fly(3);
        // A half-second press makes two bullets, one per fire point, at speed 20 along the
        // heading; both are gone after 5.5 s.
        Play("press 0", "wait 0.5", "release 0");
        Assert.Equal(2, Count("Bullet"));
        var bullet = Find("Bullet").GetComponent<Rigidbody2D>();
        Assert.True(Vector2.Distance(bullet.velocity, Player.right * 20) < 0.5f);
        Play("wait 5.5");
        Assert.Equal(0, Count("Bullet"));
        var bombs = Get<Slider>("BombBar");
        Assert.Equal(3, bombs.maxValue);
        Assert.Equal(3, bombs.value);
        // Two space presses drop two bombs and leave 1 of 3 on the bar, and 10 s refills it.
        Play("key space", "wait 0.1", "key space", "wait 0.1");
        Assert.Equal(2, Count("Bomb"));
        Assert.Equal(1, bombs.value);
        Play("wait 10");
        Assert.Equal(3, bombs.value);
        // At 30 frames a second the bullet speed is unchanged, so it does not depend on frame
        // time.
        Engine.frameTime = 1 / 30.0;
        Play("press 0", "wait 0.1", "release 0");
        Assert.True(Vector2.Distance(Find("Bullet").GetComponent<Rigidbody2D>().velocity, Player.right * 20) < 0.5f);
    }

    [Fact]
    public void HitsLowerTheHealthBarAndTheRepairRaisesIt()
    {
        Fly(3);
        var health = Get<Slider>("HealthBar");
        var die = Get<PlayerDie>("Player");
        Assert.Equal(10, health.maxValue);
        Play("wait 0.4");
        float before = die.currentHealth;
        // A turret bullet made at the player's spot costs 1 health, and the bar shows the value
        // clamped to 0..10. Health is back to its earlier value 1.6 s later and reaches 10 after
        // another 2 s.
        Object.Instantiate(Get<BasicTurret>("EnemyTurret").bulletPrefab, Player.position, Player.rotation);
        Play("wait 0.1");
        Assert.Equal(before - 1, die.currentHealth);
        Assert.Equal(Mathf.Clamp(before - 1, 0, 10), health.value);
        Play("wait 1.6");
        Assert.Equal(before, die.currentHealth);
        Play("wait 2");
        Assert.Equal(10, die.currentHealth);
    }

    [Fact]
    public void CameraFollowsAndZoomsWithThePointerAndTheNeedleTurnsWithSpeed()
    {
        Fly(3);
        // With the pointer at the centre, the camera sits right over the player at z -10 with size
        // 5. At the corner 800,600 the size grows to 10. At 650,300 it is back to 5 after rounding
        // to one decimal.
        Play("mouse 400 300", "wait 0.1");
        var camera = Find("Camera");
        Assert.Equal(Player.position + new Vector3(0, 0, -10), camera.transform.position);
        Assert.Equal(5, camera.GetComponent<Camera>().orthographicSize);
        Play("mouse 800 600", "wait 0.1");
        Assert.Equal(10, camera.GetComponent<Camera>().orthographicSize);
        Play("mouse 650 300", "wait 0.1");
        Assert.Equal(5, camera.GetComponent<Camera>().orthographicSize, 1);
        Vector3 needle = Find("Needle").transform.up;
        // Two wheel steps turn the needle's up by -10 degrees about z.
        Play("scroll 2", "wait 0.1");
        Assert.True(Vector3.Distance(Quaternion.AngleAxis(-10, Vector3.forward) * needle, Find("Needle").transform.up) < 0.01f);
    }

    [Fact]
    public void EachBombCostsAPlainTargetOneHealthAndPaysUntilItGoes()
    {
        Fly(3);
        // Distance 0 puts the target right under the player. The first bomb leaves it at 1 health
        // and pays $5. After 3 s a second bomb removes it and pays another $5.
        Ahead("Target", 0);
        Play("key space", "wait 0.1");
        Assert.Equal(1, Get<BombDestructable>("Target").health);
        Assert.Equal("$5", Text("Money"));
        Play("wait 3");
        Ahead("Target", 0);
        Play("key space", "wait 0.1");
        Assert.Null(Find("Target"));
        Assert.Equal("$10", Text("Money"));
    }
}
