/*
 * Keeps a drawer-key count. A touch whose camera ray hits a "DrawerKey" collider adds one,
 * refreshes the KeyText label and destroys the key. OpenCloseObjects spends these keys on
 * ExtraLocksDoor objects and calls GuncelleKitapSayisi to refresh the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeDRKeysUnlock : MonoBehaviour
{
    public Camera Camera;
    public int Keys;
    public Text KeyText;
    private GameObject SeeObject;
    private void Start()
    {
        // The label starts from the Keys value set on the component.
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
                if (hit.collider.CompareTag("DrawerKey"))
                {
                    SeeObject = hit.collider.gameObject;
                    AnahtarToplandi();
                    Destroy(SeeObject);
                }
            }
        }
    }

    private void AnahtarToplandi()
    {
        Keys++;
        GuncelleKitapSayisi();
    }

    public void GuncelleKitapSayisi()
    {
        KeyText.text = Keys.ToString();
    }

    private void OyunTamamlandi()
    {
        Debug.Log("Tebrikler! Oyun tamamlandı!");
    }
}
