/*
 * Holds the player's three lives and runs what happens when the player is hit, caught or defeated.
 * damageHealth removes one life per call, updates the GameManager heart for that life, and then
 * blocks further damage until a two-second timer in Update runs out. When isPlayerCaught is set,
 * Update starts a single caught sequence. It fades out, clears the police, moves the player to the
 * bunker position and fades back in. The caught and dead sequences both raise PickUp.inAction to
 * freeze input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    private GameManager _gameManager;
    float gameTime;

    public float playerLife;

    private int foodRessources;
    private int drinkRessources;
    private int fuelRessources;
    private int dmg = 1;
    /// <summary>
    /// Cooldown in seconds after a hit. Update counts it down only while damagePlayerOnce is set,
    /// then resets it to 2.
    /// </summary>
    private float dmgTimer = 2f;

    public bool isPlayerDead;
    public bool isPlayerCaught;
    public bool playingCaughtAnim;

    private bool damagePlayerOnce;

    public GameObject fadeOut;
    public Transform playerBunkerPos;
    public int loadSceneInt;

    public Animator playerAnim;
    public GameObject confusionVFX;

    // Start is called before the first frame update
    void Start()
    {
        damagePlayerOnce = false;

        fadeOut.SetActive(false);

        gameTime = 0;

        playerLife = 3;

        foodRessources = 0;
        drinkRessources = 0;
        fuelRessources = 0;

        _gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // playingCaughtAnim stops a second coroutine from starting on later frames while
        // isPlayerCaught stays true. At zero lives no caught sequence runs.
        if (isPlayerCaught && playerLife > 0 && !playingCaughtAnim)
        {
            playingCaughtAnim = true;
            StartCoroutine(playerCaught());
        }
        
        if (damagePlayerOnce)
        {
            dmgTimer -= Time.deltaTime;
        }
        if (dmgTimer <= 0)
        {
            damagePlayerOnce = false;
            dmgTimer = 2;
        }
    }

    /// <summary>
    /// Example: at 3 lives a hit takes life to 2 and calls Coeur1, and further hits within the next
    /// 2 seconds are ignored. At 1 life a hit plays the defeat animation and starts playerDead.
    /// </summary>
    public void damageHealth()
    {
        if (playerLife == 3 && !damagePlayerOnce)
        {
            playerLife -= dmg;
            damagePlayerOnce = true;
            _gameManager.Coeur1();
            playerAnim.SetTrigger("isHit");
        }
        else if (playerLife == 2 && !damagePlayerOnce)
        {
            playerLife -= dmg;
            damagePlayerOnce = true;
            _gameManager.Coeur2();
            playerAnim.SetTrigger("isHit");
        }
        else if (playerLife == 1 && !damagePlayerOnce)
        {
            playerLife -= dmg;
            damagePlayerOnce = true;
            _gameManager.Coeur3();
            playerAnim.SetTrigger("isDefeated");
            StartCoroutine(playerDead());
        }
    }

    IEnumerator playerCaught()
    {
        Debug.Log("PLAYER CAUGHT");
        GameObject police = GameObject.FindGameObjectWithTag("Police");
        PoliceManager policeStation = GameObject.FindGameObjectWithTag("PoliceStation").GetComponent<PoliceManager>();
        PickUp pickUp = GetComponent<PickUp>();

        pickUp.inAction++;

        yield return new WaitForSeconds(2f);

        fadeOut.SetActive(true);
        yield return new WaitForSeconds(1f);

        policeStation.hasSpawnPolice = false;
        Destroy(police);

        // Pick-up input resumes here, while movement stays frozen until playingCaughtAnim clears
        // at the end.
        pickUp.inAction--;

        yield return new WaitForSeconds(1f);

        CharacterController charaController = GetComponent<CharacterController>();
        // Disabling the CharacterController around the move lets the direct position change take
        // effect.
        charaController.enabled = false;
        transform.position = playerBunkerPos.position;
        charaController.enabled = true;
        
        isPlayerCaught = false;
        fadeOut.SetActive(false);

        playingCaughtAnim = false;
    }

    IEnumerator playerDead()
    {
        PoliceManager policeStation = GameObject.FindGameObjectWithTag("PoliceStation").GetComponent<PoliceManager>();
        // Raises inAction to lock pick-up and movement input after defeat.
        GetComponent<PickUp>().inAction++;

        isPlayerCaught = false;
        policeStation.hasSpawnPolice = false;

        yield return new WaitForSeconds(1f);

        confusionVFX.SetActive(true);
    }
}
