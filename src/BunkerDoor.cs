using UnityEngine;

public class BunkerDoor : MonoBehaviour
{
    GameManager _gameManager;

    void Start()
    {
        _gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    }

    /// <summary>
    /// The right mouse button works only while the player is inside the trigger.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if(Input.GetMouseButtonDown(1))
            {
                Debug.Log("Player try OpenDoor");
                PlayerTryToOpenDoor();
            }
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
