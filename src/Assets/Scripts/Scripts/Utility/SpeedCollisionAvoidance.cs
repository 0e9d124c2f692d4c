/*
 * When a Missile-tagged collider enters, sets the plane's speed to a random value from baseSpeed
 * to baseSpeed plus speedVariance, and restores baseSpeed after elapsedTime seconds.
 */
using UnityEngine;

public class SpeedCollisionAvoidance : MonoBehaviour
{
    public BasicPlaneFollow fly;
    public float speedVariance;
    public float elapsedTime;
    private float baseSpeed;
    float timer;
    bool slowed;
    void Start()
    {
        baseSpeed = fly.flySpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (slowed)
        {
            timer += Time.deltaTime;
        }
        // Further hits while the speed is changed re-roll it but do not restart the timer.
        if (timer >= elapsedTime)
        {
            fly.flySpeed = baseSpeed;
            slowed = false;
            timer = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Missile")
        {
            fly.flySpeed = Random.Range(baseSpeed, baseSpeed + speedVariance);
            slowed = true;
        }
    }
}
