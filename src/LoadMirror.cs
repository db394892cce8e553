/*
 * Flips this object horizontally from the saved Mirror setting, which is on when unset. With Menu
 * false this runs once in Start; with Menu true it reruns every frame.
 */
using UnityEngine;

public class LoadMirror : MonoBehaviour
{
    public bool Menu;

    private void Start()
    {
        if (Menu == false)
        {
            if (PlayerPrefs.GetInt("Mirror", 1) == 1)
            {
                Vector3 newScale = new Vector3(-1, 1, 1);
                // The whole local scale is replaced, so any other scale on this transform is reset
                // to 1.
                transform.localScale = newScale;
            }
            else
            {
                Vector3 newScale = new Vector3(1, 1, 1);
                transform.localScale = newScale;
            }
        }
    }
    void Update()
    {
        if (Menu == true)
        {
            if (PlayerPrefs.GetInt("Mirror", 1) == 1)
            {
                Vector3 newScale = new Vector3(-1, 1, 1);
                transform.localScale = newScale;
            }
            else
            {
                Vector3 newScale = new Vector3(1, 1, 1);
                transform.localScale = newScale;
            }
        }
    }
}
