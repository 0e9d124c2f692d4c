/*
 * Holds upgrade multipliers and money in static fields, so every DataHolder instance reads and
 * writes the same values. SetValue and GetValue handle only "damage", "flySpeed" and "turnSpeed".
 */
using UnityEngine;

public class DataHolder : MonoBehaviour
{

    public static float money;

    public static float gunDamageMult = 1;
    public static float turnSpeedMult = 1;
    public static float maxFlySpeedMult = 1;
    public static float maxHealth = 1;
    public static float healRateMult = 1;
    public static float bombReloadMult = 1;

    public void SetValue(string valueName, float percent)
    {
        Debug.Log(valueName + ", " + percent);
        if(valueName == "damage")
        {
            // Percentages add up: calling SetValue("damage", 10) twice takes the multiplier from 1
            // to 1.2.
            gunDamageMult += percent /100;
        }else if(valueName == "flySpeed")
        {
            maxFlySpeedMult += percent / 100;
        }else if (valueName == "turnSpeed")
        {
            turnSpeedMult += percent / 100;
        }
    }

    public void ChangeMoney(float change)
    {
        money += change;
    }

    public float GetMoney()
    {
        return money;
    }

    public float GetValue(string type)
    {
        if(type == "damage")
        {
            return gunDamageMult;
        }else if( type == "flySpeed")
        {
            return maxFlySpeedMult;
        }else if( type == "turnSpeed" )
        {
            return turnSpeedMult;
        }
        // Unknown names yield 0, not the neutral 1.
        return 0;
    }
}
