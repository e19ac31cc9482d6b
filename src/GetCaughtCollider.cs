/*
 * While a Player-tagged collider stays inside this trigger, it marks that player caught and then
 * destroys this object.
 */
using UnityEngine;

public class GetCaughtCollider : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerStats playerStats = other.GetComponent<PlayerStats>();
            playerStats.isPlayerCaught = true;
            Destroy(gameObject);
        }
    }
}
