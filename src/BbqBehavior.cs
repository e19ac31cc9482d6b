/*
 * Lets the player turn a barbecue on or off by clicking while inside its trigger. Other code can
 * read its state, get a standing point and switch it off through the GPIBehavior overrides.
 * Turning it on shows the smoke effect and unmutes its AudioSource; closing hides the smoke and
 * mutes it again. Any collider that enters turns the outline green and shows the icon, and any
 * exit fades the outline to a transparent colour, but only a Player-tagged collider arms or
 * disarms clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BbqBehavior : GPIBehavior
{
    private bool canActivate = false;

    public bool isActivated = false;

    public Outline BbqOutline;
    Color bbqColor;

    public Transform closeBBQPos;

    public GameObject iconControl;

    public GameObject vfxSmoke;

    void Start()
    {
        canActivate = false;
        BbqOutline = GetComponent<Outline>();
        // bbqColor keeps its default zero components, so alpha 0 gives a fully transparent outline
        // colour that hides the highlight.
        bbqColor.a = 0;
        BbqOutline.OutlineColor = bbqColor;
        //audio
        GetComponent<AudioSource>().mute = true;
    }

    public override bool getIsActivated()
    {
        return isActivated;
    }

    public override Vector3 getDestination()
    {
        return closeBBQPos.position;
    }

    public override void doAction()
    {
        closeBBQ();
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
                    StartCoroutine(startBBQ());
                    // Clearing canActivate after starting makes further clicks do nothing until
                    // the player leaves and re-enters the trigger; only then can a click close the
                    // barbecue.
                    canActivate = false;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    closeBBQ();
                }
            }
        }
    }
    IEnumerator startBBQ()
    {
        isActivated = true;
        vfxSmoke.SetActive(true);
        GetComponent<AudioSource>().mute = false;
        yield return new WaitForSeconds(0.1f);
    }
    public void closeBBQ()
    {
        vfxSmoke.SetActive(false);
        isActivated = false;
        GetComponent<AudioSource>().mute = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        BbqOutline.OutlineMode = Outline.Mode.OutlineVisible;
        BbqOutline.OutlineColor = Color.green;
        iconControl.SetActive(true);
        if (other.gameObject.tag == "Player")
        {
            canActivate = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        bbqColor.a = 0;
        BbqOutline.OutlineColor = bbqColor;
        iconControl.SetActive(false);
        if (other.gameObject.tag == "Player")
        {
            canActivate = false;
        }
    }
}
