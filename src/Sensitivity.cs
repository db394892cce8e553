using UnityEngine;
using UnityEngine.UI; // Slider kullanmak için

/// <summary>
/// Loads mouse or touch sensitivity into the controller and slider, and saves every slider change.
/// </summary>
public class Sensitivity : MonoBehaviour
{
    public Slider sensitivitySlider; // Kullanıcının hassaslığı ayarlayabileceği Slider
    public FirstPersonController firstPersonController; // FirstPersonController sınıfındaki hassaslık değerine erişmek için referans

    private float savedSensitivity; // PlayerPrefs'tan okunan hassaslık değeri

    void Start()
    {
        // PlayerPrefs'tan hassaslık değerini oku
        savedSensitivity = PlayerPrefs.GetFloat("Sensitivity", firstPersonController.sensitivity);
        // Slider'a hassaslık değerini ata
        sensitivitySlider.value = savedSensitivity;
        // FirstPersonController'daki hassaslık değerini güncelle
        firstPersonController.sensitivity = savedSensitivity;

        // Slider'da değer değişiklik olayını dinle
        sensitivitySlider.onValueChanged.AddListener(delegate { OnSensitivityChanged(); });
    }

    void OnSensitivityChanged()
    {
        float newSensitivity = sensitivitySlider.value;
        firstPersonController.sensitivity = newSensitivity;
        savedSensitivity = newSensitivity;

        // Hassaslık değerini PlayerPrefs'e kaydet
        PlayerPrefs.SetFloat("Sensitivity", savedSensitivity);
        // Saves on every drag step, writing to disk often while the slider moves.
        PlayerPrefs.Save();
    }
}
