/*
 * Counts books collected by touch. The first touch each frame casts a ray from the camera, and a
 * hit on a "book" adds one, updates the "collected/8" label and destroys the book. Reaching 8 logs
 * a completion message.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeBooks : MonoBehaviour
{
    public Camera Camera;
    private int toplamKitapSayisi = 8; // Toplam kitap sayısı
    public Text kitapSayisiText; // Kitap sayısını gösteren Text
    private int toplamToplananKitaplar = 0;
    private GameObject SeeObject;

    private void Start()
    {
        GuncelleKitapSayisi();
    }
    public void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 touchPosition = touch.position;
            RaycastHit hit;

            if (Physics.Raycast(Camera.GetComponent<Camera>().ScreenPointToRay(touchPosition), out hit)) // Tıklama noktasına doğru ışın gönder
            {
                if (hit.collider.CompareTag("book"))
                {
                    SeeObject = hit.collider.gameObject;
                    KitapToplandi();
                    // Destroying the book keeps a held touch from counting it again on later
                    // frames.
                    Destroy(SeeObject);
                }
            }
        }
    }

    private void KitapToplandi()
    {
        toplamToplananKitaplar++;
        GuncelleKitapSayisi();

        // Equality means completion fires exactly on the eighth book (7 to 8) and not again after.
        if (toplamToplananKitaplar == toplamKitapSayisi)
        {
            OyunTamamlandi();
        }
    }

    private void GuncelleKitapSayisi()
    {
        kitapSayisiText.text = toplamToplananKitaplar.ToString() + "/" + toplamKitapSayisi.ToString();
    }

    private void OyunTamamlandi()
    {
        Debug.Log("Tebrikler! Oyun tamamlandı!");
    }
}
