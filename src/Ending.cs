using UnityEngine;
using UnityEngine.SceneManagement; // Sahne yönetimi için bu kütüphaneyi ekledik.

public class Ending : MonoBehaviour
{
  void Start()
  {
    // Returns to the menu eight seconds after start, counted in scaled time.
    Invoke("End", 8f);
  }

  void End()
  {
    SceneManager.LoadScene("Menu");
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;
  }
}
