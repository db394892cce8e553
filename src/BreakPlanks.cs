using UnityEngine;

public class BreakPlanks : MonoBehaviour
{
  public GameObject Camera;
  public GameObject CrowbarImage; // Referans eklendi (gözükmesi gerekiyor)
  public Transform Baby;
  public Transform Mom;

  void Update()
  {
    // Dokunma girdisi kontrolü
    if (Input.touchCount > 0)
    {
      Touch touch = Input.GetTouch(0); // İlk dokunmayı al

      // Dokunma pozisyonu
      Vector3 touchPosition = touch.position;

      // Raycast yapılıyor
      Ray ray = Camera.GetComponent<Camera>().ScreenPointToRay(touchPosition);
      RaycastHit hit;

      // Raycast isabet etti mi ve tahtaya mı isabet etti
      // A plank that already falls is not broken again on the next frames of the touch.
      if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject && CrowbarImage.activeSelf && this.gameObject.GetComponent<Rigidbody>().isKinematic)
      {
        // Rigidbody'yi aktif hale getir
        this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        this.gameObject.GetComponent<AudioSource>().Play();
        // Destroy after five seconds so the plank can fall and its sound can play.
        Invoke(nameof(DestroyPlank), 5f);
      }
    }

    // Within 2.5 units of Mom or Baby the plank breaks too, once, while it is still kinematic;
    // Mom is checked first.
    if (this.gameObject.GetComponent<Rigidbody>().isKinematic && Vector3.Distance(this.gameObject.transform.position, Mom.position) < 2.5)
    {
      this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
      this.gameObject.GetComponent<AudioSource>().Play();
      Invoke(nameof(DestroyPlank), 7f);
    }
    else if (this.gameObject.GetComponent<Rigidbody>().isKinematic && Vector3.Distance(this.gameObject.transform.position, Baby.position) < 2.5f)
    {
      this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
      this.gameObject.GetComponent<AudioSource>().Play();
      Invoke(nameof(DestroyPlank), 7f);
    }
  }

  void DestroyPlank()
  {
    Destroy(this.gameObject);
  }
}
