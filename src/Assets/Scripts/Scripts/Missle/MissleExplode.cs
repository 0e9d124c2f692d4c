/*
 * Applies a projectile's damage to colliding objects whose tag is in targets. Player-fired shots
 * have their damage scaled by the DataHolder "damage" multiplier. Non-ray projectiles spawn an
 * explosion effect and destroy themselves on the first hit, while ray projectiles persist and
 * damage every target they pass through.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissleExplode : MonoBehaviour
{
    public List<string> targets;
    public GameObject boomEffect;
    public float damage;
    public bool goodGuy;
    public DataHolder dataManager;
    public bool ray;
    private void Start()
    {
        dataManager = GameObject.FindGameObjectWithTag("DataHolder").GetComponent<DataHolder>();
        if (goodGuy)
        {
            damage *= dataManager.GetValue("damage");
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (targets.Contains(collision.gameObject.tag))
        {
            if (!ray)
            {
                Destroy(Instantiate(boomEffect, transform.position, transform.rotation), 2);
                // Destroy is deferred to the end of the frame, so the damage below is still
                // applied.
                Destroy(gameObject);
            }


            if (collision.gameObject.tag == "Player")
            {
                collision.gameObject.GetComponent<PlayerDie>().changeHealth(-damage);
            }

            if (collision.gameObject.tag == "EnemyPlane")
            {
                BasicPlaneDie plane;
                collision.gameObject.TryGetComponent(out plane);
                if (plane != null)
                {
                    plane.ChangeHealth(-damage);
                }
            }
        }
    }
}
