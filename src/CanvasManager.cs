/*
 * Shows the canvas when the scene starts and whenever the player enters this trigger, and hides it
 * when the player leaves; other tags are ignored.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{
    public GameObject canvas;
    public void Start()
    {
        canvas.SetActive(true);
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            canvas.SetActive(true);
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            canvas.SetActive(false);
        }
    }
}
