using UnityEngine;

public class DanceController : MonoBehaviour
{
    public Animator joeAnim;

    // Start is called before the first frame update
    void Start()
    {
        // Fired once on start. Any further dancing is left to the animator.
        joeAnim.SetTrigger("isDancing");
    }


}
