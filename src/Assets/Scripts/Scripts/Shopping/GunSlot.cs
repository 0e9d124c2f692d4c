/*
 * Asset pairing a gun mount transform with the gun levels allowed there.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewSlotData", menuName = "SlotData")]
public class GunSlot : ScriptableObject
{
    public List<int> possibleGunLevels;
    public Transform gunTransform;
}
