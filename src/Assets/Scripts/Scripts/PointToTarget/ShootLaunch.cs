/*
 * Fires projectile from firePoint every timeBetweenShot seconds and destroys it after bulletLife
 * seconds. The spawn rotation comes from firePoint, while the velocity is this object's right axis
 * times projectileSpeed.
 */
using UnityEngine;

public class ShootLaunch : MonoBehaviour
{
    public Transform firePoint;
    public GameObject projectile;
    public float projectileSpeed;
    public float timeBetweenShot;
    public float bulletLife;
    float timer;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= timeBetweenShot)
        {
            timer = 0f;
            GameObject missile = Instantiate(projectile, firePoint.position, firePoint.rotation);
            missile.GetComponent<Rigidbody2D>().velocity = (transform.right * projectileSpeed);
            Destroy(missile, bulletLife);
        }
    }
}
