/*
 * Lets the player drop bombs with Space from a stock that refills one bomb at a time, and mirrors
 * the stock on a UI slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bomber : MonoBehaviour
{
    public int maxBombs;
    /// <summary>
    /// Starts at zero, so no bomb can be dropped until the first reload.
    /// </summary>
    private int currentBombs;
    public float bombReload;
    private float timer;

    public Slider slider;
    public GameObject bombPrefab;

    public float smokeLife;
    // Start is called before the first frame update
    void Start()
    {
        slider.maxValue = maxBombs;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && currentBombs > 0)
        {
            GameObject bomb = Instantiate(bombPrefab, transform.position, transform.rotation);
            currentBombs -= 1;
            slider.value = currentBombs;
            Destroy(bomb, smokeLife);
        }

        ReloadBomb();
        
    }

    void ReloadBomb()
    {
        timer += Time.deltaTime;
        // The timer runs and resets even while the stock is full. After a drop from full, the
        // first bomb can therefore return sooner than bombReload.
        if (timer > bombReload)
        {
            timer = 0;
            if (currentBombs < maxBombs)
            {
                currentBombs += 1;
                slider.value = currentBombs;
            }
        }
    }
}
