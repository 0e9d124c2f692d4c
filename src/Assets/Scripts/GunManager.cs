using UnityEngine;

public class GunManager : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
        // Translating by the zero vector leaves the position unchanged.
        this.gameObject.transform.Translate(new Vector3(0,0,0));
    }
}
