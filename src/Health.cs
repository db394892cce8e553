using UnityEngine;

/// <summary>
/// The player's health on the GameController, full at 100; the rats and Slendrina lower it,
/// and the enemies' attacks go on while it is above 0.
/// </summary>
public class Health : MonoBehaviour
{
    public float currentHealth = 100f;
}
