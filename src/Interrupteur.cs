/*
 * Acts as a wall switch for either a lamp or a lawn mower. When the player clicks inside its
 * trigger, it plays its sound, marks the target's SwitchBehavior or LawnMoerBehavior as activated
 * and registers itself on that target. While the target runs, the switch outline is red; when the
 * target's close method runs, it calls resetInterrupteur to turn the outline green again. turnOn
 * blocks repeat clicks until the start coroutine has waited five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Interrupteur : GPIBehavior
{
    private bool canActivate = false;
    /// <summary>
    /// A value of 0 lets a click fire; 1 means a start is in progress and further clicks are
    /// ignored.
    /// </summary>
    private int turnOn = 0;

    public Outline SwitchOutline;
    Color SwitchColor;

    public Transform closeSwitchPos;

    public GameObject Lampadaire;
    public GameObject lawnMower;
    public bool isLampadaire;
    public bool isLawnMower;
    public GameObject iconControl;

    void Start()
    {
        SwitchOutline = GetComponent<Outline>();
        SwitchColor.a = 0;
        SwitchOutline.OutlineColor = SwitchColor;
    }
    void Update()
    {
        if (canActivate == true)
        {
            if (Input.GetMouseButtonDown(0) && turnOn == 0)
            {
                turnOn = 1;
                GetComponent<AudioSource>().Play();
                // isLampadaire is checked first, so if both flags are set, only the lamp is
                // started.
                if (isLampadaire == true)
                {
                    StartCoroutine(startSwitch());
                }
                else if (isLawnMower == true)
                {
                    StartCoroutine(startLawnMower());
                }
            }
        }
    }
    public void resetInterrupteur()
    {
        SwitchOutline.OutlineMode = Outline.Mode.OutlineVisible;
        SwitchOutline.OutlineColor = Color.green;
    }
    IEnumerator startSwitch()
    {
        SwitchBehavior LampadaireScript = Lampadaire.GetComponent<SwitchBehavior>();
        // Registering this switch lets the lamp's closeSwitch call resetInterrupteur later.
        LampadaireScript.interrupteur = this;
        SwitchOutline.OutlineMode = Outline.Mode.OutlineVisible;
        SwitchOutline.OutlineColor = Color.red;
        LampadaireScript.isActivated = true;
        // turnOn returns to 0 only after the full five seconds, even if the lamp was closed
        // sooner.
        yield return new WaitForSeconds(5f);
        turnOn = 0;
    }
    IEnumerator startLawnMower()
    {
        LawnMoerBehavior lawnMowerScript = lawnMower.GetComponent<LawnMoerBehavior>();
        lawnMowerScript.interrupteur = this;
        SwitchOutline.OutlineMode = Outline.Mode.OutlineVisible;
        SwitchOutline.OutlineColor = Color.red;
        lawnMowerScript.isActivated = true;
        yield return new WaitForSeconds(5f);
        turnOn = 0;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            canActivate = true;
            SwitchOutline.OutlineMode = Outline.Mode.OutlineVisible;
            SwitchOutline.OutlineColor = Color.green;
            iconControl.SetActive(true);

            if (isLampadaire == true)
            {
                SwitchBehavior switchBehaviorScript = Lampadaire.GetComponent<SwitchBehavior>();
                // If the target is already running when the player enters, the switch shows a red
                // outline with no icon and leaves canActivate false, so a click cannot start it
                // again.
                if (switchBehaviorScript.isActivated == true)
                {
                    SwitchOutline.OutlineColor = Color.red;
                    iconControl.SetActive(false);
                    canActivate = false;
                }
            }
            else if (isLawnMower == true)
            {
                LawnMoerBehavior lawnMowerScript = lawnMower.GetComponent<LawnMoerBehavior>();
                if (lawnMowerScript.isActivated == true)
                {
                    SwitchOutline.OutlineColor = Color.red;
                    iconControl.SetActive(false);
                    canActivate = false;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        SwitchColor.a = 0;
        SwitchOutline.OutlineColor = SwitchColor;
        iconControl.SetActive(false);
        if (other.gameObject.tag == "Player")
        {
            canActivate = false;
        }
    }
}
