using UnityEngine;

/// <summary>
/// Looks for objects of one tag within viewRadius and inside viewAngle around its forward
/// direction. A resident's watches "Player", the player's watches "Box".
/// </summary>
public class FieldOfView : MonoBehaviour
{
    public float viewRadius = 5f;
    [Range(0, 360)]
    public float viewAngle = 90f;
    public string targetTag = "Player";

    public GameObject targetPlayer;
    public bool isInFOV;

    void Update()
    {
        targetPlayer = FindVisibleTarget();
        isInFOV = targetPlayer != null;
    }

    /// <summary>
    /// The first object of targetTag in view, or null. Height is left out, so a carried crate
    /// counts as in front.
    /// </summary>
    protected GameObject FindVisibleTarget()
    {
        foreach (GameObject target in GameObject.FindGameObjectsWithTag(targetTag))
        {
            Vector3 dirToTarget = target.transform.position - transform.position;
            dirToTarget.y = 0;
            if (dirToTarget.magnitude <= viewRadius && Vector3.Angle(transform.forward, dirToTarget) <= viewAngle / 2)
            {
                return target;
            }
        }
        return null;
    }
}
