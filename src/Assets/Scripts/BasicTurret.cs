/*
 * Rotates a turret toward a target through its Rigidbody2D and fires bullets on a timer. Enemy
 * turrets lock onto the "Player"-tagged object once in Start. Player turrets pick the nearest
 * "EnemyPlane" again on every physics step. With no target, the turret neither turns nor fires.
 */
using UnityEngine;

public class BasicTurret : MonoBehaviour
{
    public float turnSpeed;
    private GameObject target;
    public float shootInterval;
    public GameObject bulletPrefab;
    public float bulletLife = 5;
    public float projectileSpeed;
    public Transform firePoint;
    private float timer;
    public bool PlayerTurret;
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerTurret)
        {
            target = GameObject.FindGameObjectWithTag("Player");
        }
        // Integer division: Random.Range(10, 100) gives 10..99, so the timer starts between -1 and
        // -9 and turrets fire their first shots at staggered times.
        timer = Random.Range(10, 100) / -10;
    }

    void FixedUpdate()
    {
        if(PlayerTurret == true)
        {
            findNearestEnemy();
        }
        if (target != null)
        {
            shoot();
        }
    }

    void findNearestEnemy()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyPlane");
        float distToTarget = Mathf.Infinity;
        GameObject bestTarget = null;

        foreach (GameObject enemy in enemies)
        {
            Vector3 diff = enemy.transform.position - gameObject.transform.position;
            // Squared distance is enough for comparing and avoids a square root. With no enemies,
            // the target becomes null.
            float d = diff.sqrMagnitude;

            if(d < distToTarget)
            {
                distToTarget = d;
                bestTarget = enemy;
            }
        }

        target = bestTarget;
    }

    void shoot()
    {
        Vector2 lookDir = target.transform.position - this.transform.position;
        lookDir.Normalize();
        // The cross product's z is the sine of the angle between the target direction and the
        // turret's down. Its sign turns transform.up toward the target, and it is zero when the
        // target is straight ahead.
        float rotateAmount = Vector3.Cross(lookDir, -this.transform.up).z;
        this.gameObject.GetComponent<Rigidbody2D>().angularVelocity = rotateAmount * turnSpeed;

        timer += Time.deltaTime;
        if (timer > shootInterval)
        {
            timer = 0;
            GameObject bullet = Instantiate(bulletPrefab, firePoint.position, this.transform.rotation, this.transform);
            bullet.GetComponent<Rigidbody2D>().velocity = transform.up * projectileSpeed * Time.deltaTime;
            Destroy(bullet, bulletLife);
        }
    }
}
