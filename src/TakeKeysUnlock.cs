using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts tapped objects tagged doorKey and shows the count in KeyText.
/// </summary>
public class TakeKeysUnlock : MonoBehaviour
{
    public Camera Camera; // Kamera referansı
    public Text KeyText; // Kitap sayısını gösterecek UI Text bileşeni
    public int Keys = 0; // Toplanan kitap sayısı
    private GameObject SeeObject;
    void Start()
    {
        // Shows the starting Keys value before any pickup.
        GuncelleKitapSayisi(); // Oyun başladığında kitap sayısını güncelle
    }

    public void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 touchPosition = touch.position;

            RaycastHit hit;
            // Runs every frame a finger is down, not only when the touch begins. Only the first
            // touch is tested.
            if (Physics.Raycast(Camera.GetComponent<Camera>().ScreenPointToRay(touchPosition), out hit))
            {
                if (hit.collider.CompareTag("doorKey"))
                {
                    // Dokunulan nesneyi SeeObject olarak belirle
                    SeeObject = hit.collider.gameObject;

                    // The count is raised before Destroy, which takes effect at the end of the
                    // frame, so each key is counted once.
                    AnahtarToplandi();
                    Destroy(SeeObject);
                    
                }
            }
        }
    }

    private void AnahtarToplandi()
    {
        Keys++; // Kitap sayısını artır
        GuncelleKitapSayisi(); // UI'da güncelle

    }

    public void GuncelleKitapSayisi()
    {
        KeyText.text = Keys.ToString(); // Kitap sayısını UI'da göster

    }

    private void OyunTamamlandi()
    {
        Debug.Log("Tebrikler! Oyun tamamlandı!");
    }
}
