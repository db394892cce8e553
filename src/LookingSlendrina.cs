/*
 * Each frame sweeps a box from the Camera transform along MainCamera's forward direction against
 * the lendrina layers. The player counts as looking only when the first hit is this object.
 * Looking turns on the sound and sets Stop. The first frame after looking ends turns the sound
 * off, calls Slendrina.TeleportStart once and clears Stop. While looking, if a second ray hits the
 * Look layers, the camera is turned to face this object and health drains by difficulty.
 */
using UnityEngine;

public class LookingSlendrina : MonoBehaviour
{
    public Camera MainCamera;
    public SlendrinaAI Slendrina;
    public GameObject Sound;
    public Health GameController;
    /// <summary>
    /// Stop starts true, so the first frame without a hit also calls TeleportStart once.
    /// </summary>
    public bool Stop = true;

    public Transform Camera; // Karakterin objesi burada tutulacak
    public float MaxDistance = 25f;
    public float boxWidth = 1f; // Kutunun genişliği
    public float boxHeight = 1f; // Kutunun yüksekliği
    public float BoxDepth = 10f; // Kutunun derinliği

    public bool Looking;
    public LayerMask Look;
    public LayerMask lendrina;

    private bool loaded;
    private bool loaded2;

    void Update()
    {
        Vector3 viewportPoint = MainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, MainCamera.nearClipPlane));
        // The half-extents halve the box sizes, so the defaults 1, 1 and 10 give 0.5, 0.5 and 5.
        Vector3 halfExtents = new Vector3(boxWidth / 2f, boxHeight / 2f, BoxDepth / 2f);
        RaycastHit hit;

        if (Physics.BoxCast(Camera.position, halfExtents, MainCamera.transform.forward, out hit, MainCamera.transform.rotation, MaxDistance, lendrina))
        {
            if (hit.collider.gameObject == gameObject)
            {
                Sound.SetActive(true);
                Stop = true;
                Looking = true;
            }
            else
            {
                Sound.SetActive(false);
                Looking = false;
                // Stop is still set from looking at this object, so looking away teleports her
                // once and clears it.
                if (Stop == true)
                {
                    Sound.SetActive(false);
                    Stop = false;
                    Slendrina.TeleportStart();
                    FadeSound();
                }
            }
        }
        else
        {
            Sound.SetActive(false);
            Looking = false;
            if (Stop == true)
            {
                Sound.SetActive(false);
                Stop = false;
                Slendrina.TeleportStart();
                FadeSound();
            }
        }      
        // Drains health while looking and the second ray hits the Look layers, by the second;
        // difficulty 1 takes 1.5 per second.
        if (Looking && Physics.Raycast(Camera.position, Camera.forward, out hit, 35f, Look))
        {
            Camera.LookAt(transform);
            // Difficulty is reread on each check, with 1 as the default. Difficulty 2 drains 2.5,
            // 3 drains 7.5 and 4 drains 12.5 per second, so two seconds at difficulty 3 cost 15.
            // Any other value drains nothing.
            if (PlayerPrefs.GetInt("Difficulty", 1) == 1)
            {
                GameController.currentHealth -= 1.5f * Time.deltaTime;
            }
            if (PlayerPrefs.GetInt("Difficulty", 1) == 2)
            {
                GameController.currentHealth -= 2.5f * Time.deltaTime;
            }
            if (PlayerPrefs.GetInt("Difficulty", 1) == 3)
            {
                GameController.currentHealth -= 7.5f * Time.deltaTime;
            }
            if (PlayerPrefs.GetInt("Difficulty", 1) == 4)
            {
                GameController.currentHealth -= 12.5f * Time.deltaTime;
            }
        }
    }
    void FadeSound()
    {
    }
}
