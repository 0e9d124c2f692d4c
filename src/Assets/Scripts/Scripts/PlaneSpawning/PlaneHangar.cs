/*
 * Spawns random planes from avaliblePlanes at this position, keeping at most maxPlanes alive.
 * Destroyed planes drop out of currentPlanes, which frees their slots, and the Spawning flag keeps
 * a single spawn coroutine running at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaneHangar : MonoBehaviour
{
    public List<GameObject> avaliblePlanes;
    public List<GameObject> currentPlanes;
    public int maxPlanes;
    public float minTimeBetween;
    bool Spawning;
    public int probability;

    private void Awake()
    {
        // Random.Range excludes the upper int bound, so with probability 4 the roll is 1 to 3 and
        // the hangar survives one time in three.
        if(Random.Range(1, probability) != 1)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (currentPlanes.Contains(null))
        {
            currentPlanes.RemoveAll(plane => plane == null);
        }

        if (currentPlanes.Count < maxPlanes && !Spawning)
        {
            StartCoroutine(SpawnPlane());
        }
    }

    IEnumerator SpawnPlane()
    {
        Spawning = true;
        float interval = minTimeBetween + Random.Range(0,5);
        yield return new WaitForSeconds(interval);

        GameObject plane = Instantiate(avaliblePlanes[Random.Range(0, avaliblePlanes.Count)], transform.position, transform.rotation);
        currentPlanes.Add(plane);
        plane.GetComponent<BasicPlaneFollow>().flySpeed += Random.Range(.1f, .9f) ;
        Spawning = false;
    }
}
