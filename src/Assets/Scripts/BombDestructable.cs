/*
 * Takes damage from "Bomb"-tagged triggers and pays money through the MoneyManager on every hit.
 * When health reaches zero, a plain target destroys itself. A goal target stays, points the
 * SonarArrow at Circinae, sets baseDestroyed (which Consol reads), and destroys every object in
 * destructible.
 */
using System.Collections.Generic;
using UnityEngine;

public class BombDestructable : MonoBehaviour
{
    public float health = 1;
    public bool goal;
    public SonarArrow arrow;
    public Transform Circinae;
    public bool baseDestroyed;

    public List<GameObject> destructible;

    public int money;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Bomb")
        {
            health--;
            GameObject.FindGameObjectWithTag("MoneyManager").GetComponent<MoneyManager>().ChangeMoney(money);
            if(health == 0)
            {
                if(goal == false)
                {
                    Destroy(this.gameObject);
                }
                else
                {
                    Debug.Log("Load Upgrade screen");
                    arrow.goal = Circinae;
                    baseDestroyed = true;
                    foreach(GameObject obj in destructible)
                    {
                        Destroy(obj);
                    }
                }
            }
        }
    }
}
