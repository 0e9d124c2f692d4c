/*
 * Sets activated while a "Player"-tagged collider is inside this trigger and clears it when one
 * leaves. AddaptiveSpeed reads the flag to choose sharp turning.
 */
using UnityEngine;

public class RearCheck : MonoBehaviour
{
    public bool activated;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            activated = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            activated = false;
        }
    }

    public bool Check()
    {
        return activated;
    }
}
