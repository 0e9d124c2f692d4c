/*
 * Drives a car along the rail points in Railconnect. Awake aims at the nearest registered point.
 * Each time the car enters a Railpoint trigger, the current target is marked visited, and the next
 * target is the nearest unvisited point that shares an x or y with it. FixedUpdate steers toward
 * the target with a slerped rotation and moves along local right.
 */
using System.Collections.Generic;
using UnityEngine;

public class carDrive : MonoBehaviour
{
    public float flySpeed;
    public float turnSpeed;

    private Vector3 target;

    private Railconnect railManager;

    public List<Vector2> PastPoints;
    private Vector2 lastTarget;

    public List<Vector2> possiblePoints;

    public bool secondFind;
    public bool foundRoad;
    private void Awake()
    {
        railManager = GameObject.FindGameObjectWithTag("RailManager").GetComponent<Railconnect>();
        // (0,0) is seeded as visited, so a rail point at the origin is never picked by
        // FindNewTarget.
        PastPoints.Add(new Vector2(0, 0));
        foundRoad = false;
        // Runs in Awake. A car created from Railpoint.Awake checks the points before that
        // Railpoint's Start adds its own, so its spawn point is not a candidate.
        defaultFindTarget();
    }

    private void FixedUpdate()
    {
        Vector3 turnCalc = target - this.transform.position;
        Quaternion q = Quaternion.AngleAxis(Mathf.Atan2(turnCalc.y, turnCalc.x) * Mathf.Rad2Deg, this.transform.forward);
        this.transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * turnSpeed);

        this.transform.Translate(Vector3.right * flySpeed * Time.deltaTime);
    }

    void FindNewTarget()
    {
        float dist = Mathf.Infinity;
        Vector2 bestTarget = new Vector2(0,0);
        Vector2 currentPos = transform.position;

        if(foundRoad == true)
        {
            foreach (Vector2 point in railManager.points)
            {
                // Keeps points on the target's row or column. With target (10,5), points (10,0)
                // and (20,5) qualify and (3,7) does not.
                if ((point.x == target.x || point.y == target.y) && !PastPoints.Contains(point))
                {
                    possiblePoints.Add(point);
                }
            }
            if (possiblePoints.Count != 0 || possiblePoints == null)
            {
                bool picked = false;

                foreach (Vector2 point in possiblePoints)
                {
                    // Among the candidates, the nearest to the car's current position wins, not
                    // the nearest to the old target.
                    float d = (point - currentPos).sqrMagnitude;

                    if (d < dist && !PastPoints.Contains(point))
                    {
                        dist = d;
                        bestTarget = point;
                        lastTarget = target;
                        target = bestTarget;
                        picked = true;

                    }
                }

                // If nothing is picked, the target stays and the candidates remain in
                // possiblePoints for the next call.
                if (picked)
                {
                    possiblePoints.Clear();
                }
            }
        }
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Railpoint>() != null)
        {
            PastPoints.Add(target);
            // secondFind is set only when defaultFindTarget found a point. With an empty rail, the
            // car keeps heading for the origin and never starts choosing.
            if (secondFind == true)
            {
                foundRoad = true;
                FindNewTarget();
            }
        }
    }
    
    void defaultFindTarget()
    {
        float dist = Mathf.Infinity;
        Vector2 bestTarget = new Vector2(0, 0);
        Vector2 currentPos = transform.position;

        foreach(Vector2 point in railManager.points)
        {
            float d = (point - currentPos).sqrMagnitude;

            if(d < dist)
            {
                dist = d;
                bestTarget = point;
                lastTarget = target;
                target = bestTarget;
                secondFind = true;

            }
        }
    }
}
