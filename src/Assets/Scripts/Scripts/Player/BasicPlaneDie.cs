/*
 * Tracks an enemy plane's health and regenerates 1 point per healTime seconds while it takes no
 * damage. The hit that takes health below 1 plays the death effect, notifies the goal, pays value
 * to the MoneyManager and destroys the plane.
 */
using UnityEngine;

public class BasicPlaneDie : MonoBehaviour
{
    public float health;
    public float maxHealth;
    public GameObject deathEffect;
    public float healTime;
    float timer;
    public float value;
    public planeGoal goal;

    private void Update()
    {
        if(timer > healTime)
        {
            timer = 0;
            if(health < maxHealth) {
                health++;
            }
        }
        timer += Time.deltaTime;
    }
    public void ChangeHealth(float amount)
    {
        timer = 0;
        health += amount;
        // Only the hit that crosses below 1 counts: health 3 hit for -5 dies, while a later hit
        // starting from -2 does not pay again.
        if (health < 1 && health - amount >= 1)
        {
            if (deathEffect != null)
            {
                Destroy(Instantiate(deathEffect, transform.position, transform.rotation), 2);
            }
            if (goal != null)
            {
                goal.loadPlane();
            }
               
            GameObject.FindGameObjectWithTag("MoneyManager").GetComponent<MoneyManager>().ChangeMoney(value);
            Destroy(gameObject);
        }
    }
}
