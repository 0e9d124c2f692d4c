/*
 * Asset holding a gun's prefab and mount transform, created from the GunData menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewGun", menuName = "GunData")]
public class GunData : ScriptableObject
{
    public Transform pos;
    public GameObject prefab;
}
