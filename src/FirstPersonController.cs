using UnityEngine;

/// <summary>
/// The player's look sensitivity, set by Sensitivity and read by TouchpadScript, and whether the
/// pause menu object is shown, taken each frame and read by SlendrinaAI; with no menu object it
/// stays false.
/// </summary>
public class FirstPersonController : MonoBehaviour
{
    public float sensitivity = 2f;
    public bool MenuEnabled;
    public GameObject Menu;

    void Update()
    {
        MenuEnabled = Menu != null && Menu.activeSelf;
    }
}
