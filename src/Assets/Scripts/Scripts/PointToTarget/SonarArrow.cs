/*
 * Keeps an arrow on the player and rotates its Rigidbody2D toward goal, switching to circinae once
 * goal is destroyed. It uses the same cross-product steering as BasicPlaneFollow2.
 */
using UnityEngine;

public class SonarArrow : MonoBehaviour
{
    public Transform goal;
    public Transform player;
    public Transform circinae;
    public float rotSpeed;
    public Rigidbody2D rb;
    // Update is called once per frame
    void Update()
    {
        if (goal == null)
        {
            goal = circinae;
        }
        Vector2 direction = goal.position - transform.position;
        direction.Normalize();
        float rotateAmount = Vector3.Cross(direction, -transform.up).z;
        transform.position = player.position;
        rb.angularVelocity = rotateAmount * rotSpeed;
    }
}
