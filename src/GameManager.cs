/*
 * Drives a level's outcome: the bunker crates call ReadyForIsolement, which opens the bunker door
 * once, and only after that does Victoire close the player inside and unlock the next level.
 * Defaite and FinishGame show the end canvases and freeze time. The static unlock flags survive
 * scene loads and are read by the main menu, and the theme music is switched through
 * AudioManager's selector.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    bool readyForIsolement;
    bool opennedDoor;

    public GameObject canvasVictory;
    public GameObject canvasDefeat;

    public GameObject glowBunker;
    public GameObject glowDoor;

    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;

    public Animator doorBunker;

    public GameObject visuelPlayer;

    public static bool unlockLevel2;

    public static bool unlockLevel3;

    void Start()
    {
        // The three level scenes get the gameplay theme. Every other scene gets the menu theme.
        // AudioManager.instance is the kept player: a reloaded scene's duplicate lingers until the
        // frame ends.
        if (SceneManager.GetActiveScene().name == "Test_Level01" || SceneManager.GetActiveScene().name == "Test_Level02" || SceneManager.GetActiveScene().name == "Test_Level03")
        {
            AudioManager.instance.i = 0;
            AudioManager.instance.CheckTheme();
        }
        else
        {
            AudioManager.instance.i = 3;
            AudioManager.instance.CheckTheme();
        }
    }
     void Awake() 
    {        
        // Time.timeScale is global and stays at 0 after a defeat or finish screen, so each level
        // load sets it back to 1.
        Time.timeScale = 1;
    }

    public void Victoire()
    {
        // Victoire is ignored until the crates have triggered ReadyForIsolement.
        if(readyForIsolement)
        {
            StartCoroutine(VictoireSong());
            glowDoor.SetActive(false);
            doorBunker.SetTrigger("isClosing");
            visuelPlayer.SetActive(false);

            // Which flag unlocks depends on the level chosen in the menu; in level three neither
            // flag is set.
            if (MainMenu.isInLevel1 == true)
            {
                unlockLevel2 = true;
            }
            if (MainMenu.isInLevel2 == true)
            {
                unlockLevel3= true;
            }
        }  
    }

    public void Defaite()
    {
        canvasDefeat.SetActive(true);
        StartCoroutine(DefaiteSong());

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Time.timeScale = 0;
    }

    public void ReadyForIsolement()
    {
        // The crate manager calls this each time its totals are rechecked; opennedDoor makes every
        // call after the first do nothing.
        if (!opennedDoor)
        {
            readyForIsolement = true;
            glowBunker.SetActive(false);
            glowDoor.SetActive(true);
            doorBunker.SetTrigger("isOpening");
            opennedDoor = true;
            FindObjectOfType<AudioManager>().Play("Ressource");
        }  
    }

    public void Coeur1()
    {
        heart1.SetActive(true);
    }

    public void Coeur2()
    {
        heart2.SetActive(true);
    }

    public void Coeur3()
    {
        heart3.SetActive(true);
    }

    public void FinishGame()
    {
        canvasVictory.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Time.timeScale = 0;
    }

    IEnumerator VictoireSong()
    {
        FindObjectOfType<AudioManager>().Play("Victoire");
        // Selector 1 mutes all themes for two seconds so the victory sound is heard alone, then 0
        // brings back the gameplay theme.
        FindObjectOfType<AudioManager>().i = 1;
        FindObjectOfType<AudioManager>().CheckTheme();
        yield return new WaitForSeconds(2);
        FindObjectOfType<AudioManager>().i = 0;
        FindObjectOfType<AudioManager>().CheckTheme();
    }

     IEnumerator DefaiteSong()
    {
        FindObjectOfType<AudioManager>().Play("Défaite");
        FindObjectOfType<AudioManager>().i = 1;
        FindObjectOfType<AudioManager>().CheckTheme();

        yield return new WaitForSeconds(2);

        FindObjectOfType<AudioManager>().i = 0;
        FindObjectOfType<AudioManager>().CheckTheme();
    }



}
