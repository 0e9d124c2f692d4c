/*
 * Spawns projectile at Firepoint every timeBetweenShot seconds, using this object's rotation; the
 * timer resets to zero, dropping any overshoot.
 */
using UnityEngine;

public class BasicShoot : MonoBehaviour
{
    public Transform Firepoint;
    public GameObject projectile;
    public float timeBetweenShot;
    float timer;
    void Update()
    {
        timer += Time.deltaTime;
        if(timer >= timeBetweenShot)
        {
            Instantiate(projectile, Firepoint.position, transform.rotation);
            timer = 0f;
        }
    }
}
