/*
 * Holds the player's health and mirrors it on a slider. changeHealth adds an amount capped at
 * maxHealth, and Update restores 1 point every repairTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDie : MonoBehaviour
{
    public Slider healthBar;
    public float maxHealth;
    public float currentHealth;
    public float repairTime;
    private float timer;
    void Start()
    {
        healthBar.maxValue = maxHealth;
        ResetHealth();
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if(timer > repairTime)
        {
            timer = 0;
            changeHealth(1);
        }
    }

    public void changeHealth(float amount)
    {
        // Only the top is clamped, so damage can push health below zero.
        currentHealth = Mathf.Min(currentHealth + amount, maxHealth);
        healthBar.value = currentHealth;
    }
    public void ResetHealth()
    {
        currentHealth = maxHealth;
        healthBar.value = currentHealth;
    }
}
