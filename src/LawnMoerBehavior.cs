/*
 * Runs a lawn mower that the player turns on or off by clicking inside its trigger. Its state, a
 * standing point and a stop action are exposed through the GPIBehavior overrides. Starting it
 * shows the grass effect and unmutes the AudioSource. Closing it hides the effect and mutes the
 * sound; when an Interrupteur has registered itself, closing also resets that switch's outline to
 * green. Interrupteur can also mark the mower active by setting isActivated directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LawnMoerBehavior : GPIBehavior
{
    private bool canActivate = false;

    public bool isActivated = false;

    public Outline LawnMoerOutline;
    Color LawnMoerColor;

    public Transform closeLawnMoerPos;

    public GameObject iconControl;
    public Interrupteur interrupteur;

    public GameObject vfxGazon;

    void Start()
    {
        canActivate = false;

        LawnMoerOutline = GetComponent<Outline>();
        LawnMoerColor.a = 0;
        LawnMoerOutline.OutlineColor = LawnMoerColor;
        //audio
        GetComponent<AudioSource>().mute = true;
    }

    public override bool getIsActivated()
    {
        return isActivated;
    }

    public override Vector3 getDestination()
    {
        return closeLawnMoerPos.position;
    }

    public override void doAction()
    {
        closeLawnMoer();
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
                    StartCoroutine(startLawnMoer());
                    // After a start, clicks are ignored until the player re-enters the trigger;
                    // only then does a click close the mower.
                    canActivate = false;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    closeLawnMoer();
                }
            }
        }
    }
    IEnumerator startLawnMoer()
    {
        // StartCoroutine runs this body up to its first yield at once, so the state, effect and
        // sound change in the same frame as the click.
        isActivated = true;
        vfxGazon.SetActive(true);
        GetComponent<AudioSource>().mute = false;
        yield return new WaitForSeconds(0.1f);
    }
    public void closeLawnMoer()
    {
        isActivated = false;
        vfxGazon.SetActive(false);
        GetComponent<AudioSource>().mute = true;
        // interrupteur is null when no switch has registered; this check lets the mower close
        // either way.
        if (interrupteur != null)
        {
            interrupteur.resetInterrupteur();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        LawnMoerOutline.OutlineMode = Outline.Mode.OutlineVisible;
        LawnMoerOutline.OutlineColor = Color.green;
        iconControl.SetActive(true);
        if (other.gameObject.tag == "Player")
        {
            canActivate = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        LawnMoerColor.a = 0;
        LawnMoerOutline.OutlineColor = LawnMoerColor;
        iconControl.SetActive(false);
        if (other.gameObject.tag == "Player")
        {
            canActivate = false;
        }
    }
}
