/*
 * Binds the HUD to the bunker's crate manager once at Start, then refreshes the gauge values and
 * lights every frame.
 */
using UnityEngine;

public class JaugesMotor : MonoBehaviour
{
    public GameObject bunkerPrefab;
    public JaugeManager jaugesHUD;
    BunkerCrateManager bunker;

    void Start()
    {
        bunker = bunkerPrefab.GetComponent<BunkerCrateManager>();

        jaugesHUD.SetHUD(bunker);
    }

    public void Update()
    {
        jaugesHUD.UpdateHUD(bunker);
    }

}
