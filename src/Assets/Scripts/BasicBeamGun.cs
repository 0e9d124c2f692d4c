/*
 * On each left click, spawns a projectile at Fire with the gun's rotation, sends it along the
 * gun's right direction at projectileSpeed, and destroys it after five seconds.
 */
using UnityEngine;

public class BasicBeamGun : MonoBehaviour
{
    public GameObject projectile;
    public float projectileSpeed;
    public Transform Fire;
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject newBullet = Instantiate(projectile, Fire.position, transform.rotation);
            newBullet.GetComponent<Rigidbody2D>().velocity = transform.right * projectileSpeed;
            Destroy(newBullet, 5);
        }
    }
}
