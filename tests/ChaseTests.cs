using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChaseTests
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BasicPlaneFollowTurnsTowardItsTargetOrAway(bool inverted)
    {
        BasicPlaneFollow plane = null;
        Engine.scenes.Add(() =>
        {
            new GameObject("Target") { tag = "Player" }.transform.position = new Vector3(0, 10, 0);
            plane = new GameObject("Plane").AddComponent<BasicPlaneFollow>();
            plane.tagToFollow = "Player";
            plane.flySpeed = 3;
            plane.turnSpeed = 2;
            plane.inverted = inverted;
        });
        Engine.LoadScene(Engine.scenes.Count - 1);
        Engine.Run(3);
        float distance = Vector3.Distance(plane.transform.position, new Vector3(0, 10, 0));
        if (inverted) Assert.True(distance > 12);
        else Assert.True(distance < 3);
    }
}
