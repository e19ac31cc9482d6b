/*
 * Destroys a Police-tagged object that enters this trigger and clears the PoliceStation's
 * hasSpawnPolice flag, so PoliceManager can spawn another officer. It also sets AudioManager back
 * to theme index 0. Before that, it requires policeGameObject to be assigned and to carry a
 * PoliceBehavior, and it logs a message and returns otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoliceExit : MonoBehaviour
{
    public GameObject policeGameObject;

    private void OnTriggerEnter(Collider other)
    {
        if (policeGameObject == null)
        {
            Debug.Log("Impossible de trouver le gameObject avec le tag Police.");
            return;
        }

        if (policeGameObject.GetComponent<PoliceBehavior>() == null)
        {
            Debug.Log("Impossible de trouver l'objet avec le tag Police n'a pas de PoliceBehavior.");
            return;
        }

        if (other.gameObject.tag == "Police")
        {
            GameObject.FindGameObjectWithTag("PoliceStation").GetComponent<PoliceManager>().hasSpawnPolice = false;
            Destroy(other.gameObject);
            FindObjectOfType<AudioManager>().i = 0; // remet le theme en normal
            FindObjectOfType<AudioManager>().CheckTheme();
        }
    }
}
