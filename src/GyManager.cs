/*
 * Maps number keys to test actions each frame. Pressing 5 spawns a police prefab, and pressing 1
 * to 3 spawns food, supply or water crates, each as a child of its spawn transform. Releasing 0 or
 * 9 loads build scene 0 or 1.
 */
using UnityEngine;

public class GyManager : MonoBehaviour
{
    public GameObject Police;
    public Transform policeSpawnPos;
    public GameObject FoodCrates;
    public GameObject SupplyCrates;
    public GameObject WaterCrates;
    public Transform crateSpawnPos;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown("5"))
        {
            Instantiate(Police, policeSpawnPos);
        }
        if (Input.GetKeyDown("1"))
        {
            Instantiate(FoodCrates, crateSpawnPos);
        }
        if (Input.GetKeyDown("2"))
        {
            Instantiate(SupplyCrates, crateSpawnPos);
        }
        if (Input.GetKeyDown("3"))
        {
            Instantiate(WaterCrates, crateSpawnPos);
        }
        if (Input.GetKeyUp("0"))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        if (Input.GetKeyUp("9"))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
        
    }
}
