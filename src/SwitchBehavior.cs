/*
 * Controls a lamp that the player turns on or off by clicking inside its trigger. It also reports
 * its state, a standing point and an off action through the GPIBehavior overrides. Every Update
 * fetches the Light component and enables it exactly while isActivated is true, so anything that
 * sets isActivated, including Interrupteur, turns the light on by the next frame. closeSwitch
 * clears the flag and, when an Interrupteur has registered itself, turns that switch's outline
 * back to green.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchBehavior : GPIBehavior
{
    private bool canActivate = false;

    public bool isActivated = false;

    public Outline SwitchOutline;
    Color SwitchColor;

    public Transform closeSwitchPos;
    public Interrupteur interrupteur;
    private Light switchLight;

    public GameObject iconControl;
    void Start()
    {
        canActivate = false;

        SwitchOutline = GetComponent<Outline>();
        SwitchColor.a = 0;
        SwitchOutline.OutlineColor = SwitchColor;
    }

    public override bool getIsActivated()
    {
        return isActivated;
    }

    public override Vector3 getDestination()
    {
        return closeSwitchPos.position;
    }

    public override void doAction()
    {
        closeSwitch();
    }

    // Update is called once per frame
    void Update()
    {
        if (canActivate == true)
        {
            if (isActivated == false)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    StartCoroutine(startSwitch());
                    // After a start, clicks are ignored until the player re-enters the trigger;
                    // only then does a click close the lamp.
                    canActivate = false;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    closeSwitch();
                }
            }

        }
        switchLight = GetComponent<Light>();
        if (isActivated == true)
        {
            switchLight.enabled = true;
        }
        else
        {
            switchLight.enabled = false;
        }
    }
    IEnumerator startSwitch()
    {
        isActivated = true;
        yield return null;
    }
    public void closeSwitch()
    {
        isActivated = false;
        if (interrupteur != null)
        {
            interrupteur.resetInterrupteur();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Any collider entering shows the green outline and icon, but only a Player-tagged one
        // arms clicks.
        SwitchOutline.OutlineMode = Outline.Mode.OutlineVisible;
        SwitchOutline.OutlineColor = Color.green;
        iconControl.SetActive(true);
        if (other.gameObject.tag == "Player")
        {
            canActivate = true;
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
