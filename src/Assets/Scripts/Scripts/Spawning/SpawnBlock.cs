/*
 * Asset describing a terrain block: its grid origin, a prefab pool, and object slots that
 * TerrainSpawner fills with random positions and prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewBlock", menuName = "Block")]
public class SpawnBlock : ScriptableObject
{
    public SpawnObj[] objs;
    public Vector2 blockOrigin;
    public List<GameObject> prefabs;
}

[System.Serializable]
public class SpawnObj
{
    public Vector2 pos;
    public GameObject prefab;
    public int id;
}
