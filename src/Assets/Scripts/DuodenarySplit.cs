/*
 * Keeps a missile inert until it is launched, then after delay seconds replaces it with boomSplit
 * and destroys it. A non-amunition instance waits for the player to enter its trigger. An
 * amunition instance launches itself in Start.
 */
using UnityEngine;

public class DuodenarySplit : MonoBehaviour
{
    public GameObject boomSplit;
    public float delay;
    private float timer;
    public MissleExplode missleExplode;
    public BasicPlaneFollow follow;

    private bool flying;

    public BasicPlaneFollow plane;

    public bool amunition;
    // Start is called before the first frame update
    void Start()
    {
        if (!amunition)
        {
            missleExplode.enabled = false;
            follow.enabled = false;
        }
        else
        {
            Launch();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (flying)
        {
            timer += Time.deltaTime;
        }
        // The timer stays at zero until Launch sets flying, so the split cannot happen before
        // launch while delay is zero or more.
        if (timer > delay)
        {
            Instantiate(boomSplit, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Launch();
        }
    }

    public void Launch()
    {
        missleExplode.enabled = true;
        follow.enabled = true;
        flying = true;
        plane.inverted = true;
        if (!amunition)
        {
            // A launched non-amunition carrier plane is removed after 30 seconds.
            Destroy(plane.gameObject, 30);
        }
        // Detaches this object's parent from its own parent, so the missile group moves
        // independently of whatever carried it.
        transform.parent.SetParent(null);
    }
}
