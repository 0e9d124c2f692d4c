// Scenes 3 and 4, the two levels, built in code as their scene files hold them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object, component and setting of the two playable levels in code. Level1 and Level2
/// each call Common first, which fills the static fields: player, Circinae, canvas, bomb bar,
/// arrow, console, enter/exit script and the explosion and debris prefabs. The level code after it
/// reads those fields, and so do the builders Explode, Die and Bar, so none of them works before
/// Common has run. Reusable pieces such as bullets, missiles, bombs and enemy plane types are made
/// as prefabs and stored in the fields of the scripts that use them. Scene objects are placed
/// directly at fixed coordinates.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Common assigns every one of these on each call, so after it returns they refer to the level
    /// being built and the level methods read them from here.
    /// </summary>
    static GameObject player, circinae, explosion, debrisPrefab;
    static Transform canvas;
    static Slider bombBar;
    static SonarArrow arrow;
    static Consol consol;
    static PlayerEnterExit enterExit;

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") => Menus.Obj(name, parent, x, y, tag);

    /// <summary>
    /// Engine.MakeAsset takes the new object off the root list and flags it as an asset, so frames
    /// and physics skip it and Engine.Destroy ignores it; it acts only through the fields that
    /// reference it.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") => Engine.MakeAsset(Obj(name, tag: tag));

    /// <summary>
    /// One size sets both sides: Box(g, 3, true) gives the Circinae a 3 by 3 trigger.
    /// </summary>
    static BoxCollider2D Box(GameObject g, float size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return box;
    }

    static SpriteRenderer Look(GameObject g, string sprite)
    {
        var look = g.AddComponent<SpriteRenderer>();
        look.sprite = new Sprite(sprite);
        return look;
    }

    /// <summary>
    /// Reads the static canvas, so it works only after Common has set it; the three bars all sit at
    /// x -6 and stack at y 3, 2 and 1.
    /// </summary>
    static Slider Bar(string name, float y) => Obj(name, canvas, -6, y).AddComponent<Slider>();

    /// <summary>
    /// Reads the static explosion prefab set at the start of Common. The targets are copied into a
    /// new list, so a call with no targets gives an empty list.
    /// </summary>
    static MissleExplode Explode(GameObject g, float damage, bool goodGuy, params string[] targets)
    {
        var explode = g.AddComponent<MissleExplode>();
        explode.damage = damage;
        explode.goodGuy = goodGuy;
        explode.targets = new List<string>(targets);
        explode.boomEffect = explosion;
        return explode;
    }

    // A projectile that flies by its velocity and explodes on its targets.
    static GameObject Bullet(string name, string tag, bool goodGuy, params string[] targets)
    {
        var bullet = Prefab(name, tag);
        Look(bullet, name);
        bullet.AddComponent<Rigidbody2D>();
        Box(bullet, 0.3f, true);
        Explode(bullet, 1, goodGuy, targets);
        return bullet;
    }

    static BasicPlaneFollow Follow(GameObject g, string tagToFollow, float flySpeed, float turnSpeed)
    {
        var follow = g.AddComponent<BasicPlaneFollow>();
        follow.tagToFollow = tagToFollow;
        follow.flySpeed = flySpeed;
        follow.turnSpeed = turnSpeed;
        return follow;
    }

    /// <summary>
    /// Sets health and maxHealth to the same value, so each plane starts at full health. healTime
    /// is 5 for every plane and deathEffect is Common's debris prefab.
    /// </summary>
    static BasicPlaneDie Die(GameObject g, float health, float value)
    {
        var die = g.AddComponent<BasicPlaneDie>();
        die.health = die.maxHealth = health;
        die.healTime = 5;
        die.value = value;
        die.deathEffect = debrisPrefab;
        return die;
    }

    /// <summary>
    /// Adds a child named FirePoint at local x, y (y defaults to 0) and returns its transform.
    /// Level1's guns at (0.5, 0.4) and (0.5, -0.4) sit on either side of the player's local x axis.
    /// </summary>
    static Transform FirePoint(GameObject g, float x, float y = 0) => Obj("FirePoint", g.transform, x, y).transform;

    /// <summary>
    /// Only name, parent, place, side and bullet vary; every turret turns at 200, shoots every 3,
    /// fires at 600 with bullet life 4. With a null parent the turret stands alone, as Level1's
    /// enemy turret at (25, -5) does.
    /// </summary>
    static BasicTurret Turret(string name, Transform parent, float x, float y, bool playerTurret, GameObject bullet)
    {
        var g = Obj(name, parent, x, y);
        g.AddComponent<Rigidbody2D>();
        var turret = g.AddComponent<BasicTurret>();
        turret.PlayerTurret = playerTurret;
        turret.turnSpeed = 200;
        turret.shootInterval = 3;
        turret.projectileSpeed = 600;
        turret.bulletLife = 4;
        turret.bulletPrefab = bullet;
        turret.firePoint = FirePoint(g, 0, 0.6f);
        return turret;
    }

    static GameObject Bomb()
    {
        var bomb = Prefab("Bomb", "Bomb");
        Look(bomb, "Bomb");
        Box(bomb, 1, true);
        return bomb;
    }

    // What every level holds: data, money, the bars, the console, the camera, the player, the Circinae,
    // the arrow and the level transition.
    static void Common(string goalType, params string[] diolouges)
    {
        // These two prefabs come first because Explode and Die read them from static fields.
        // Without them the Circinae's turret bullet below, and every enemy built later, would get
        // the previous level's prefabs or null.
        explosion = Prefab("Explosion");
        Look(explosion, "Explosion");
        debrisPrefab = Prefab("Debris");
        var bits = debrisPrefab.AddComponent<debris>();
        bits.Renderer = debrisPrefab.AddComponent<SpriteRenderer>();
        bits.images = new List<Sprite> { new Sprite("Debris1"), new Sprite("Debris2"), new Sprite("Debris3") };
        debrisPrefab.AddComponent<Rigidbody2D>();

        var data = Menus.Data();
        canvas = Obj("Canvas").transform;
        Menus.Money(canvas, data);
        var health = Bar("HealthBar", 3);
        var boost = Bar("BoostBar", 2);
        bombBar = Bar("BombBar", 1);
        var console = Obj("Console", canvas, 0, 4);
        consol = console.AddComponent<Consol>();
        consol.text = console.AddComponent<Text>();
        consol.diolouges = new List<string>(diolouges);
        consol.timeBetweenSwitch = 1;
        consol.dioTime = 3;
        consol.response = "Goal done: return to the Circinae";
        // Made with an explicit RectTransform because the speedometer's rect is filled by casting
        // this transform to RectTransform, and that cast throws for any other kind of transform.
        var needle = new GameObject("Needle", typeof(RectTransform));
        needle.transform.SetParent(canvas);
        var transition = Obj("LevelTransition", canvas).AddComponent<Animator>();

        var camera = Obj("Camera", x: 0, y: 0);
        var cam = camera.AddComponent<Camera>();

        player = Obj("Player", tag: "Player");
        Look(player, "Player");
        player.AddComponent<Rigidbody2D>();
        Box(player, 1, false);
        player.AddComponent<Animator>();
        var fly = player.AddComponent<playerFly>();
        fly.turnSpeed = 3;
        fly.flySpeed = 5;
        fly.MinSpeed = 3;
        fly.MaxSpeed = 8;
        fly.scrollSpeed = 1;
        fly.boostSpeed = 14;
        fly.boostDuration = 1;
        fly.boostRechargeTime = 2;
        fly.accelarationRate = 0.05f;
        fly.boostBar = boost;
        fly.cam = cam;
        fly.rb = player.GetComponent<Rigidbody2D>();
        var die = player.AddComponent<PlayerDie>();
        die.healthBar = health;
        die.maxHealth = 10;
        die.repairTime = 2;

        var follow = camera.AddComponent<CamFollow>();
        follow.target = player.transform;
        follow.cam = cam;
        follow.zoom = true;
        follow.sizeMult = 0.02f;
        follow.minSize = 5;
        follow.maxSize = 10;
        var speedometer = needle.AddComponent<Speedometer>();
        speedometer.player = fly;
        speedometer.rect = (RectTransform)needle.transform;

        circinae = Obj("Circinae", tag: "FriendlyPlane");
        Look(circinae, "Circinae");
        circinae.AddComponent<Rigidbody2D>();
        Box(circinae, 3, true);
        var carrier = circinae.AddComponent<BasicPlaneFollow2>();
        carrier.target = player.transform;
        carrier.flySpeed = 2;
        carrier.turnSpeed = 30;
        // Built in Common so both levels have it. The Circinae's turret is on the player's side
        // (PlayerTurret and goodGuy true) and hits only objects tagged EnemyPlane.
        var turretBullet = Bullet("CircinaeBullet", "Missile", true, "EnemyPlane");
        Turret("CircinaeTurret", circinae.transform, 0, 1, true, turretBullet);

        enterExit = player.AddComponent<PlayerEnterExit>();
        enterExit._playerFly = fly;
        enterExit.player = player.transform;
        enterExit.Circinae = circinae;
        // The enter/exit script and playerFly get the same Circinae transform.
        enterExit.Cpos = fly.Cpos = circinae.transform;
        enterExit.goalType = goalType;
        enterExit.levelTrans = transition;
        // Here the console gets only the enter/exit script; its goal and goalPlane are set later
        // by each level.
        consol.playerEnterExit = enterExit;

        var sonar = Obj("SonarArrow");
        arrow = sonar.AddComponent<SonarArrow>();
        arrow.rb = sonar.AddComponent<Rigidbody2D>();
        arrow.player = player.transform;
        arrow.circinae = circinae.transform;
        arrow.rotSpeed = 200;
    }

    public static void Level1()
    {
        // Must come first: player, bombBar, enterExit, consol, arrow and circinae below are all
        // set by Common.
        Common("Plane", "Circinae to pilot: two scouts shadow the fleet.", "Shoot both of them down.", "Then land back on the Circinae.");

        var shoot = player.AddComponent<PlayerShoot>();
        shoot.projectile = Bullet("Bullet", "Missile", true, "EnemyPlane");
        shoot.projectileSpeed = 20;
        shoot.Fire1 = FirePoint(player, 0.5f, 0.4f);
        shoot.Fire2 = FirePoint(player, 0.5f, -0.4f);
        shoot.maxBombs = 3;
        shoot.bombReload = 3;
        shoot.slider = bombBar;
        shoot.bombPrefab = Bomb();
        var manuvar = player.AddComponent<PlayerManuvar>();
        // Common keeps the playerFly only in a local, so it is found again with GetComponent.
        manuvar.fly = player.GetComponent<playerFly>();
        manuvar.animator = player.GetComponent<Animator>();
        manuvar.sensitivity = 50;
        manuvar.rollVector = new Vector2(0, 4);

        for (int i = 1; i <= 2; i++)
        {
            // The two goal planes share y 25: i = 1 gives x = -15 and i = 2 gives x = 15.
            var g = Obj("GoalPlane" + i, x: i * 30 - 45, y: 25, tag: "EnemyPlane");
            Look(g, "Fardin");
            Box(g, 1, false);
            Follow(g, "Player", 2, 1);
            var goal = g.AddComponent<planeGoal>();
            goal.enterExit = enterExit;
            goal.arrow = arrow;
            goal.Circinae = circinae.transform;
            goal.multiplePlanes = true;
            Die(g, 3, 10).goal = goal;
            // Assigned on each pass, so after the loop the console and the enter/exit script both
            // hold GoalPlane2's goal, while Die links each plane to its own goal.
            consol.goalPlane = enterExit.planeGoal = goal;
        }

        var target = Obj("Target", x: -20, y: -10);
        Look(target, "Depot");
        Box(target, 2, true);
        var depot = target.AddComponent<BombDestructable>();
        depot.health = 2;
        depot.money = 5;
        // Level1's depot is only the console's goal; its goal flag is not set here, unlike
        // Level2's base.
        consol.goal = depot;

        // Both enemy types below share this one missile prefab. It follows the Player at speed 6
        // and turn 2 and explodes only on the Player tag.
        var missile = Prefab("EnemyMissile");
        Look(missile, "EnemyMissile");
        Box(missile, 0.4f, true);
        Follow(missile, "Player", 6, 2);
        Explode(missile, 1, false, "Player");
        var planes = new List<GameObject>();
        foreach (var type in new[] { "Hornet", "Kergus" })
        {
            var plane = Prefab(type, "EnemyPlane");
            Look(plane, type);
            // Kergus gets a 2 by 2 box, Hornet a 1 by 1.
            Box(plane, type == "Kergus" ? 2 : 1, true);
            var follow = Follow(plane, "Player", 4, 1.5f);
            follow.type = type;
            follow.animator = plane.AddComponent<Animator>();
            Die(plane, 2, 5);
            var shoot2 = plane.AddComponent<BasicShoot>();
            shoot2.Firepoint = FirePoint(plane, 0.6f);
            shoot2.projectile = missile;
            shoot2.timeBetweenShot = 4;
            var avoid = plane.AddComponent<SpeedCollisionAvoidance>();
            avoid.fly = follow;
            avoid.speedVariance = 2;
            avoid.elapsedTime = 1;
            if (type == "Kergus")
            {
                var speed = plane.AddComponent<AddaptiveSpeed>();
                speed.fly = follow;
                speed.minSpeed = 2;
                speed.maxSpeed = 6;
                speed.accRate = 50;
                speed.decRate = 50;
                speed.sharpTurn = 4;
                // The rear check is a child at local x -2.5, opposite the firepoint at +0.6, with
                // a 3 by 3 trigger. As a child it moves with the plane and is copied with the
                // prefab.
                var rear = Obj("RearCheck", plane.transform, -2.5f);
                Box(rear, 3, true);
                speed.rearCheck = rear.AddComponent<RearCheck>();
            }
            planes.Add(plane);
        }
        var hangar = Obj("PlaneHangar", x: 0, y: 40).AddComponent<PlaneHangar>();
        hangar.avaliblePlanes = planes;
        hangar.maxPlanes = 3;
        hangar.minTimeBetween = 3;
        hangar.probability = 1;

        Turret("EnemyTurret", null, 25, -5, false, Bullet("TurretBullet", "Untagged", false, "Player"));
    }

    /// <summary>
    /// amunition picks the role: true gives a 0.5 box that explodes on the Player tag, false a 6 by
    /// 6 box that explodes on FriendlyPlane. Each call also adds its own follow (speed 7, turn 3)
    /// to g, separate from the plane it is handed.
    /// </summary>
    static void Split(GameObject g, BasicPlaneFollow plane, GameObject boomSplit, float delay, bool amunition)
    {
        Look(g, "SplitMissile");
        Box(g, amunition ? 0.5f : 6, true);
        var split = g.AddComponent<DuodenarySplit>();
        split.plane = plane;
        split.boomSplit = boomSplit;
        split.delay = delay;
        split.amunition = amunition;
        split.missleExplode = Explode(g, 1, false, amunition ? "Player" : "FriendlyPlane");
        split.follow = Follow(g, "Player", 7, 3);
    }

    /// <summary>
    /// The FirePoint is g's only child, which is why Level2 reaches it with GetChild(0); adding a
    /// child ahead of it would change what that finds.
    /// </summary>
    static GameObject Laser(string name, float x, float y)
    {
        var g = Obj(name, x: x, y: y);
        Look(g, "LaserTurret");
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Animator>();
        FirePoint(g, 0, 0.6f);
        return g;
    }

    static GameObject Scenery(string name)
    {
        var g = Prefab(name);
        Look(g, name);
        return g;
    }

    public static void Level2()
    {
        Common("Bomb", "Circinae to pilot: a base guards the rail yard.", "Bomb it flat.", "Then land back on the Circinae.");

        var gun = player.AddComponent<BasicBeamGun>();
        gun.projectile = Bullet("Shot", "Missile", true, "EnemyPlane");
        gun.projectileSpeed = 20;
        gun.Fire = FirePoint(player, 0.5f);
        var bomber = player.AddComponent<Bomber>();
        bomber.maxBombs = 3;
        bomber.bombReload = 3;
        bomber.slider = bombBar;
        bomber.bombPrefab = Bomb();
        bomber.smokeLife = 2;

        var g = Obj("Base", x: 30, y: 30);
        Look(g, "Base");
        Box(g, 4, true);
        var goal = g.AddComponent<BombDestructable>();
        goal.goal = true;
        goal.health = 3;
        goal.money = 10;
        goal.arrow = arrow;
        goal.Circinae = circinae.transform;
        // The two buildings flank the base on its row, y 30, at x 27 and 33, and form its
        // destructible list.
        goal.destructible = new List<GameObject> { Obj("Building1", x: 27, y: 30), Obj("Building2", x: 33, y: 30) };
        goal.destructible.ForEach(b => Look(b, "Building"));
        // The base is the console's goal and the enter/exit script's bombGoal, and its transform
        // is the arrow's goal.
        consol.goal = enterExit.bombGoal = goal;
        arrow.goal = g.transform;
        // The console's goalPlane gets a disabled planeGoal on an empty object, so it refers to a
        // component even though this level's goal is the base.
        var planeGoal = Obj("PlaneGoal").AddComponent<planeGoal>();
        planeGoal.enabled = false;
        consol.goalPlane = planeGoal;

        // Both laser turrets share this beam prefab, which has ray set and hits only the Player
        // tag.
        var beam = Prefab("Beam", "Laser");
        Look(beam, "Beam");
        Box(beam, 1.5f, true);
        Explode(beam, 1, false, "Player").ray = true;
        g = Laser("LaserTurret", -20, 20);
        var laser = g.AddComponent<LaserTurret>();
        laser.turnSpeed = 100;
        laser.shootInterval = 4;
        laser.bulletLife = 1.5f;
        laser.bulletPrefab = beam;
        laser.firePoint = g.transform.GetChild(0);
        laser.animator = g.GetComponent<Animator>();
        g = Laser("CutOffTurret", 20, -20);
        var cutOff = g.AddComponent<LaserTurretCutOff>();
        cutOff.turnSpeed = 100;
        cutOff.shootInterval = 4;
        cutOff.bulletLife = 1.5f;
        cutOff.bulletPrefab = beam;
        cutOff.firePoint = g.transform.GetChild(0);
        cutOff.animator = g.GetComponent<Animator>();
        // framesAhead is the only setting the cut-off turret has beyond those it shares with the
        // first turret.
        cutOff.framesAhead = 5;

        var missile = Bullet("Missile", "Missile", false, "Player");
        var outIn = missile.AddComponent<OutInManuver>();
        outIn.tagToFollow = "Player";
        outIn.flySpeed = 5;
        outIn.turnSpeed = 2;
        outIn.swingInterval = 2;
        outIn.swing = 1;
        g = Obj("Launcher", x: 0, y: -30);
        Look(g, "Launcher");
        var launch = g.AddComponent<ShootLaunch>();
        launch.firePoint = FirePoint(g, 0.6f);
        launch.projectile = missile;
        launch.projectileSpeed = 1;
        launch.timeBetweenShot = 5;
        launch.bulletLife = 8;

        g = Obj("Scicily", x: -30, y: 0, tag: "EnemyPlane");
        Look(g, "Scicily");
        Box(g, 1, true);
        var scicily = g.AddComponent<ScicilyFollow>();
        scicily.tagToFollow = "Player";
        scicily.flySpeed = 5;
        scicily.turnSpeed = 2;
        scicily.sideDistance = 4;
        scicily.animator = g.AddComponent<Animator>();
        Die(g, 3, 15);

        // The pod's follow is disabled and has speed and turn 0. All three pod missiles receive it
        // as their plane.
        var pod = Prefab("Pod");
        var podFollow = Follow(pod, "Player", 0, 0);
        podFollow.enabled = false;
        // i runs -1, 0, 1, so three PodMissile children sit at local y -1, 0 and 1 under the pod,
        // each splitting into debris after a delay of 3.
        for (int i = -1; i <= 1; i++) Split(Obj("PodMissile", pod.transform, 0, i), podFollow, debrisPrefab, 3, true);
        g = Obj("Carrier", x: -40, y: -30, tag: "EnemyPlane");
        Look(g, "Carrier");
        Box(g, 2, false);
        // The carrier's split missile hangs one unit below it on a Mount child. Its plane is the
        // carrier's own follow (speed 2, turn 1), and it splits into the pod prefab built above.
        Split(Obj("SplitMissile", Obj("Mount", g.transform, 0, -1).transform), Follow(g, "Player", 2, 1), pod, 2, false);

        var rails = Obj("RailManager", tag: "RailManager").AddComponent<Railconnect>();
        rails.connectorPrefabH = Scenery("RailConnecter");
        rails.connectorPrefabV = Scenery("RailConnecter Variant");
        // The connectors get a BoxCollider2D at its default size, not through Box, so neither size
        // nor trigger is set here.
        rails.connectorPrefabH.AddComponent<BoxCollider2D>();
        rails.connectorPrefabV.AddComponent<BoxCollider2D>();
        var car = Scenery("Car");
        Box(car, 1, true);
        var drive = car.AddComponent<carDrive>();
        drive.flySpeed = 3;
        drive.turnSpeed = 2;
        var point = Prefab("Railpoint");
        var railpoint = point.AddComponent<Railpoint>();
        railpoint.renderer = Look(point, "Rail");
        railpoint.TR = new Sprite("TR");
        railpoint.TL = new Sprite("TL");
        railpoint.BR = new Sprite("BR");
        railpoint.BL = new Sprite("BL");
        Box(point, 0.8f, false);
        railpoint.probability = 2;
        railpoint.carProbability = 3;
        railpoint.possibleCars = new List<GameObject> { car };
        // Block(2, house) gives a block with two new SpawnObj entries and a prefab list holding
        // only the house.
        SpawnBlock Block(int count, GameObject prefab) => new SpawnBlock { objs = Enumerable.Range(0, count).Select(i => new SpawnObj()).ToArray(), prefabs = new List<GameObject> { prefab } };
        var blocks = new List<SpawnBlock> { Block(3, point), Block(3, Scenery("Rock")), Block(3, Scenery("Tree")), Block(2, Scenery("House")) };
        var spawner = Obj("TerrainSpawner").AddComponent<TerrainSpawner>();
        // Common keeps the camera only in a local, so the spawner reaches it through the player's
        // playerFly.
        spawner.cam = player.GetComponent<playerFly>().cam;
        spawner.enviroment = Obj("Environment").transform;
        spawner.SpawnDist = 4;
        spawner.possibleBlocks = blocks;
        // currentBlocks starts as an array of the four blocks of possibleBlocks, in the same
        // order.
        spawner.currentBlocks = blocks.ToArray();
    }
}
