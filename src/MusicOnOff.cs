/*
 * Each frame shows or hides Music from the saved MusicOn setting; it is shown when the key is
 * unset.
 */
using UnityEngine;

public class MusicOnOff : MonoBehaviour
{
    public GameObject Music;
    void Update()
    {
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            Music.SetActive(true);
        }
        else
        {
            Music.SetActive(false);
        }
    }
}
