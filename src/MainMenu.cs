/*
 * Menu buttons that load scenes by build index, record which level was chosen in static flags that
 * GameManager reads on victory, and pick the menu or gameplay theme. Update enables the level two
 * and three buttons once GameManager has set the matching unlock flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public static bool isInLevel1 = false;
    public Button Level2Button;
    public Image level2Img;

    public static bool isInLevel2 = false;
    public Button Level3Button;
    public Image Level3Img;

    public void Update()
    {
        if (GameManager.unlockLevel2 == true)
        {
            Level2Button.interactable = true;
            level2Img.color = Color.white;
        }
        if (GameManager.unlockLevel3 == true)
        {
            Level3Button.interactable = true;
            Level3Img.color = Color.white;
        }
    }
    //Music
    public void levelSelect()
    {
        // LoadScene finishes on a later frame and the AudioManager survives the load, so setting
        // its theme right after still reaches the same player.
        SceneManager.LoadScene(1);
        FindObjectOfType<AudioManager>().i = 3;
       FindObjectOfType<AudioManager>().CheckTheme();
    }

    public void goToCredit()
    {
        SceneManager.LoadScene(5);
        FindObjectOfType<AudioManager>().i = 3;
        FindObjectOfType<AudioManager>().CheckTheme();
    }
    public void exitGame()
    {
        Application.Quit();
    }

    public void levelOne()
    {
        // Only the level one flag is true here, so a victory unlocks level two.
        isInLevel1 = true;
        isInLevel2 = false;
        SceneManager.LoadScene(2);
        FindObjectOfType<AudioManager>().i = 0;
        FindObjectOfType<AudioManager>().CheckTheme();
    }

    public void levelTwo()
    {
        isInLevel2 = true;
        isInLevel1 = false;
        SceneManager.LoadScene(3);
        FindObjectOfType<AudioManager>().i = 0;
        FindObjectOfType<AudioManager>().CheckTheme();
    }

    public void levelThree()
    {
        // Both flags are false, so winning level three unlocks nothing.
        isInLevel1 = false;
        isInLevel2 = false;
        SceneManager.LoadScene(4);
        FindObjectOfType<AudioManager>().i = 0;
        FindObjectOfType<AudioManager>().CheckTheme();

    }

    public void goTomainMenu()
    {
        SceneManager.LoadScene(0);
        FindObjectOfType<AudioManager>().i = 3;
        FindObjectOfType<AudioManager>().CheckTheme();
    }
    
}
