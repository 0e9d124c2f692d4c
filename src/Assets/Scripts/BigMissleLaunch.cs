using UnityEngine;

public class BigMissleLaunch : MonoBehaviour
{
    /// <summary>
    /// Only a payload reference is held here. Start and Update do nothing.
    /// </summary>
    public GameObject payload;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
