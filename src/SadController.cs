using UnityEngine;

public class SadController : MonoBehaviour
{
    public Animator policeAnim;
    // Start is called before the first frame update
    void Start()
    {
        // Fires once when the object is created, so the sad animation plays from the start.
        policeAnim.SetTrigger("isSad");
    }
}
