using UnityEngine;

/// <summary>
/// The player's look sensitivity, set by Sensitivity and read by TouchpadScript, and whether the
/// pause menu is open, read by SlendrinaAI.
/// </summary>
public class FirstPersonController : MonoBehaviour
{
    public float sensitivity = 2f;
    public bool MenuEnabled;
}
