/*
 * Checks enemy behaviour in the level-one scene (index 3): planes that steer toward or away from
 * the player, speed and turn changes, the hangar's respawns, timed shooting and turret aim, and
 * damage, healing and death into debris. Each test loads the scene afresh through GameTest. Where
 * it needs a plane of a known kind, it spawns one from the hangar's prefabs. It then advances game
 * time with wait commands and checks the components' public fields. Test parallelization is off
 * for the assembly, since every test drives the same static Host, Engine and DataHolder state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests : GameTest
{
    /// <summary>
    /// The spawn has no rotation, so a new plane's right, which Facing treats as its heading,
    /// starts along +x.
    /// </summary>
    static GameObject Spawn(GameObject prefab, Vector3 position) => Object.Instantiate(prefab, position, Quaternion.identity);

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BasicPlaneFollowTurnsTowardItsTargetOrAway(bool inverted)
    {
        // Host.Load is used rather than Fly, so the player is still held at the start. The plane
        // gets three seconds to turn, and 0.9 on Facing's cosine means within about 25 degrees.
        Host.Load(3);
        Get<BasicPlaneFollow>("GoalPlane1").inverted = inverted;
        Play("wait 3");
        float facing = Facing(Find("GoalPlane1").transform, Player.position);
        Assert.True(inverted ? facing < -0.9f : facing > 0.9f);
    }

    [Fact]
    public void AddaptiveSpeedRisesWithDistanceFallsWithThePlayerInItsTriggerAndTurnsSharpWhenBehind()
    {
        Fly(3);
        // The plane is spawned 20 units above the player. The short wait lets its components start
        // before the player is moved 150 units away.
        var kergus = Spawn(Get<PlaneHangar>("PlaneHangar").avaliblePlanes[1], Player.position + new Vector3(0, 20, 0));
        var follow = kergus.GetComponent<BasicPlaneFollow>();
        Play("wait 0.02");
        Player.position += new Vector3(150, 0, 0);
        Play("wait 0.1");
        // Far from the player the speed sits at 6. Moving the plane onto the player, inside its
        // trigger, must bring the speed under 6.
        Assert.Equal(6, follow.flySpeed);
        kergus.transform.position = Player.position;
        Play("wait 0.1");
        Assert.True(follow.flySpeed < 6);
        // Placing the plane 3 units along its own right puts the player just behind it, where the
        // turn speed is 4. At 150 units off, the turn speed drops to 1.5.
        kergus.transform.position = Player.position + kergus.transform.right * 3;
        Play("wait 0.05");
        Assert.Equal(4, follow.turnSpeed);
        kergus.transform.position = Player.position + new Vector3(150, 0, 0);
        Play("wait 0.05");
        Assert.Equal(1.5f, follow.turnSpeed);
    }

    [Fact]
    public void AMissileTouchChangesAPlanesSpeedForElapsedTime()
    {
        Fly(3);
        // A player projectile spawned on the hornet touches it. 0.1 s later its speed lies above
        // the base 4 and at most 6, and after another second it is back to exactly 4.
        var hornet = Spawn(Get<PlaneHangar>("PlaneHangar").avaliblePlanes[0], Player.position + new Vector3(0, 20, 0));
        var follow = hornet.GetComponent<BasicPlaneFollow>();
        Play("wait 0.1");
        Spawn(Get<PlayerShoot>("Player").projectile, hornet.transform.position);
        Play("wait 0.1");
        Assert.InRange(follow.flySpeed, 4.01f, 6);
        Play("wait 1");
        Assert.Equal(4, follow.flySpeed);
    }

    [Fact]
    public void HangarSpawnsUpToMaxPlanesAndRefillsAShotDownPlace()
    {
        // There is no plane by 2.9 s, and after 30 s more the hangar holds three. Counting both
        // kinds shows no extra planes exist in the scene. ChangeHealth(-5) shoots one down, its
        // place leaves currentPlanes within 0.1 s, and within 8 s a new plane fills it.
        Host.Load(3);
        var hangar = Get<PlaneHangar>("PlaneHangar");
        Play("wait 2.9");
        Assert.Empty(hangar.currentPlanes);
        Play("wait 30");
        Assert.Equal(3, hangar.currentPlanes.Count);
        Assert.Equal(3, Count("Hornet") + Count("Kergus"));
        hangar.currentPlanes[0].GetComponent<BasicPlaneDie>().ChangeHealth(-5);
        Play("wait 0.1");
        Assert.Equal(2, hangar.currentPlanes.Count);
        Play("wait 8");
        Assert.Equal(3, Count("Hornet") + Count("Kergus"));
    }

    [Fact]
    public void BasicShootFiresAtItsIntervalAndTurretsAimAndFireAlongTheirUp()
    {
        // Quiet mode means only the spawned hornet fires. Its missiles count 0 at 3.9 s, 1 at 4.1
        // s and 2 at 8.1 s, about one every 4 s.
        Fly(3, true);
        var hornet = Spawn(Get<PlaneHangar>("PlaneHangar").avaliblePlanes[0], Player.position + new Vector3(0, 30, 0));
        Play("wait 3.9");
        Assert.Equal(0, Count("EnemyMissile"));
        Play("wait 0.2");
        Assert.Equal(1, Count("EnemyMissile"));
        Play("wait 4");
        Assert.Equal(2, Count("EnemyMissile"));
        Play("wait 8");
        // After 16 s the level's turret points its up at the player; a distance under 0.2 between
        // unit vectors is about 11 degrees. Its bullet moves faster than 10, the square root of
        // 100.
        var turret = Find("EnemyTurret").transform;
        Vector2 up = turret.up, toPlayer = Player.position - turret.position;
        toPlayer.Normalize();
        Assert.True(Vector2.Distance(up, toPlayer) < 0.2f);
        var bullet = Find("TurretBullet").GetComponent<Rigidbody2D>();
        Assert.True(bullet.velocity.sqrMagnitude > 100);
        // The Circinae's turret aims its up at the spawned hornet instead.
        Vector2 heading = Find("CircinaeTurret").transform.up, toHornet = hornet.transform.position - Find("CircinaeTurret").transform.position;
        toHornet.Normalize();
        Assert.True(Vector2.Distance(heading, toHornet) < 0.2f);
    }

    [Fact]
    public void ABulletHitExplodesDamagesByTheUpgradeHealsToMaxAndKillsIntoDebris()
    {
        // The multiplier is set before Fly, so the level starts with the damage upgrade at 2.
        DataHolder.gunDamageMult = 2;
        Fly(3, true);
        var die = Get<BasicPlaneDie>("GoalPlane1");
        Shoot("GoalPlane1");
        // One hit at double damage leaves health at 1, one bullet of the click is still live, and
        // the hit made one explosion.
        Assert.Equal(1, die.health);
        Assert.Equal(1, Count("Bullet"));
        Assert.Equal(1, Count("Explosion"));
        // Healing adds one point by 5 s and another by 15 s, stopping at 3. Two more hits of 2
        // each then kill the plane.
        Play("wait 5");
        Assert.Equal(2, die.health);
        Play("wait 10");
        Assert.Equal(3, die.health);
        Shoot("GoalPlane1");
        Shoot("GoalPlane1");
        var debris = Find("Debris");
        Assert.Null(Find("GoalPlane1"));
        // The kill pays $10 and leaves debris with one of three sprites and a mass from 0.0001 to
        // 0.0005, gone within 2 s.
        Assert.Equal("$10", Text("Money"));
        Assert.Contains(debris.GetComponent<SpriteRenderer>().sprite.name, new[] { "Debris1", "Debris2", "Debris3" });
        Assert.InRange(debris.GetComponent<Rigidbody2D>().mass, 0.0001f, 0.0005f);
        Play("wait 2");
        Assert.Equal(0, Count("Debris"));
    }
}
