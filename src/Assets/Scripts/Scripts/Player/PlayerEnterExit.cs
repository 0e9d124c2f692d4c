/*
 * Runs a level's start and end. The player is pinned to Circinae, whose follow script flies
 * inverted, until diolougeTime has passed, and then flying control is enabled. Touching a
 * FriendlyPlane once the bomb or plane goal is met unlocks the next level and, a second later,
 * triggers the level-complete animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerEnterExit : MonoBehaviour
{
    public playerFly _playerFly;
    public Transform player;
    public Transform Cpos;
    public GameObject Circinae;
    PlayerDie playerDie;
    public BombDestructable bombGoal;
    public planeGoal planeGoal;
    public bool planeDestroyed;
    bool starting;
    bool inverted;
    public string goalType;
    public Animator levelTrans;
    public float diolougeTime;
    void Start()
    {
        _playerFly.enabled = false;
        playerDie = gameObject.GetComponent<PlayerDie>();
        StartCoroutine(startLevel());
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so the coroutine's changes to inverted reach Circinae, which flies
        // inverted for diolougeTime plus 10 s.
        Circinae.GetComponent<BasicPlaneFollow2>().inverted = inverted;
        if (starting)
        {
            transform.position = Circinae.transform.position;
        }
    }

    IEnumerator startLevel()
    {
        transform.position = Circinae.transform.position;
        starting = true;
        inverted = true;
        yield return new WaitForSeconds(diolougeTime);
        _playerFly.enabled = true;
        starting = false;
        yield return new WaitForSeconds(10f);
        inverted = false;
    }

    IEnumerator endLevel()
    {
        
        var current = PlayerPrefs.GetInt("HighestLevel");
        // Only finishing the highest unlocked level raises the unlock: HighestLevel 3 with
        // CurrentLevel 3 becomes 4, while replaying level 2 changes nothing.
        if(PlayerPrefs.GetInt("CurrentLevel") == current)
        {
            PlayerPrefs.SetInt("HighestLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
        }
        yield return new WaitForSeconds(1);
        levelTrans.SetBool("LevelComplete", true);
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "FriendlyPlane")
        {
            if(goalType == "Bomb" && bombGoal.baseDestroyed)
            {
                StartCoroutine(endLevel());
            }
            else if(goalType == "Plane" && planeDestroyed)
            {
                StartCoroutine(endLevel());
            }
        }
    }
}
