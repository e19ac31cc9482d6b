/*
 * Moves a Rigidbody from the horizontal and vertical axes, relative to the way it faces, and
 * toggles a crouch with the left Control key. While PlayerStats reports the caught animation, the
 * whole velocity is set to zero and no input is read.
 */
using UnityEngine;

public class PlayerMouvement : MonoBehaviour
{
    public float speed;
    public Rigidbody rb;
    public bool isCrouch;
    CapsuleCollider crouchCollider;

    // Update is called once per frame
    void Update()
    {
        PlayerStats player = GetComponent<PlayerStats>();

        if (player && player.playingCaughtAnim)
        {
            rb.velocity = Vector3.zero;
        }
        else
        {
            move();

            if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                crouchCollider = GetComponent<CapsuleCollider>();
                // Crouching sets capsule height 1, speed 5 and mass 0.01. Standing restores 2.18,
                // 8 and 1.
                crouchCollider.height = 1f;
                isCrouch = true;
                speed = 5;
                rb.mass = 0.01f;
            }

            // A release missed while caught still stands the player up.
            if (Input.GetKeyUp(KeyCode.LeftControl) || (isCrouch && !Input.GetKey(KeyCode.LeftControl)))
            {
                crouchCollider = GetComponent<CapsuleCollider>();
                crouchCollider.height = 2.18f;
                isCrouch = false;
                speed = 8;
                rb.mass = 1;
            }

        }

    }

    private void move()
    {
        float hMove = Input.GetAxis("Horizontal");
        float vMove = Input.GetAxis("Vertical");

        Vector3 playerMovement = transform.right * hMove + transform.forward * vMove;

        playerMovement *= speed;

        // Keeps the vertical velocity from physics, so input does not overwrite gravity or falls.
        playerMovement.y = rb.velocity.y;
        rb.velocity = playerMovement;
    }
}
