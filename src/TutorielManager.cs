/*
 * Shows the first tutorial on the first visit in a run, pausing time and freeing the cursor, and
 * steps through its three panels in order until it is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorielManager : MonoBehaviour
{
    public GameObject tutorielCanvas;
    public GameObject goalPanel;
    public GameObject voisinPanel;
    public GameObject policierPanel;
    public GameObject goalButton;
    public GameObject voisinButton;
    public static bool tutorielDone = false;

    // Start is called before the first frame update
    void Start()
    {
        if (!tutorielDone)
        {
            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            tutorielCanvas.SetActive(true);
        }               
    }

    public void goToVoisinPanel()
    {
        goalPanel.SetActive(false);
        voisinPanel.SetActive(true);
        goalButton.SetActive(false);
        voisinButton.SetActive(true);
    }

    public void goToPolicierPanel()
    {
        voisinPanel.SetActive(false);
        policierPanel.SetActive(true);
        voisinButton.SetActive(false);
    }

    public void goToSkipTuto()
    {
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        tutorielCanvas.SetActive(false);
        // PauseMenu reads this flag to decide whether to lock the cursor at level start; being
        // static, it also keeps reloads from showing the tutorial again.
        tutorielDone = true; 
    }

}
