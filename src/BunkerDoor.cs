using UnityEngine;

public class BunkerDoor : MonoBehaviour
{
    GameManager _gameManager;
    bool canOpen;

    void Start()
    {
        _gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    }

    // The click is read once a frame here, not in a physics callback that may run zero or several
    // times a frame.
    void Update()
    {
        if (canOpen && Input.GetMouseButtonDown(1))
        {
            Debug.Log("Player try OpenDoor");
            PlayerTryToOpenDoor();
        }
    }

    /// <summary>
    /// The right mouse button works only while the player is inside the trigger.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            canOpen = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            canOpen = false;
        }
    }

    void PlayerTryToOpenDoor()
    {
        _gameManager.Victoire();
    }

    /// <summary>
    /// Shows the victory screen and freezes time.
    /// </summary>
    public void OnEnd()
    {
        _gameManager.FinishGame();
    }
}
