using UnityEngine;

/// <summary>
/// The police's view of the player. PoliceBehavior clears playerIsInPoliceFOV itself after a catch.
/// </summary>
public class FieldOfViewPolice : FieldOfView
{
    public bool playerIsInPoliceFOV;

    void Update()
    {
        targetPlayer = FindVisibleTarget();
        playerIsInPoliceFOV = targetPlayer != null;
    }
}
