/*
 * Highlights a crate and shows its control icon while the player is inside its trigger with empty
 * hands. Update looks up the player's PickUp every frame; it hides the outline and icon whenever
 * isHolding is true and restores them once the hands are free and canInteract is still set. The
 * trigger callbacks set canInteract, showing the outline on entry and hiding it on exit.
 */
using UnityEngine;

public class Interact : MonoBehaviour
{
    public bool canInteract = false;
    public ThirdPersonController player;
    public PickUp playerPick;
    private float currentTime;
    public bool isInspecting = false;
    public bool inspectionDone = false;
    public Transform sliderRotation;
    private Outline boxOutline;
    private float cooldownTime = 3f;
    public GameObject iconControl;

    void Start()
    {
        isInspecting = false;
        inspectionDone = false;
        boxOutline = GetComponentInChildren<Outline>();
        // The outline starts disabled; the first player entry enables it, and later exits only
        // hide it through OutlineHidden.
        boxOutline.enabled = false;
        boxOutline.OutlineMode = Outline.Mode.OutlineHidden;
    }

    void Update()
    {
        playerPick = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUp>();
        // Holding takes precedence over canInteract, so no crate in range is highlighted while the
        // player's hands are full.
        if (playerPick.isHolding == true)
        {
            boxOutline.OutlineColor = Color.yellow;
            boxOutline.OutlineMode = Outline.Mode.OutlineHidden;
            iconControl.SetActive(false);
        }
        else if (canInteract)
        {
            // Empty hands again: a crate still in reach shows its highlight and icon.
            boxOutline.OutlineColor = Color.green;
            boxOutline.OutlineMode = Outline.Mode.OutlineVisible;
            iconControl.SetActive(true);
        }
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            boxOutline.enabled = true;
            boxOutline.OutlineColor = Color.green;
            boxOutline.OutlineMode = Outline.Mode.OutlineVisible;
            iconControl.SetActive(true);
            canInteract = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        boxOutline = GetComponentInChildren<Outline>();
        if (other.gameObject.tag == "Player")
        {
            boxOutline.OutlineColor = Color.yellow;
            boxOutline.OutlineMode = Outline.Mode.OutlineHidden;
            canInteract = false;
            cooldownTime = 3f;
            iconControl.SetActive(false);
        }
    }
}
