/*
 * Fills the world with terrain ahead of the cursor. Each frame it picks four random block assets
 * and places them on the 2×2 grid of 50-unit cells around a point beyond the cursor. Any cell not
 * already in pastBlocks is instantiated under enviroment. currentBlocks must hold at least four
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainSpawner : MonoBehaviour
{
    public List<SpawnBlock> possibleBlocks;
    public SpawnBlock[] currentBlocks;
    public List<Vector2> pastBlocks;
    public Camera cam;
    public float SpawnDist;
    public Transform enviroment;

    private void Update()
    {
        for (int i = 0; i <= 3; ++i)
        {
            // A block asset drawn twice shares one blockOrigin, so the later slot's origin wins.
            currentBlocks[i] = possibleBlocks[Random.Range(0, possibleBlocks.Count)];

        }
        RoundPos();

        for (int i = 0; i <= 3; ++i)
        {
            if (!pastBlocks.Contains(currentBlocks[i].blockOrigin))
            {
                createBlock(currentBlocks[i]);
                pastBlocks.Add(currentBlocks[i].blockOrigin);
            }
        }
    }

    public void RoundPos()
    {
        Vector2 pointPos = cam.ScreenToWorldPoint(Input.mousePosition);

        Vector2 direction = new Vector2(pointPos.x - transform.position.x, pointPos.y - transform.position.y);
        direction *= SpawnDist;
        pointPos += direction;


        // Snaps the point to the 50-unit grid: the point (73, -12) gives (50, -50), so the cells
        // have origins (0,-100), (50,-100), (0,-50) and (50,-50).
        Vector2 location = new Vector2((Mathf.Floor(pointPos.x / 50)), (Mathf.Floor(pointPos.y / 50)));
        location = new Vector2(location.x * 50, location.y * 50);

        currentBlocks[0].blockOrigin = new Vector2(location.x - 50, location.y - 50);
        currentBlocks[1].blockOrigin = new Vector2(location.x, location.y - 50);
        currentBlocks[2].blockOrigin = new Vector2(location.x - 50, location.y);
        currentBlocks[3].blockOrigin = new Vector2(location.x, location.y);
    }

    public void createBlock(SpawnBlock block)
    {
        Vector2 originPos = block.blockOrigin;

        for (int i = 0; i <= block.objs.Length - 1; ++i)
        {
            // Positions and prefabs are written into the asset before instantiating, with each
            // object at a random point inside its 50×50 cell.
            block.objs[i].pos = new Vector2(Random.Range(originPos.x, originPos.x + 50), Random.Range(originPos.y, originPos.y + 50));
            block.objs[i].prefab = block.prefabs[Random.Range(0, block.prefabs.Count)];
        }

        for (int i = 0; i <= block.objs.Length - 1; ++i)
        {
            Instantiate(block.objs[i].prefab, block.objs[i].pos, Quaternion.identity, enviroment);
        }

    }
}
