/*
 * Holds a crate's trap flag, its food, drink and fuel values and a touch flag, and caches the
 * Player-tagged object's PickUp at start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CratesStats : MonoBehaviour
{
    public bool isTrapBox;
    public int foodStat;
    public int drinkStat;
    public int fuelStat;

    public bool touchedObject;
    private PickUp playerPickUp;

    public int sameObjInt;
    // Start is called before the first frame update
    void Start()
    {
        playerPickUp = GameObject.FindGameObjectWithTag("Player").GetComponent<PickUp>();
    }
}
