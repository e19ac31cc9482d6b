/*
 * Buttons for the win and lose screens: return to the menu, retry a level, quit, or load the end
 * scene, each setting the level flags and theme selector as needed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class WinLoseMenu : MonoBehaviour
{
    public void goToMainMenu()
    {
        SceneManager.LoadScene(0);
        FindObjectOfType<AudioManager>().i = 3;
        FindObjectOfType<AudioManager>().CheckTheme();
    }

    public void retryLevel()
    {
        MainMenu.isInLevel1 = true;
        MainMenu.isInLevel2 = false;
        SceneManager.LoadScene(2);
        // Selector 1 mutes all themes; the loaded level's GameManager.Start, where present, picks
        // the theme again.
        FindObjectOfType<AudioManager>().i = 1;
        FindObjectOfType<AudioManager>().CheckTheme();
    }
    public void retryLevel2()
    {
        MainMenu.isInLevel1 = false;
        MainMenu.isInLevel2 = true;
        // Setting the theme before or after LoadScene has the same effect, since the load
        // completes later and the AudioManager persists.
        FindObjectOfType<AudioManager>().i = 1;
        FindObjectOfType<AudioManager>().CheckTheme();
        SceneManager.LoadScene(3);
    }
    public void retryLevel3()
    {
        MainMenu.isInLevel1 = false;
        MainMenu.isInLevel2 = false;
        FindObjectOfType<AudioManager>().i = 1;
        FindObjectOfType<AudioManager>().CheckTheme();
        SceneManager.LoadScene(4);
    }
    public void QuitGame()
    {
        Application.Quit();
    }

    public void goToEndScene()
    {
        SceneManager.LoadScene(6);
        FindObjectOfType<AudioManager>().i = 3;
        FindObjectOfType<AudioManager>().CheckTheme();
    }

}
