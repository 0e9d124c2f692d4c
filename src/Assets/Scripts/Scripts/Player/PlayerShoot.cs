/*
 * Handles the player's weapons. A left click fires one projectile from each of two fire points.
 * Space drops a bomb from a stock that refills by one every bombReload seconds, up to maxBombs,
 * and the stock is shown on a slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShoot : MonoBehaviour
{
    public GameObject projectile;
    public float projectileSpeed;
    public Transform Fire1;
    public Transform Fire2;

    //Missle stuff
    public int maxBombs;
    /// <summary>
    /// The stock starts at 0, so the first bomb is available only after one reload period.
    /// </summary>
    int currentBombs;
    public float bombReload;
    float timer;
    public Slider slider;
    public GameObject bombPrefab;
    void Start()
    {
        slider.maxValue = maxBombs;
    }
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject clone1 = Instantiate(projectile, Fire1.position, transform.rotation);
            GameObject clone2 = Instantiate(projectile, Fire2.position, transform.rotation);
            clone1.GetComponent<Rigidbody2D>().velocity = (transform.right * projectileSpeed);
            clone2.GetComponent<Rigidbody2D>().velocity = (transform.right * projectileSpeed);
            Destroy(clone1, 5);
            Destroy(clone2, 5);
        }
        if (Input.GetKeyDown(KeyCode.Space) && currentBombs > 0)
        {
            var bomb = Instantiate(bombPrefab, transform.position, transform.rotation);
            currentBombs--;
            slider.value = currentBombs;
            Destroy(bomb, 2);
        }
        ReloadBomb();
    }

    private void ReloadBomb()
    {
        timer += Time.deltaTime;
        // The timer resets even when the stock is full, so a used bomb can come back in less than
        // a full period.
        if(timer > bombReload)
        {
            timer = 0;
            if(currentBombs < maxBombs)
            {
                currentBombs++;
                slider.value = currentBombs;
            }
        }
    }
}
