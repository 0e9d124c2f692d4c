/*
 * Flies a plane along its local right axis while turning it toward the object tagged tagToFollow,
 * or away from it when inverted, and sets an animator type for the named plane kind.
 */
using UnityEngine;

public class BasicPlaneFollow : MonoBehaviour
{
    public float flySpeed;
    public float turnSpeed;
    private GameObject player;
    public string tagToFollow;
    public bool inverted;

    public string type;
    public Animator animator;

    public bool randomSpeed;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(tagToFollow);
        // Hornet, Kergus and Fardin map to animator types 1, 2 and 3; any other name leaves the
        // parameter unchanged.
        if(type == "Hornet")
        {
            animator.SetInteger("type", 1);
        }
        if (type == "Kergus")
        {
            animator.SetInteger("type", 2);
        }
        if (type == "Fardin")
        {
            animator.SetInteger("type", 3);
        }
        if (randomSpeed)
        {
            flySpeed = Random.Range(flySpeed - .5f, flySpeed + .5f);
        }
    }

    private void FixedUpdate()
    {
        Vector3 direction = player.transform.position - transform.position;
        if (inverted)
        {
            direction *= -1;
        }
        Quaternion toRotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, transform.forward);
        // Each step, Slerp turns the fraction deltaTime × turnSpeed of the remaining angle, so the
        // turn eases out near the target.
        transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * turnSpeed);
        transform.Translate(Vector3.right * flySpeed * Time.deltaTime);
    }
}
