using UnityEngine;
using UnityEngine.UI;

public class CheatForDevs : MonoBehaviour
{
    //Reference aux bouttons
    public Button lvl2Button;
    public Button lvl3Button;

    public Image lvl2Img;
    public Image lvl3Img;
    
    // Update is called once per frame
    void Update()
    {
        //Check for quand le player appuie sur la touche 9
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            //aller chercher le boolean static dans le gamemanager
            GameManager.unlockLevel2 = true;
            GameManager.unlockLevel3 = true;
        }
    }
}
