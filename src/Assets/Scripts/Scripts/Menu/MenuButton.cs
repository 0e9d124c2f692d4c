/*
 * Main-menu button handlers that switch to the level-select or upgrade scene, quit the game, or
 * bring this panel to the front.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour
{
    public Transform backPannel;
    public void LevelSelect()
    {
        SceneManager.LoadScene(1);
    }

    public void Upgrades()
    {
        SceneManager.LoadScene(2);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void GoToFront()
    {
        gameObject.transform.SetAsLastSibling();
        // With n children, this object is now at index n-1 and backPannel moves to n-2, directly
        // behind it.
        backPannel.transform.SetSiblingIndex(transform.parent.childCount-2);
    }
}
