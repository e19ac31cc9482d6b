/*
 * Shows the level two tutorial on the first visit in a run, pausing time and freeing the cursor
 * until it is skipped. The static flag keeps later reloads from showing it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutoNiveau2 : MonoBehaviour
{
    public GameObject tutorielCanvas;
    public GameObject switchPanel;
    public GameObject gpiPanel;
    public GameObject switchButton;
    public static bool tutorielDone2 = false;
    // Start is called before the first frame update
    void Start()
    {
        if (!tutorielDone2)
        {
            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            tutorielCanvas.SetActive(true);
        }
    }

    public void goToGpiPanel()
    {
        switchPanel.SetActive(false);
        gpiPanel.SetActive(true);
        switchButton.SetActive(false);
    }

    public void goToSkipTuto()
    {
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        tutorielCanvas.SetActive(false);
        // Static, so the flag outlives scene reloads until the game quits.
        tutorielDone2 = true;
    }
}
