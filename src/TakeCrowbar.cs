/*
 * On a touch whose camera ray hits a "Crowbar" collider, destroys that object and shows
 * CrowbarImage.
 */
using UnityEngine;

public class TakeCrowbar : MonoBehaviour
{
    public GameObject Camera , Crowbar , CrowbarImage;
    public bool isTaked;
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 touchPosition = touch.position;
            RaycastHit hit;

            if (Physics.Raycast(Camera.GetComponent<Camera>().ScreenPointToRay(touchPosition), out hit)) // Tıklama noktasına doğru ışın gönder
            {
                if (hit.collider.CompareTag("Crowbar"))
                {
                    // The touch phase isn't checked, so the pickup happens on the first frame the
                    // finger lands on the crowbar.
                    Destroy(hit.collider.gameObject);
                    CrowbarImage.SetActive(true);
                }
            }
        }
    }
}
