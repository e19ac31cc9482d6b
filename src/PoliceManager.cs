/*
 * Spawns one police officer at the station when any Habitant-tagged object is panicking.
 * FixedUpdate rescans all habitants each step, and hasSpawnPolice plus the police reference block
 * further spawns until PoliceExit clears the flag and destroys the officer.
 */
using UnityEngine;
using UnityEngine.AI;

public class PoliceManager : MonoBehaviour
{
    public GameObject[] habitants;
    Habitant[] habitantCS;
    public bool hasSpawnPolice;
    public GameObject policePrefab;
    private GameObject police;
    public Transform policeStationSpawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        hasSpawnPolice = false;
    }

    void FixedUpdate()
    {
        habitants = GameObject.FindGameObjectsWithTag("Habitant");
        habitantCS = new Habitant[habitants.Length];
        for (int i = 0; i < habitants.Length; i++)
        {
            habitantCS[i] = habitants[i].GetComponent<Habitant>();
            if (habitantCS[i].isPanicking == true && hasSpawnPolice == false && police == null)
            {
                    // Setting the flag before spawning makes later panicking habitants in the same
                    // loop skip the spawn.
                    hasSpawnPolice = true;
                    SpawnPolice();
            }
        }
    }
    void SpawnPolice()
    {
        police = Instantiate(policePrefab, policeStationSpawnPoint.position, policeStationSpawnPoint.rotation);
        FindObjectOfType<AudioManager>().i = 2;
        FindObjectOfType<AudioManager>().CheckTheme();
    }
}
