/*
 * Tracks goal planes in a static list shared by all instances, and each one points the SonarArrow
 * at itself in Start. loadPlane completes the goal when multiplePlanes is off or this is the last
 * plane listed. Completion points the arrow at Circinae, sets both destroyed flags and empties the
 * list; otherwise loadPlane just removes this plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class planeGoal : MonoBehaviour
{
    static List<GameObject> planes = new List<GameObject>();
    public PlayerEnterExit enterExit;
    public SonarArrow arrow;
    public Transform Circinae;
    public bool planeDestroyed;
    public bool multiplePlanes;
    // Start is called before the first frame update
    void Start()
    {
        arrow.goal = this.transform;
        planes.Add(this.gameObject);
        Debug.Log(planes.Count);
    }

    public void loadPlane()
    {
        // With three planes and multiplePlanes set, the first two calls remove entries and the
        // third finishes the goal.
        if (!multiplePlanes || planes.Count == 1)
        {
            arrow.goal = Circinae;
            planeDestroyed = true;
            enterExit.planeDestroyed = true;
            planes.Clear();
        }
        else
        {
            planes.Remove(this.gameObject);
        }
    }
}
