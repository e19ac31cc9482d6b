/*
 * Copies the bunker's crate totals into three sliders and lights a marker once each total reaches
 * its minimum.
 */
using UnityEngine.UI;
using UnityEngine;

public class JaugeManager : MonoBehaviour
{
    public Slider jaugeFood;
    public Slider jaugeDrink;
    public Slider jaugeRess;

    public GameObject lightFood;
    public GameObject lightDrink;
    public GameObject lightRess;

    public void SetHUD(BunkerCrateManager bunker)
    {
        // A Slider clamps its value to maxValue, so a food total above maxFood shows as a full
        // gauge.
        jaugeFood.maxValue = bunker.maxFood;
        jaugeFood.value = bunker.totalFoodStats;

        jaugeDrink.maxValue = bunker.maxDrink;
        jaugeDrink.value = bunker.totalDrinkStats;

        jaugeRess.maxValue = bunker.maxFuel;
        jaugeRess.value = bunker.totalFuelStats;
    }

    public void UpdateHUD(BunkerCrateManager bunker)
    {
        jaugeFood.value = bunker.totalFoodStats;
        jaugeDrink.value = bunker.totalDrinkStats;
        jaugeRess.value = bunker.totalFuelStats;

        // Lights are only switched on here, so a light stays lit even if boxes later leave the
        // bunker.
        if(bunker.totalFoodStats >= bunker.minFood)
        {
            lightFood.SetActive(true);
        }

        if(bunker.totalDrinkStats >= bunker.minDrink)
        {
            lightDrink.SetActive(true);
        }

        if(bunker.totalFuelStats >= bunker.minFuel)
        {
            lightRess.SetActive(true);
        }
    }

}
