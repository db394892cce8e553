using UnityEngine;

/// <summary>
/// Freezes the game whenever the menu object is active and restores normal speed otherwise, checked
/// every frame.
/// </summary>
public class StopGame : MonoBehaviour
{
    public GameObject Menu;

    private bool hizDurduruldu = false;
    // Update is called once per frame
    void Update()
    {
        if (Menu.activeSelf == true)
        {
            Time.timeScale = 0f; // Oyunu durdur
        }
        else
        {
            // Forces timeScale to 1 every frame the menu is hidden, overriding any other slow
            // motion.
            Time.timeScale = 1f; // Hızı normale getir
        }
    }
    public void Resume()
    {
        Menu.SetActive(false);
    }
}
