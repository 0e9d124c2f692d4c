/*
 * Flies toward a point beside the followed object rather than at it, and switches to the other
 * side when a "Laser"-tagged trigger hits. Speed and turn rate are public so AddaptiveSpeed can
 * change them on each step.
 */
using UnityEngine;

public class ScicilyFollow : MonoBehaviour
{
    public float flySpeed;
    public float turnSpeed;
    private GameObject player;
    public string tagToFollow;
    public Animator animator;

    private Vector3 target;
    public float sideDistance;

    private float side;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(tagToFollow);
        animator.SetInteger("type", 4);
        // Integer Random.Range(0, 2) returns 0 or 1, so each side is equally likely.
        if(Random.Range(0,2) == 1)
        {
            side = 1;
        }else
        {
            side = -1;
        }
    }

    void FixedUpdate()
    {
        target = player.transform.position;
        // Offsets along the followed object's up by sideDistance times ±1. With sideDistance 4 and
        // side -1, the point is 4 units below the player in its own frame.
        target += player.transform.up * sideDistance * side;
        Vector3 turnCalc = target - this.transform.position;
        Quaternion q = Quaternion.AngleAxis(Mathf.Atan2(turnCalc.y, turnCalc.x) * Mathf.Rad2Deg, this.transform.forward);
        // Slerp by deltaTime × turnSpeed closes part of the angle on each step instead of
        // snapping, so turnSpeed sets how tight the curve is. Movement is along local right.
        this.transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * turnSpeed);

        this.transform.Translate(Vector3.right * flySpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Laser")
        {
            SwitchSides();
        }
    }
    public void SwitchSides()
    {
        if(side == 1)
        {
            side = -1;
        }
        else
        {
            side = 1;
        }
    }
}
