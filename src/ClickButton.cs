/*
 * Button handlers that play a sound through one shared AudioSource. Most of them play Click.
 * PlayClick plays Jumpscare and shows FaceScary until Hide turns it off. MainMenuClick also loads
 * the menu scene, and QuitClick also quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement; // Sahne yönetimi için bu kütüphaneyi ekledik.

public class ClickButton : MonoBehaviour
{
  public AudioClip Click; // Buradaki kodlar butonlara bastığımızda tıkırdayan sesi oynatmaya yarar.
  public AudioClip Jumpscare;
  public GameObject FaceScary;
  public AudioSource sesKaynagi;

  public void MainMenuClick()
  {
    sesKaynagi.clip = Click;
    Time.timeScale = 1f;
    sesKaynagi.Play();
    SceneManager.LoadScene("Menu"); // "Menu" sahnesini yükle
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;
  }

  public void ResumeClick()
  {
    sesKaynagi.clip = Click;
    sesKaynagi.Play();
  }

  public void PlayClick()
  {
    sesKaynagi.clip = Jumpscare;
    sesKaynagi.Play();
    FaceScary.SetActive(true);
    // Invoke counts scaled time, so Hide runs 0.4 seconds later and waits longer while timeScale
    // is 0.
    Invoke("Hide", 0.4f);
  }

  public void DifficultyClick()
  {
    sesKaynagi.clip = Click;
    sesKaynagi.Play();
  }

  public void BackClick()
  {
    sesKaynagi.clip = Click;
    sesKaynagi.Play();
  }

  public void FaceScare()
  {
    sesKaynagi.clip = Click;
    sesKaynagi.Play();
  }

  public void QuitClick()
  {
    sesKaynagi.clip = Click;
    sesKaynagi.Play();
    Application.Quit();
  }

  void Hide()
  {
    FaceScary.SetActive(false);
  }
}
