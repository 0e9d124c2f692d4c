/*
 * Puts the camera at the target's x and y at a fixed depth in LateUpdate, after Update scripts
 * have moved the target. It can also zoom by the mouse's distance from the screen centre.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour
{
    public Transform target;
    public float depth = -10f;
    public Camera cam;
    public float sizeMult;
    public float minSize;
    public float maxSize;
    public bool zoom;
    public Vector3 camOffset;

    private void LateUpdate()
    {
        Vector3 location = new Vector3(target.position.x, target.position.y, depth);
        transform.position = location + camOffset;

        if (zoom == true)
        {
            // mousePosition has z 0 and the centre point has z -10, so the distance is never below
            // 10. With the mouse at the centre, the size is 10 × sizeMult before clamping.
            cam.orthographicSize = Mathf.Clamp(Vector3.Distance(Input.mousePosition, new Vector3(Screen.width / 2, Screen.height / 2, -10)) * sizeMult, minSize, maxSize);
        }
    }
}
