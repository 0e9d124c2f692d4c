/*
 * Steers a missile toward the object tagged tagToFollow, alternating between homing in and veering
 * away. Update flips swing between 1 and -1 on a timer, and FixedUpdate multiplies the aim vector
 * by swing, so -1 points the missile directly away.
 */
using UnityEngine;

public class OutInManuver : MonoBehaviour
{
    public float flySpeed;
    public float turnSpeed;
    private GameObject player;
    private float timer;
    private float swingTime;
    public float swingInterval;
    public float swing;
    public string tagToFollow;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag(tagToFollow);
    }

    private void FixedUpdate()
    {
        Vector3 direction = player.transform.position - transform.position;
        direction *= swing;
        Quaternion toRotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * turnSpeed);
        transform.Translate(Vector3.right * flySpeed * Time.deltaTime);
    }

    private void Update()
    {
        timer += Time.deltaTime ;
        // swingTime starts at 0, so the first frame switches phase; with swingInterval 3, the
        // missile homes for 3 s, then turns away for 1 s.
        if (timer >= swingTime)
        {
            if(swing == 1)
            {
                swing = -1;
                swingTime = 1;
            }
            else
            {
                swing = 1;
                swingTime = swingInterval;
            }
            timer = 0;
        }

    }
}
