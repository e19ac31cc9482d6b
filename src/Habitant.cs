using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A resident panics while its FieldOfView sees the player. It walks to any of its distractions
/// that is running, puts it out through doAction, then walks back to where it stood.
/// </summary>
public class Habitant : MonoBehaviour
{
    public bool isPanicking;
    public GPIBehavior[] distractions;

    FieldOfView fov;
    NavMeshAgent navMeshAgent;
    Vector3 homePos;
    Quaternion homeRotation;
    GPIBehavior currentDistraction;

    void Start()
    {
        fov = GetComponentInChildren<FieldOfView>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        homePos = transform.position;
        homeRotation = transform.rotation;
    }

    void Update()
    {
        isPanicking = fov.isInFOV;

        if (currentDistraction == null)
        {
            currentDistraction = System.Array.Find(distractions, distraction => distraction.getIsActivated());
            if (currentDistraction != null)
            {
                navMeshAgent.SetDestination(currentDistraction.getDestination());
            }
            // Back where it stood, it looks where it looked before.
            else if ((transform.position - homePos).magnitude < 0.1f)
            {
                transform.rotation = homeRotation;
            }
        }
        // Close enough to reach it: put it out and go home.
        else if ((transform.position - currentDistraction.getDestination()).magnitude <= 1f)
        {
            currentDistraction.doAction();
            currentDistraction = null;
            navMeshAgent.SetDestination(homePos);
        }
    }
}
