/*
 * Collects rail points in order. As each point after the first is added, it spawns a connector
 * sprite with a matching collider between that point and the previous one. carDrive reads points
 * to steer along the rail.
 */
using System.Collections.Generic;
using UnityEngine;

public class Railconnect : MonoBehaviour
{

    public List<Vector2> points;
    public GameObject connectorPrefabH;
    public GameObject connectorPrefabV;

    public void AddPoint(Vector2 pos)
    {
        points.Add(pos);
        
        

        // The first point has no predecessor, so it is only stored.
        if (points.Count != 1)
        {
            Vector2 pos1 = points[points.Count - 1];
            Vector2 pos2 = points[points.Count - 2];

            Vector2 midPoint = new Vector2(pos1.x + pos2.x, pos1.y + pos2.y);//calculating midpoint
            midPoint = new Vector2(midPoint.x / 2, midPoint.y / 2);
            float dist = Vector2.Distance(pos1, pos2);
            SpriteRenderer SR;
            // Equal y means a horizontal segment. Any other pair gets the vertical connector,
            // which fits because Railpoint aligns each point with the last one on one axis.
            if (pos1.y == pos2.y)
            {
                GameObject Connector = Instantiate(connectorPrefabH, midPoint, this.transform.rotation, this.transform);
                SR = Connector.GetComponent<SpriteRenderer>();
                BoxCollider2D boxCol = Connector.GetComponent<BoxCollider2D>();
                // One unit shorter than the gap: points (0,0) and (10,0) give a 9 × 1 connector
                // centred at (5,0).
                SR.size = new Vector2(dist - 1, 1);
                boxCol.size = new Vector2(dist - 1, 1);
            }
            else
            {
                GameObject Connector = Instantiate(connectorPrefabV, midPoint, this.transform.rotation, this.transform);
                SR = Connector.GetComponent<SpriteRenderer>();
                BoxCollider2D boxCol = Connector.GetComponent<BoxCollider2D>();
                SR.size = new Vector2(1, dist - 1);
                boxCol.size = new Vector2(1, dist - 1);
            }
            
        }
    }

}
