/*
 * Base for interactive props: getIsActivated, getDestination and doAction throw unless a subclass
 * overrides them, as BbqBehavior, LawnMoerBehavior and SwitchBehavior do.
 */
using UnityEngine;

public class GPIBehavior : MonoBehaviour
{
    public virtual bool getIsActivated()
    {
        throw new System.Exception("getIsActivated() is not defined");
    }

    public virtual Vector3 getDestination()
    {
        throw new System.Exception("getDestination() is not defined");
    }

    public virtual void doAction()
    {
        throw new System.Exception("doAction() is not defined");
    }
}
