/*
 * Turns a turret toward the "Player"-tagged object and fires a beam every shootInterval seconds.
 * The beam reaches past the target and stays for bulletLife seconds. While a beam is active, the
 * turret stops rotating and the animator's "shooting" flag is set. The shoot coroutine clears both
 * when it destroys the beam.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserTurret : MonoBehaviour
{
    public float turnSpeed;
    private GameObject target;
    public float shootInterval;
    public GameObject bulletPrefab;
    public float bulletLife = 5;
    public Transform firePoint;
    private float timer;
    public bool shooting;
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        timer = 0;
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            if (shooting == false)
            {
                Vector2 lookDir = target.transform.position - this.transform.position;
                lookDir.Normalize();
                // The sign of this z turns transform.up toward the player, and it is zero when the
                // player is straight ahead.
                float rotateAmount = Vector3.Cross(lookDir, -this.transform.up).z;
                this.gameObject.GetComponent<Rigidbody2D>().angularVelocity = rotateAmount * turnSpeed;
            }
            else
            {
                this.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
            }

            // The timer keeps counting while a beam is active; only shoot resets it.
            timer += Time.deltaTime;
            if(timer > shootInterval)
            {
                // shoot resets the timer before its first yield. The next step therefore no longer
                // exceeds shootInterval, and only one coroutine starts per interval.
                StartCoroutine(shoot());
            }
        }
    }

    IEnumerator shoot()
    {
        shooting = true;
        animator.SetBool("shooting", true);
        float distance = Vector2.Distance(target.transform.position, transform.position);
        timer = 0;
        GameObject beam = Instantiate(bulletPrefab, firePoint.position, this.transform.rotation, this.transform);
        
        // Length is measured at fire time: a target 20 units away gives a beam 120 long, with the
        // collider sized to match.
        beam.GetComponent<SpriteRenderer>().size = new Vector2(1.5f, distance + 100);
        BoxCollider2D beamCol = beam.GetComponent<BoxCollider2D>();
        beamCol.size = new Vector2(beamCol.size.x, distance + 100);

        yield return new WaitForSeconds(bulletLife);

        shooting = false;
        animator.SetBool("shooting", false);
        Destroy(beam);
    }
}
