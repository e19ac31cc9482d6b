/*
 * Late in each frame, turns this object to face the same way as the main camera.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public GameObject cam;

    void Awake() 
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        
    }

    void LateUpdate ()
    {
        transform.LookAt(transform.position + cam.GetComponent<Transform>().forward);
    }
}
