using UnityEngine;

/// <summary>
/// The player's health on the GameController, full at 100; enemies, rats and Slendrina lower it.
/// </summary>
public class Health : MonoBehaviour
{
    public float currentHealth = 100f;
}
