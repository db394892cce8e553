/*
 * Lets the player take the map: touching a mapTable object through the camera removes Map and
 * shows MapOff. Only the first touch is tested, on every frame it is held.
 */
using UnityEngine;

public class TakeMap : MonoBehaviour
{
    public GameObject Camera;
	public GameObject Map;
	public GameObject MapOff;
    public bool isTaked;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 touchPosition = touch.position;

            RaycastHit hit;
            if (Physics.Raycast(Camera.GetComponent<Camera>().ScreenPointToRay(touchPosition), out hit)
			&& hit.collider.CompareTag("mapTable"))
			{
				Destroy(Map );
				MapOff.SetActive(true);
				isTaked = true;
			}
        }
    }
}
