/*
 * Tracks which tagged boxes sit inside this trigger, sums their food, drink and fuel values, and
 * tells the GameManager once all three sums reach their minimums. The HUD gauges read the totals
 * and max fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BunkerCrateManager : MonoBehaviour
{
    GameManager _gameManager;
    
    public int totalFoodStats;
    public int totalDrinkStats;
    public int totalFuelStats;

    List<GameObject> boxes;

    public Text food;
    public Text drink;
    public Text fuel;

    public int minFood;
    public int minDrink;
    public int minFuel;

    public int maxFood;
    public int maxDrink;
    public int maxFuel;

    public JaugeManager jaugesHUD;

    void Start()
    {
        boxes = new List<GameObject>();

        _gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    }

    void CheckCratesStats()
    {
        // Totals are rebuilt from the list each time, so a box leaving is subtracted correctly;
        // for example, boxes worth food 2 and 1 give 3, which meets a minFood of 3.
        totalFoodStats = 0;
        totalDrinkStats = 0;
        totalFuelStats = 0;

        for (int i = 0; i < boxes.Count; i++)
        {
            CratesStats cStat = boxes[i].GetComponent<CratesStats>();
            totalFoodStats += cStat.foodStat;
            totalDrinkStats += cStat.drinkStat;
            totalFuelStats += cStat.fuelStat;
        }

        if (totalFoodStats >= minFood && totalDrinkStats >= minDrink && totalFuelStats >= minFuel)
        {
            _gameManager.ReadyForIsolement();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Box")
        {
            OnTriggerStay(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay fires on every physics step, so the Contains check keeps each box counted
        // once.
        if (other.gameObject.tag == "Box" && !boxes.Contains(other.gameObject))
        {
            boxes.Add(other.gameObject);

            CheckCratesStats();
            //Check box stats
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Box")
        {
            boxes.Remove(other.gameObject);
            CheckCratesStats();
        }
    }
}
