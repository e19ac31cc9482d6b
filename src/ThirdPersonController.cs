/*
 * Moves and turns the player with a CharacterController relative to the camera's yaw, applies its
 * own gravity and handles crouching. Each frame it first applies the vertical velocity. Then, only
 * when PickUp.inAction is zero, it reads raw axis input to turn and move the player and to update
 * the animator. While PlayerStats reports the caught animation, the velocity is zeroed and nothing
 * moves. PickUp changes walkSpeed while a crate is carried.
 */
using UnityEngine;

public class ThirdPersonController : MonoBehaviour
{
    public float walkSpeed = 10;
    public float crouchSpeed = 5;
    public float heightCrouch = 1;
    public float turnSmoothTime = 0.1f;

    private PickUp pickUp;

    public CharacterController controller;
    public Transform cam;
    public float heightIdle;
    float turnSmoothVelocity;

    public bool isCrouch;

    // Gravity
    public float gravity = -10f;

    public Animator joeAnim;

    Vector3 velocity;

    // Update is called once per frame
    void Update()
    {
        PlayerStats player = GetComponent<PlayerStats>();

        if (player && player.playingCaughtAnim)
        {
            velocity = Vector3.zero;
        }
        else
        {
            PickUp pickUp = GetComponent<PickUp>();
            // to make the player go down in the air, to simulate him on the ground (caracontroller free)
            // On the ground the fall speed starts again from a small push down, so it doesn't build
            // up.
            if (controller.isGrounded && velocity.y < 0)
                velocity.y = -2f;
            // Example with gravity -10: starting from -2 on the ground, a 0.02-second frame adds
            // -0.2, giving -2.2.
            velocity.y += gravity * Time.deltaTime;
            controller.Move(velocity * Time.deltaTime);

            {
                if (pickUp.inAction == 0)
                {
                    float horizontal = Input.GetAxisRaw("Horizontal");
                    float vertical = Input.GetAxisRaw("Vertical");
                    Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;


                    if (direction.magnitude >= 0.1f)
                    {

                        // Example: pressing only right gives direction (1,0,0) and Atan2 gives 90
                        // degrees, so with camera yaw 30 the target heading is 120.
                        float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + cam.eulerAngles.y;
                        // SmoothDampAngle eases the visible turn over about turnSmoothTime, while
                        // movement uses the target angle directly.
                        float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
                        transform.rotation = Quaternion.Euler(0f, angle, 0f);

                        Vector3 moveDir = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
                        controller.Move(moveDir.normalized * walkSpeed * Time.deltaTime);

                    }

                    float speedPercent = direction.magnitude;
                    joeAnim.SetFloat("speedPercent", speedPercent, 0.1f, Time.deltaTime);

                    //Crouch
                    if (Input.GetKeyDown(KeyCode.LeftControl) && !pickUp.isHolding)
                    {
                        // Crouching is refused while a crate is held, so the crate's walkSpeed is
                        // not replaced here.
                        walkSpeed = crouchSpeed;
                        controller.height = heightCrouch;
                        controller.center = new Vector3(0, -0.5f, 0);
                        joeAnim.SetTrigger("isCrouch");
                        isCrouch = true;
                    }

                    // A release missed during an action or a catch still stands the player up.
                    if (Input.GetKeyUp(KeyCode.LeftControl) || (isCrouch && !Input.GetKey(KeyCode.LeftControl)))
                    {
                        // Standing resets walkSpeed to a fixed 10, not to a saved value.
                        walkSpeed = 10;
                        controller.height = heightIdle;
                        controller.center = new Vector3(0, 0, 0);
                        joeAnim.SetTrigger("isOutCrouch");
                        isCrouch = false;
                    }
                }
                
            }
        }
        
    }
}
