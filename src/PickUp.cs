/*
 * Lets the player pick up and drop a Box-tagged object with the right mouse button and carry it at
 * a hold point. Trigger enter and exit decide which crate is selected. Update starts a pick-up or
 * drop coroutine, and each coroutine waits for its animation before it moves the crate. The
 * inAction counter blocks new input while a coroutine runs. PlayerStats raises and lowers the same
 * counter, and ThirdPersonController reads it to stop movement. CrateDrop releases a held crate at
 * once, without animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickUp : MonoBehaviour
{
    public Transform objectPos;
    public GameObject selectedObject;
    public bool isHolding;
    public bool touched;

    public Animator joeAnim;
    public float crateWalkSpeed = 8f;
    public float animPickUpTime = 0.8f;
    public float animDropTime = 0.8f;

    /// <summary>
    /// Count of running actions. This script and ThirdPersonController act on input only while it
    /// is zero.
    /// </summary>
    public int inAction;

    void Update()
    {
        FieldOfView myFOW = GetComponentInChildren<FieldOfView>();
        ThirdPersonController playerController = GetComponent<ThirdPersonController>();

        //when player is near a pickable object
        if (myFOW.isInFOV && !playerController.isCrouch && selectedObject)
        {
            if (Input.GetMouseButtonDown(1) && !isHolding && inAction == 0)
            {
                // isHolding flips on the press, before the delay, so the trigger-exit rule keeps
                // the crate selected while the animation plays.
                isHolding = !isHolding;
                inAction++;
                StartCoroutine(JoePickUp());
            }
            else if (Input.GetMouseButtonDown(1) && isHolding && inAction == 0)
            {
                isHolding = !isHolding;
                inAction++;
                StartCoroutine(JoeDropIt());
            }
        }

    }

    IEnumerator JoePickUp()
    {
        ThirdPersonController player = GetComponent<ThirdPersonController>();
        joeAnim.SetTrigger("isPicking");
        yield return new WaitForSeconds(animPickUpTime);
        // Carrying slows the player to crateWalkSpeed. JoeDropIt and CrateDrop put the speed back
        // to a fixed 10.
        player.walkSpeed = crateWalkSpeed;

        // Zeroing the velocities, parenting the crate to the hold point and making it kinematic
        // lets it follow the player without physics moving it.
        selectedObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        selectedObject
            .GetComponent<Rigidbody>()
            .angularVelocity = Vector3.zero;

        selectedObject.transform.parent = objectPos.transform;
        selectedObject.transform.position = objectPos.transform.position;

        selectedObject.GetComponent<Rigidbody>().useGravity = false;
        selectedObject.GetComponent<Rigidbody>().isKinematic = true;

        inAction--;
    }

    IEnumerator JoeDropIt()
    {
        ThirdPersonController player = GetComponent<ThirdPersonController>();
        joeAnim.SetTrigger("isDropping");
        yield return new WaitForSeconds(animDropTime);
        player.walkSpeed = 10f;

        selectedObject
                .transform
                .SetParent(null);

        selectedObject.GetComponent<Rigidbody>().useGravity = true;
        selectedObject.GetComponent<Rigidbody>().isKinematic = false;
        selectedObject.transform.position = objectPos.transform.position;

        // isHolding was already cleared on the press; setting it again keeps it false once the
        // wait is over.
        isHolding = false;
        inAction--;
    }

    /// <summary>
    /// Drops the crate at once, with no animation and no change to inAction. It does nothing unless
    /// a crate is held.
    /// </summary>
    public void CrateDrop()
    {
        if (isHolding)
        {
            GetComponent<ThirdPersonController>().walkSpeed = 10f;

            selectedObject.transform.SetParent(null);

            selectedObject.GetComponent<Rigidbody>().useGravity = true;
            selectedObject.GetComponent<Rigidbody>().isKinematic = false;
            selectedObject.transform.position = objectPos.transform.position;

            isHolding = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // A new box becomes selected only while empty-handed, so a held crate stays the selection.
        if (other.gameObject.tag == ("Box") && !isHolding)
        {
            selectedObject = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the selected crate is let go when it leaves. Kept while holding, so walking away
        // with a crate still leaves it selected for the drop.
        if (selectedObject == other.gameObject && !isHolding)
        {
            selectedObject = null;
        }
    }
}
