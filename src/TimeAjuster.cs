using UnityEngine;

public class TimeAjuster : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Restores normal speed, because a time scale of 0 survives scene loads.
        Time.timeScale = 1;
    }
    
}
