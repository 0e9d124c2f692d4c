/*
 * Checks the level-two world generation: terrain blocks filled around the pointer, and rail points
 * that snap into a path of alternating straight runs. It also checks the connectors that join the
 * runs, the corner sprites, and cars driving along the path. The rails and railpoint fields are
 * static so that Rails and Point can share the RailManager and the modified railpoint prefab
 * within a test. Rails sets both fields again in each test that uses them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    static Railconnect rails;
    static Railpoint railpoint;

    // Level 2 with the terrain stopped, and rail points that are always kept and bring no car.
    static void Rails()
    {
        Host.Load(4);
        var spawner = Get<TerrainSpawner>("TerrainSpawner");
        spawner.enabled = false;
        // Changing the prefab's fields changes every later copy made by Point.
        railpoint = spawner.possibleBlocks[0].prefabs[0].GetComponent<Railpoint>();
        railpoint.probability = 1;
        railpoint.carProbability = 1000;
        rails = Get<Railconnect>("RailManager");
        // Starting from lastPoint (0,0) on the vertical axis, these points snap to (0,10), (12,10)
        // and (12,25).
        Point(3, 10);
        Point(12, 14);
        Point(15, 25);
    }

    static GameObject Point(float x, float y)
    {
        var point = Object.Instantiate(railpoint.gameObject, new Vector3(x, y, 0), Quaternion.identity);
        // The wait lets the new point's start-up logic run before the next point is made.
        Play("wait 0.1");
        return point;
    }

    [Fact]
    public void TerrainFillsEachBlockAroundThePointerOnceWithObjectsOfEveryBlock()
    {
        Host.Load(4);
        // With the pointer at the centre, at least 8 objects lie within 50 of the origin on each
        // axis, and another second adds none.
        Play("mouse 400 300", "wait 0.5");
        var environment = Find("Environment").transform;
        int count = environment.childCount;
        Assert.True(count >= 8);
        for (int i = 0; i < count; i++)
        {
            Vector3 p = environment.GetChild(i).position;
            Assert.InRange(p.x, -50, 50);
            Assert.InRange(p.y, -50, 50);
        }
        Play("wait 1");
        Assert.Equal(count, environment.childCount);
        // Visiting all four corners places at least one house.
        foreach (var corner in new[] { "mouse 0 0", "mouse 800 0", "mouse 800 600", "mouse 0 600" }) Play(corner, "wait 0.3");
        Assert.True(Count("House") > 0);
        // The frame after a jump across the screen places its four blocks around the new point.
        Play("mouse 800 0", "wait 0.02");
        var origins = Get<TerrainSpawner>("TerrainSpawner").currentBlocks.Select(b => b.blockOrigin).ToList();
        // Right after the jump, the current block origins span at most 50 on each axis.
        Assert.InRange(origins.Max(o => o.x) - origins.Min(o => o.x), 0, 50);
        Assert.InRange(origins.Max(o => o.y) - origins.Min(o => o.y), 0, 50);
    }

    [Fact]
    public void RailPointsAlternateAxesJoinByConnectorsAndTakeTheirCornerSprites()
    {
        Rails();
        Assert.Equal(new[] { new Vector2(0, 10), new Vector2(12, 10), new Vector2(12, 25) }, rails.points);
        var connectors = Engine.Live().Where(g => g.name.StartsWith("RailConnecter")).Select(g => g.GetComponent<BoxCollider2D>().size);
        // Each connector's length is the gap less 1: 12 across gives 11, and 15 up gives 14.
        Assert.Equal(new[] { new Vector2(11, 1), new Vector2(1, 14) }, connectors);
        // A fourth point gives the first three points corner sprites and leaves the end as a plain
        // rail. A point at (5,10) adds nothing.
        Point(5, 30);
        var sprites = Engine.Live().Where(g => g.name == "Railpoint").Select(g => g.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "BR", "TL", "BL", "Rail" }, sprites);
        Point(5, 10);
        Assert.Equal(4, Count("Railpoint"));
        railpoint.probability = 1000;
        // At probability 1000 a new point destroys itself, which Unity's == null reports. At
        // carProbability 1 the next point brings a car.
        Assert.True(Point(40, 40) == null);
        railpoint.probability = 1;
        railpoint.carProbability = 1;
        Point(40, 40);
        Assert.Equal(1, Count("Car"));
    }

    [Fact]
    public void CarsDriveToTheNearestPointThenOnToTheNextInLinePastACorner()
    {
        Rails();
        // A car starting at (-2,6) records (0,0) first, then follows the path through both
        // corners.
        var car = Object.Instantiate(railpoint.possibleCars[0], new Vector3(-2, 6, 0), Quaternion.identity).GetComponent<carDrive>();
        Play("wait 25");
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 10), new Vector2(12, 10), new Vector2(12, 25) }, car.PastPoints.GetRange(0, 4));
    }
}
