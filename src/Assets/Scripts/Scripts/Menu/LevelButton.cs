/*
 * Colors a level-select button by whether its level is unlocked, and loads that level's scene when
 * clicked, using the saved HighestLevel value as the unlock bound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public int level;
    public Image image;
    public Color locked;
    public Color unlocked;
    private void Start()
    {
        // On the first run, HighestLevel is set to 1, so level 1 is always playable.
        if(PlayerPrefs.GetInt("HighestLevel", 0) == 0)
        {
            PlayerPrefs.SetInt("HighestLevel", 1);
        }
        if (PlayerPrefs.GetInt("HighestLevel", 0) >= level)
        {
            image.color = unlocked;
        }
        else
        {
            image.color = locked;
        }
        Debug.Log(PlayerPrefs.GetInt("HighestLevel"));
    }

    public void LoadLevel()
    {
        
        if (PlayerPrefs.GetInt("HighestLevel", 0) >= level)
        {
            // Level scenes start at build index 3, so level 1 loads scene 3; CurrentLevel is saved
            // for the level-complete check.
            SceneManager.LoadScene(level + 2);
            PlayerPrefs.SetInt("CurrentLevel", level);
        }
    }
}
