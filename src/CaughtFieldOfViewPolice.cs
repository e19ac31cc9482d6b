using UnityEngine;

/// <summary>
/// The police's short catching range. The first time the player comes within it, the player is
/// caught and loses one life.
/// </summary>
public class CaughtFieldOfViewPolice : FieldOfView
{
    public bool playerHasBeenCaught;

    void Update()
    {
        targetPlayer = FindVisibleTarget();
        if (targetPlayer != null && !playerHasBeenCaught)
        {
            playerHasBeenCaught = true;
            targetPlayer.GetComponent<PlayerStats>().damageHealth();
        }
    }
}
