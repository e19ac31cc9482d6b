/*
 * Shows the crouch hint panel while the player is inside this trigger and hides it once the player
 * leaves.
 */
using UnityEngine;

public class CrouchTutoManager : MonoBehaviour
{
    public GameObject crouchPanel;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            crouchPanel.SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            crouchPanel.SetActive(false);
        }
    }
}
