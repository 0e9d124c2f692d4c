/*
 * Asset holding a plane's artwork sprite and agility value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewPlaneData", menuName = "PlaneData")]
public class PlaneSlotData : ScriptableObject
{
    public Sprite artwork;
    public float agility;
}
