using System.Collections.Generic;
using UnityEngine;

public class debris : MonoBehaviour
{
    public List<Sprite> images;
    public SpriteRenderer Renderer;
    // Start is called before the first frame update
    void Start()
    {
        Renderer.sprite = images[Random.Range(0, images.Count)];
        // The float Range gives a tiny mass between 0.0001 and 0.0005, so hits scatter the debris
        // easily.
        gameObject.GetComponent<Rigidbody2D>().mass = Random.Range(.0001f, .0005f);

        // Debris is removed 2 seconds after spawning.
        Destroy(gameObject, 2);
    }
}
