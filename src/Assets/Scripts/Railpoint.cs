/*
 * Builds a rail from scattered spawn points. Each surviving point snaps onto the previous point's
 * row or column, alternating through the static horizantal flag, and registers with Railconnect.
 * Once the next point appears, it picks a corner sprite. Points may also spawn a random car, and
 * are removed when they hit a connector.
 */
using System.Collections.Generic;
using UnityEngine;

public class Railpoint : MonoBehaviour
{
    public Railconnect railconnect;
    /// <summary>
    /// Static, so every Railpoint shares the last placed position and the alternation.
    /// </summary>
    public static Vector2 lastPoint;
    public int probability;
    public static bool horizantal;
    private Vector2 point1;
    private Vector2 point2;
    private Vector3 point3;
    private Vector2 checkPos;
    public SpriteRenderer renderer;
    public Sprite TR;
    public Sprite TL;
    public Sprite BR;
    public Sprite BL;
    private bool done;
    public List<GameObject> possibleCars;
    public int carProbability;

    private void Awake()
    {
        // Random.Range with ints excludes the max, giving 1..probability-1. A point survives with
        // chance 1/(probability-1), so probability 5 keeps one in four.
        if (Random.Range(1, probability) != 1)
        {
            Destroy(this.gameObject);
            return;
        }
        // Same odds, using carProbability.
        if (Random.Range(1, carProbability) == 1)
        {
            Instantiate(possibleCars[Random.Range(0,possibleCars.Count)], transform.position, transform.rotation);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        railconnect = GameObject.FindGameObjectWithTag("RailManager").GetComponent<Railconnect>();
        // Taking lastPoint.y puts this point on the previous point's row, making a horizontal
        // segment; the next point then takes this point's x.
        if (horizantal)
        {
            transform.position = new Vector2(transform.position.x, lastPoint.y);
            horizantal = false;

        }
        else
        {
            transform.position = new Vector2(lastPoint.x, transform.position.y);
            horizantal = true;
        }
        point1 = lastPoint;
        point2 = transform.position;
        lastPoint = transform.position;
        checkPos = lastPoint;
        railconnect.AddPoint(transform.position);
        
    }

    private void Update()
    {
        // lastPoint changes when the next Railpoint runs Start, which gives this corner its third
        // point. done makes the sprite choice happen only once.
        if(checkPos != lastPoint && done == false)
        {
            point3 = lastPoint;
            setSprite();
        }
        checkPos = lastPoint;
    }

    void setSprite()
    {
        // Traced: previous (0,5), this (10,5), next (10,-3). Neither neighbour lies above or to
        // the right, so BL is used.
        if (point1.y > point2.y || point3.y > point2.y)
        {
            //starts/ends above
            if(point1.x > point2.x || point3.x > point2.x)
            {
                //starts/ends right
                renderer.sprite = TR;
            }
            else
            {
                //starts/ends left
                renderer.sprite = TL;
            }
        }
        else if (point1.x > point2.x || point3.x > point2.x)
        {
            //starts/ends right
            renderer.sprite = BR;
        }
        else
        {
            //starts/ends left
            renderer.sprite = BL;
        }
        done = true;

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "RailConnecter" || collision.gameObject.name == "RailConnecter Variant")
        {
            Destroy(this.gameObject);
        }
    }
}
