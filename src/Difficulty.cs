/*
 * Each handler stores a difficulty level from 1 (Easy) to 5 (Impossible) under the Difficulty key.
 * It then loads the same first level scene, unlocks the cursor and resets timeScale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Difficulty : MonoBehaviour
{
  public void Easy()
  {
    PlayerPrefs.SetInt("Difficulty", 1);

    SceneManager.LoadScene("level1.split0");
    // LoadScene finishes on a later frame, and timeScale and the cursor state are global, so these
    // lines still take effect in the new scene.
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;
  }

  public void Medium()
  {
    PlayerPrefs.SetInt("Difficulty", 2);

    SceneManager.LoadScene("level1.split0");
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;
  }

  public void Hard()
  {
    PlayerPrefs.SetInt("Difficulty", 3);

    SceneManager.LoadScene("level1.split0");
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;
  }

  public void Extreme()
  {
    PlayerPrefs.SetInt("Difficulty", 4);

    SceneManager.LoadScene("level1.split0");
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;
  }

  public void Impossible()
  {
    PlayerPrefs.SetInt("Difficulty", 5);

    SceneManager.LoadScene("level1.split0");
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;
  }
}
