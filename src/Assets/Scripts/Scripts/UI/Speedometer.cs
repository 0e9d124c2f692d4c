/*
 * Turns a needle by 5 degrees per unit of speed change, clockwise as the player speeds up.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour
{
    public playerFly player;
    public RectTransform rect;
    private float previousSpeed;

    private void Update()
    {
        rect.Rotate(new Vector3(0, 0, (previousSpeed - player.flySpeed) * 5), Space.Self);
        previousSpeed = player.flySpeed;
    }
}
