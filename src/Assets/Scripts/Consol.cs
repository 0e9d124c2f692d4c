/*
 * Shows each line of diolouges in a Text for timeBetweenSwitch seconds and then empties the list.
 * Once the goal base or goal plane is reported destroyed, it replaces the text with response.
 * Start also hands dioTime to PlayerEnterExit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Consol : MonoBehaviour
{
    public Text text;
    public BombDestructable goal;
    public planeGoal goalPlane;
    public List<string> diolouges;
    public float timeBetweenSwitch;
    public PlayerEnterExit playerEnterExit;
    public float dioTime;
    public string response;

    // Start is called before the first frame update
    void Start()
    {
        playerEnterExit.diolougeTime = dioTime;
        StartCoroutine(switchThoughDio());
    }

    // Update is called once per frame
    void Update()
    {
        if(goal.baseDestroyed || goalPlane.planeDestroyed)
        {
            // Checked every frame, so once a flag is set the response overrides any line the
            // coroutine writes later.
            text.text = response;
        }
    }

    IEnumerator switchThoughDio()
    {
        foreach (string diolouge in diolouges)
        {
            text.text = diolouge;
            yield return new WaitForSeconds(timeBetweenSwitch);
        }
        diolouges.Clear();
    }
}
