/*
 * When the Player enters, enables crawlMan and destroys this object, so it fires only once.
 */
using UnityEngine;

[System.Serializable]
public class SlendrinaCrawlTrigger : MonoBehaviour
{
    public GameObject crawlMan;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            crawlMan.SetActive(true);
            Destroy(gameObject);
        }
    }
}
