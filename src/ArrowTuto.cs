/*
 * Hides the arrow while a Player- or Bunker-tagged collider stays in the trigger, and shows it
 * again when any collider leaves.
 */
using UnityEngine;

public class ArrowTuto : MonoBehaviour
{
    public GameObject arrow;
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Bunker")
        {
            arrow.SetActive(false);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        arrow.SetActive(true);
    }
}
