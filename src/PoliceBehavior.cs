/*
 * Drives a police officer that chases the player, stops once the player is caught, and walks back
 * to the Home point after a chase goes cold. Each Update looks up its FieldOfViewPolice and
 * CaughtFieldOfViewPolice children, every Habitant-tagged object and the player's PickUp. When the
 * officer sees the player, it runs at them; otherwise it heads to the position last reported by a
 * habitant's field of view while any habitant panics. A five-second countdown near a last known
 * position ends the chase, and FixedUpdate feeds the walk animation and the chase slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class PoliceBehavior : MonoBehaviour
{
    GameObject[] habitants;
    Habitant[] habitantCs;

    public FieldOfView[] FOVHab;

    Vector3 playerLastSeenPos;
    Vector3 playerLastSeenPosByPolice;

    public float policeSpeed;

    public bool policeInPursuit = false;
    public bool playerCaught = false;
    public bool policeIsInChase;

    public int openDoorInt;

    public bool chaseTimerStarted = false; //timer avant que la police ne s'arrete
    public float chaseTimer; //timer avant que la police ne s'arrete
    /// <summary>
    /// This is the countdown's starting value: at 60 frames per second each frame subtracts about
    /// 0.0167, so 5 runs out after roughly 300 frames.
    /// </summary>
    private float resetChaseTimer = 5f; //reset timer avant que la police ne s'arrete

    public float currentTime;

    //sound
    public AudioSource punchAudio;
    public AudioSource whistleAudio;

    public Animator policeAnim;
    const float locomotionAnimationSmoothTime = .1f; //pour que l'animations soient fluides
    public Transform policeBackPos;
    public bool chaseOver = false;
    /// <summary>
    /// isCatch is set on the first catch and never cleared in this class, so the crate drop, hit
    /// animation, punch sound and theme reset happen once per officer.
    /// </summary>
    private bool isCatch = false;
    NavMeshAgent navMeshAgent;
    //slider
    public Slider chasePoliceSlider;

    // Start is called before the first frame update
    void Start()
    {
        policeBackPos = GameObject.FindGameObjectWithTag("Home").transform;
        policeInPursuit = false;
        chaseOver = false;
        playerCaught = false;
        chaseTimer = resetChaseTimer;
        navMeshAgent = GetComponent<NavMeshAgent>();
    }
    private void FixedUpdate()
    {
        //speed d'animation
        float speedPercent = navMeshAgent.velocity.magnitude / navMeshAgent.speed;
        // speedPercent is the agent's current speed as a fraction of its maximum, for example 1.75
        // / 3.5 = 0.5; the animator eases toward it over 0.1 seconds.
        policeAnim.SetFloat("speedPercent", speedPercent, locomotionAnimationSmoothTime, Time.deltaTime);
        //slider quand je n'attrape pas le joueur
        if (chaseTimerStarted == true)
        {
            // While the countdown runs, the slider shows the seconds left; otherwise it stays
            // full.
            chasePoliceSlider.value = chaseTimer;
        }
        else
        {
            chasePoliceSlider.value = chasePoliceSlider.maxValue;
        }
    }
    // Update is called once per frame
    void Update()
    {
        FieldOfViewPolice policeFov = GetComponentInChildren<FieldOfViewPolice>();
        habitants = GameObject.FindGameObjectsWithTag("Habitant");
        habitantCs = new Habitant[habitants.Length];
        FOVHab = new FieldOfView[habitants.Length];
        CaughtFieldOfViewPolice fovPlayer = GetComponentInChildren<CaughtFieldOfViewPolice>();
        PickUp playerPick = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUp>();
        //---------------------------------------------------------
        //pathfinding vers la caisse ou l'habitant
        //---------------------------------------------------------

        if (policeFov.targetPlayer != null && policeFov.playerIsInPoliceFOV == true)
        {
            chaseTimerStarted = false;
            chaseOver = false;
            playerLastSeenPosByPolice = policeFov.targetPlayer.transform.position;
            if (fovPlayer.playerHasBeenCaught == false)
            {
                policeIsInChase = true;
                navMeshAgent.SetDestination(playerLastSeenPosByPolice);
                transform.LookAt(playerLastSeenPosByPolice);
                // Play restarts the clip, so it is called only once the last whistle has ended.
                if (!whistleAudio.isPlaying)
                    whistleAudio.Play();
            }
            else if (fovPlayer.playerHasBeenCaught == true)
            {
                if (isCatch == false)
                {
                    playerPick.CrateDrop();
                    policeAnim.SetTrigger("isHit");
                    punchAudio.Play();
                    FindObjectOfType<AudioManager>().i = 0; // remet le theme en normal
                    FindObjectOfType<AudioManager>().CheckTheme();
                }
                navMeshAgent.SetDestination(transform.position);
                // Clearing the sight flag sends the next frame into the lost-sight branch instead
                // of repeating the catch branch.
                policeFov.playerIsInPoliceFOV = false;
                playerCaught = false;
                isCatch = true;
            }
        } 
        else if (policeFov.targetPlayer == null || policeFov.playerIsInPoliceFOV == false)
        {
            bool isOneHabPanicking = false;
            for (int i = 0; i < habitants.Length; i++)
            {
                habitantCs[i] = habitants[i].GetComponent<Habitant>();
                FOVHab[i] = habitants[i].GetComponentInChildren<FieldOfView>();
                if (FOVHab[i].targetPlayer != null)
                {
                    // Each habitant that currently sees the player overwrites this position, so
                    // the last one in the array wins.
                    playerLastSeenPos = FOVHab[i].targetPlayer.transform.position;
                }

                if (habitantCs[i].isPanicking == true)
                {
                    isOneHabPanicking = true;
                }
            }
            if (isOneHabPanicking)
            {
                navMeshAgent.SetDestination(playerLastSeenPos);
                transform.LookAt(playerLastSeenPos);
            }
            // The countdown starts once the officer is within 3 units of either last known
            // position; for example, 2.5 units away starts it, but 3.2 does not.
            if(chaseTimerStarted == false && ((transform.position - playerLastSeenPos).magnitude <= 3f || (transform.position - playerLastSeenPosByPolice).magnitude <= 3f))
            {
                chaseTimerStarted = true;
                chaseTimer = resetChaseTimer;
            }
            if (chaseTimerStarted == true)
            {
                currentTime = Time.deltaTime;
                chaseTimer -= currentTime;
                if(chaseTimer <= 0f)
                {
                    chaseOver = true;
                }
            }
            // chaseOver is cleared only when the officer sees the player again, so the officer
            // keeps heading home; this destination also overrides the habitant-based destination
            // set earlier in the same frame.
            if(chaseOver == true)
            {
                navMeshAgent.SetDestination(policeBackPos.position);
                transform.LookAt(policeBackPos);
                if ((transform.position - policeBackPos.position).magnitude <= 1f)
                {
                    // Stopping the countdown at home keeps it idle until the officer is again
                    // within 3 units of a last known position.
                    chaseTimerStarted = false;
                }
            }
        }
    }
}
