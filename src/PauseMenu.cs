/*
 * Pauses the level on Escape by freezing time and freeing the cursor, and offers resume, quit,
 * retry and main-menu buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{

    public GameObject pauseMenu;

    void Start()
    {
        //cachée en debut de niveau
        if (TutorielManager.tutorielDone == true)
        {
            // Reached only after the first tutorial is done; while that tutorial shows, its panel
            // needs a free cursor.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        pauseMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so holding Escape just keeps reapplying
        // the pause.
        if (Input.GetKey(KeyCode.Escape))
        {
            pauseMenu.SetActive(true);
            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

        }
    }

    public void resume()
    {
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void retryLevel1()
    {
        // Retry sets the same level flags as the main menu so a later victory unlocks the right
        // level.
        MainMenu.isInLevel1 = true;
        MainMenu.isInLevel2 = false;
        SceneManager.LoadScene(2);

    }
    public void retryLevel2()
    {
        MainMenu.isInLevel1 = false;
        MainMenu.isInLevel2 = true;
        SceneManager.LoadScene(3);

    }
    public void retryLevel3()
    {
        MainMenu.isInLevel1 = false;
        MainMenu.isInLevel2 = false;
        SceneManager.LoadScene(4);

    }
    public void goToMainMenu()
    {
        SceneManager.LoadScene(0);
        FindObjectOfType<AudioManager>().i = 3;
        FindObjectOfType<AudioManager>().CheckTheme();
    }

}
