/*
 * Adjusts a chasing plane's speed and turning on each physics step, based on its distance to the
 * followed object and on two trigger zones. It writes the results into the BasicPlaneFollow or
 * ScicilyFollow component it drives. Speed falls while the player is inside this object's trigger.
 * Turning switches to sharpTurn while RearCheck reports the player, and otherwise speed rises. The
 * speed is clamped to minSpeed..maxSpeed before it is written.
 */
using UnityEngine;

public class AddaptiveSpeed : MonoBehaviour
{
    public BasicPlaneFollow fly;
    public ScicilyFollow scicily;
    public RearCheck rearCheck;

    public float maxSpeed;
    public float minSpeed;

    public float accRate;
    public float decRate;

    public float sharpTurn;

    /// <summary>
    /// Set while a "Player"-tagged collider is inside this object's own trigger, and cleared when
    /// it leaves.
    /// </summary>
    private bool following;

    private float speed;

    private float dist;

    private Transform player;

    /// <summary>
    /// Turn speed read once in Start, so it can be restored after a sharp turn ends.
    /// </summary>
    private float baseTurnSpeed;

    private bool sicily;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(fly.tagToFollow).transform;
        if (!sicily)
        {
            baseTurnSpeed = fly.turnSpeed;
        }
        else
        {
            baseTurnSpeed = scicily.turnSpeed;
        }
    }

    void FixedUpdate()
    {
        dist = Vector2.Distance(transform.position, player.position);
        // Scales the distance down so the rates stay small. For example, 300 units gives 3, so
        // with accRate 2 the speed grows by 6 per second.
        dist /= 100;
        if (following)
        {
            speed -= decRate * dist * Time.deltaTime;
            if (!sicily)
            {
                fly.turnSpeed = baseTurnSpeed;
            }
            else
            {
                scicily.turnSpeed = baseTurnSpeed;
            }
        }
        else if (rearCheck.activated)
        {
            // Speed is left unchanged while only the rear check is active.
            if (!sicily)
            {
                fly.turnSpeed = sharpTurn;
            }
            else
            {
                scicily.turnSpeed = sharpTurn;
            }
        }
        else
        {
            speed += accRate * dist * Time.deltaTime;
            if (!sicily)
            {
                fly.turnSpeed = baseTurnSpeed;
            }
            else
            {
                scicily.turnSpeed = baseTurnSpeed;
            }
        }

        speed = Mathf.Clamp(speed, minSpeed, maxSpeed);

        if (!sicily)
        {
            fly.flySpeed = speed;
        }
        else
        {
            scicily.flySpeed = speed;
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            following = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            following = false;
        }
    }
}
