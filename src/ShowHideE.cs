/*
 * Each frame casts a 4-unit ray from the camera and switches the on-screen prompts to match what
 * it hits. Door tags show E when the door's OpenCloseObjects is neither broken nor busy. Pickup
 * and interactable tags show E2, and anything else, or no hit, shows the Knob crosshair instead.
 * The labels for drawer keys, door keys, books and the crowbar are each shown only while their tag
 * is hit.
 */
using UnityEngine;

public class ShowHideE : MonoBehaviour
{
    public Camera Camera;
    public GameObject E, E2, BookT, CrowbarT, DrawerKeyT, DoorKeyT, Knob;

    private GameObject seeObject;


    private OpenCloseObjects OCO;
    private bool isBroken;

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        // No layer mask is given, so the first collider in the default raycast layers blocks
        // anything behind it.
        if (Physics.Raycast(Camera.transform.position, Camera.transform.forward, out hit, 4f))
        {
            if(hit.collider.CompareTag("doorRclosed") || hit.collider.CompareTag("doorLocked") || hit.collider.CompareTag("gardeHdoorClosed")
            || hit.collider.CompareTag("gardeVdoorClosed") || hit.collider.CompareTag("enterDoor")
            || hit.collider.CompareTag("cabinetVdoorClosed") || hit.collider.CompareTag("cabinetHdoorClosed"))
            {
                seeObject = hit.collider.gameObject;
                // E and Knob keep their last state when the door is busy; coming from a pickup,
                // both stay off.
                E2.SetActive(false);
                // Every collider with one of these door tags needs an OpenCloseObjects component
                // on the same object.
                bool isBroken = seeObject.GetComponent<OpenCloseObjects>().isBroked;
                bool canUse = seeObject.GetComponent<OpenCloseObjects>().canUs;

                // When the door is broken or busy, E and the knob stay as they were.
                if (isBroken == false && canUse == true)
                {
                    E.SetActive(true);
                    Knob.SetActive(false);
                } 
            }
            else if(hit.collider.CompareTag("mapTable") || hit.collider.CompareTag("doorKey")
            || hit.collider.CompareTag("DrawerKey") || hit.collider.CompareTag("book") || hit.collider.CompareTag("ExitDoor")
            || hit.collider.CompareTag("Crowbar") || hit.collider.CompareTag("Plank")) 
            {
                E.SetActive(false);
                E2.SetActive(true);
                Knob.SetActive(false);
            }
            else
            {
                E2.SetActive(false);
                E.SetActive(false);
                Knob.SetActive(true);
            }
            // These four checks run apart from the prompts, so a "book" hit shows both E2 and
            // BookT.
            if(hit.collider.CompareTag("DrawerKey"))
            {
                DrawerKeyT.SetActive(true);
            }
            else
            {
                DrawerKeyT.SetActive(false);
            }
            if (hit.collider.CompareTag("doorKey"))
            {
                DoorKeyT.SetActive(true);
            }
            else
            {
                DoorKeyT.SetActive(false);
            }
            if (hit.collider.CompareTag("book"))
            {
                BookT.SetActive(true);
            }
            else
            {
                BookT.SetActive(false);
            }
            if (hit.collider.CompareTag("Crowbar"))
            {
                CrowbarT.SetActive(true);
            }
            else
            {
                CrowbarT.SetActive(false);
            }
        }
        else
        {
            BookT.SetActive(false);
            DrawerKeyT.SetActive(false);
            DoorKeyT.SetActive(false);
            E2.SetActive(false);
            E.SetActive(false);
            CrowbarT.SetActive(false);
            Knob.SetActive(true);
        }

    }
}
