/*
 * Steers a Rigidbody2D toward target by setting its angular velocity from the cross product of the
 * target direction and the negated up vector, while moving along local up.
 */
using UnityEngine;

public class BasicPlaneFollow2 : MonoBehaviour
{
    public Transform target;
    public float turnSpeed;
    public float flySpeed;
    public bool inverted;

    // Update is called once per frame
    void FixedUpdate()
    {
        Vector2 direction = target.transform.position - transform.position;
        direction.Normalize();
        if (this.inverted)
        {
            direction = -direction;
        }
        // With up at (0,1) and the target to the right, z is -1, which gives a clockwise turn.
        float rotateAmount = Vector3.Cross(direction, -transform.up).z;
        gameObject.GetComponent<Rigidbody2D>().angularVelocity = rotateAmount * turnSpeed;
        transform.Translate(Vector3.up * flySpeed * Time.deltaTime);
    }
}
