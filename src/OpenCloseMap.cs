/*
 * On each R press, if the GameController's TakeMap has isTaked set, flips isOpened. Opening
 * activates MapCamera and MapOpen and hides MapClose, and closing does the reverse. Without the
 * map, the key press is ignored and nothing changes.
 */
using UnityEngine;

public class OpenCloseMap : MonoBehaviour
{
    public GameObject MapOpen, MapCamera, MapClose, GameController;
    public bool isOpened;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            if(GameController.GetComponent<TakeMap>().isTaked == true)
            {
                if (isOpened == false)
                {
                    isOpened = true;
                    MapCamera.SetActive(true);
                    MapClose.SetActive(false);
                    MapOpen.SetActive(true);
                }
                else
                {
                    isOpened = false;
                    MapCamera.SetActive(false);
                    MapClose.SetActive(true);
                    MapOpen.SetActive(false);
                }
            }
        }
    }
}
