/*
 * An interactive door: the player opens it with a left click while in its trigger, not holding
 * anything and not crouching, and closes it the same way or automatically when caught. Police
 * entering the trigger open it on their own, flagging the officer for one second. The GPIBehavior
 * overrides let other code ask whether it is open, where to stand to close it, and close it. The
 * outline colour shows whether the player may use the door.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OpenDoor : GPIBehavior
{
    public bool canOpen;
    public bool isOpen;
    public bool canClose;
    Animator openDoorAnim;
    Outline doorOutline;
    public Text OpenTxt;
    private Color doorColor;
    public Transform closeDoorPos;
    PoliceManager policeMan;
    PoliceBehavior police;
    public GameObject iconControl;

    void Start()
    {
        canOpen = false;
        canClose = false;
        isOpen = false;
        OpenTxt.text = "";
        openDoorAnim = GetComponent<Animator>();
        doorOutline = GetComponent<Outline>();
        // doorColor starts as all zeros, so the outline is fully transparent until the player
        // comes near.
        doorColor.a = 0;
        doorOutline.OutlineColor = doorColor;
    }

    public override bool getIsActivated() { return isOpen; }
    public override Vector3 getDestination() { return closeDoorPos.position; }
    public override void doAction() { closeDoor(); }

    // Update is called once per frame
    void Update()
    {  
        // These lookups are redone every frame; the officer reference is only taken once the
        // station reports a spawned police unit.
        policeMan = GameObject.FindGameObjectWithTag("PoliceStation").GetComponent<PoliceManager>();
        PlayerStats playerStats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
        PickUp playerPick = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUp>();

        if (policeMan.hasSpawnPolice == true)
        {
            police = GameObject.FindGameObjectWithTag("Police").GetComponent<PoliceBehavior>();
        }
        // isOpen turns true only after the 0.5 s delay, so the click that opens the door cannot
        // also close it; the open click is taken only while the door is shut, so the click that
        // closes it cannot also open it.
        if (canOpen == true && isOpen == false && Input.GetMouseButtonDown(0) && playerPick.isHolding == false)
        {
            StartCoroutine(openDoor());
        }

        if (isOpen == true && canClose == true )
        {
            if (Input.GetMouseButtonDown(0)  && playerPick.isHolding == false)
            {
                closeDoor();
            }

            // Being caught closes an open door even without a click, but only while canClose is
            // set.
            if (playerStats.isPlayerCaught == true)
            {
                closeDoor();
            }
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        PickUp playerPick = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUp>();
        ThirdPersonController playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<ThirdPersonController>();

        // Eligibility is judged only on entry: holding or crouching when stepping in turns the
        // outline red and grants neither flag.
        if (other.gameObject.tag == "Player" && playerPick.isHolding == false && playerController.isCrouch == false)
        {
            doorOutline.OutlineMode = Outline.Mode.OutlineVisible;
            doorOutline.OutlineColor = Color.green;
            iconControl.SetActive(true);

            if (isOpen == true)
            {
                canClose = true;
            }
            if (isOpen == false)
            {
                canOpen = true;
            }
        }
        else if (other.gameObject.tag == "Player" )
        {
            if (playerPick.isHolding == true || playerController.isCrouch == true)
            {
                doorOutline.OutlineColor = Color.red;
            }
        }
        if (other.gameObject.tag == "Police" && isOpen == false)
        {
            // isOpen is set before the coroutine starts, so further police contacts during the
            // opening do not start it again.
            isOpen = true;
            StartCoroutine(PoliceOpenDoor());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Zero alpha hides the outline again and both flags are cleared, so no click works
            // from outside.
            doorColor.a = 0;
            doorOutline.OutlineColor = doorColor;
            OpenTxt.text = "";
            canOpen = false;
            canClose = false;
            iconControl.SetActive(false);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // This makes a door that was opened while the player stood inside closable, since entry
        // only granted canOpen.
        if(isOpen == true)
        {
            canClose = true;
        }
    }
    

    IEnumerator openDoor()
    {
        GetComponent<AudioSource>().Play();
        OpenTxt.text = "";
        openDoorAnim.SetBool("IsOpening", true);
        yield return new WaitForSeconds(0.5f);
        isOpen = true;
    }

    IEnumerator PoliceOpenDoor()
    {
        GetComponent<AudioSource>().Play();
        // openDoorInt stays 1 for the one-second opening and is reset to 0 afterwards.
        police.openDoorInt = 1;
        OpenTxt.text = "";
        openDoorAnim.SetBool("IsOpening", true);
        yield return new WaitForSeconds(1);
        isOpen = true;
        police.openDoorInt = 0;
    }

    public void closeDoor()
    {
        GetComponent<AudioSource>().Play();
        OpenTxt.text = "";
        openDoorAnim.SetBool("IsOpening", false);
        isOpen = false;
    }


}
