using UnityEngine;

/// <summary>
/// Teleports near the player on a timer, drains health while the camera sees her, and turns the
/// camera toward herself.
/// </summary>
public class SlendrinaAI : MonoBehaviour
{
    public Transform player; // Oyuncu referansý
    public Transform cameraTransform;
    public float teleportInterval = 10f; // Iþýnlanma aralýðý (saniye)
    public float teleportDistance = 20f; // Iþýnlanma mesafesi
    public float lookSpeed = 1f; // Bakýþ açýsý ayarlama hýzý
    public float fieldOfView = 60f; // Kameranýn görüþ açýsý
    public float maxDistance = 50f; // Görünürlük mesafesi
    public LayerMask collisionMask; // Collider etkileþimi için layer mask
    public Health HealthCs;

    private Vector3 initialPosition; // Objenin baþlangýç pozisyonu
    private float teleportTimer;
    private bool wasLookedAt; // Objeye bakýldýðýnda iþaretlemek için
    private bool seeSlendrina;
    void Start()
    {
        initialPosition = transform.position; 
        teleportTimer = teleportInterval;
        wasLookedAt = false;
        seeSlendrina = false;
    }

    void Update()
    {
        // The visibility test runs first so the flags used below reflect this frame.
        IsCameraLookingAtMe();
        // Zamanlayýcý güncellemesi
        teleportTimer -= Time.deltaTime;

        // Iþýnlanma iþlemi
        if (teleportTimer <= 0f)
        {
            Teleport();
            teleportTimer = teleportInterval;
        }

        // Drains 2 health per second; nothing is drained while the menu is open.
        if(seeSlendrina == true && player.gameObject.GetComponent<FirstPersonController>().MenuEnabled == false)
        {
            HealthCs.currentHealth = (HealthCs.currentHealth - 2f * Time.deltaTime);
        }

        // Seen last frame but not now sends her back to her start position.
        if(seeSlendrina == false && wasLookedAt == true)
        {
            transform.position = initialPosition;
            wasLookedAt = false;
          
        }

        if (wasLookedAt == true)
        {
            ControlCameraLook();
        }
        LookAtPlayer();
    }

    public void TeleportStart()
    {
        transform.position = initialPosition;
    }

    void Teleport()
    {
        // Maksimum deneme sayýsý
        int maxAttempts = 10;

        // Up to 10 tries for a spot within teleportDistance of the player, free of colliders
        // within 1 unit and out of the camera's view.
        for (int i = 0; i < maxAttempts; i++)
        {
            // Yeni pozisyon seçme
            Vector3 randomPosition = Random.insideUnitSphere * teleportDistance;
            randomPosition += player.position;
            // Height is kept at her current y, so the spot may be off the floor where the ground
            // is uneven.
            randomPosition.y = transform.position.y; // Yükseklik sabit

            // Collider kontrolü ve kamera görüþ alanýnda oluþmamasýna bakýlýyor
            if (!Physics.CheckSphere(randomPosition, 1f, collisionMask) && !IsPositionVisibleToCamera(randomPosition))
            {
                transform.position = randomPosition;
                return;
            }
        }

        // Maksimum deneme sayýsýna ulaþýldýðýnda, Teleport iþlevi baþka bir þeyler yapabilir.
        transform.position = initialPosition;
    }

    void ControlCameraLook()
    {
        // Kameranýn objeye bakýþýný kontrol etme
        Quaternion rotation = Quaternion.LookRotation(transform.position - cameraTransform.position);
        // Slerp by lookSpeed times deltaTime eases the camera toward her; at lookSpeed 1 and 60
        // fps each frame covers about 1/60 of the gap.
        cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, rotation, lookSpeed * Time.deltaTime);
    }

    void LookAtPlayer()
    {
        // Objeyi oyuncunun üzerine dönme
        Quaternion rotation = Quaternion.LookRotation(player.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, lookSpeed * Time.deltaTime);
    }

    bool IsPositionVisibleToCamera(Vector3 position)
    {
        // Kameranýn görüþ alanýnda olup olmadýðýný kontrol etme
        Vector3 directionToTarget = position - cameraTransform.position;
        float angle = Vector3.Angle(cameraTransform.forward, directionToTarget);

        // Half the field of view on each side of the camera forward counts as inside the view.
        if (angle < fieldOfView * 0.5f)
        {
            RaycastHit hit;
            // A spot in view is visible when nothing in the mask stands between the camera and
            // it, or when the ray meets this object on the way.
            if (!Physics.Raycast(cameraTransform.position, directionToTarget.normalized, out hit, directionToTarget.magnitude, collisionMask)
                || hit.collider.gameObject == gameObject)
            {
                return true;
            }
        }
        return false;
    }

    void IsCameraLookingAtMe()
    {
        // Kameranýn objeye bakýp bakmadýðýný kontrol etme
        float angle = Vector3.Angle(cameraTransform.forward, transform.position - cameraTransform.position);

        bool isLookingAtMe = false;

        // The end is passed as a direction and the mask as a duration; this only affects the debug
        // line.
        Debug.DrawRay(cameraTransform.position, transform.position, Color.green, collisionMask);

        // She is seen with a clear line of sight from the camera while she is within half the
        // field of view of its forward.
        if (angle < fieldOfView * 0.5f && Physics.Raycast(cameraTransform.position, transform.position - cameraTransform.position, out RaycastHit hit, maxDistance, collisionMask))
        {
            if (hit.collider.gameObject == gameObject)
            {
                // Kamera objeye bakýyor
                if (!isLookingAtMe)
                {
                    isLookingAtMe = true;
                    wasLookedAt = true;
                }
                seeSlendrina = true;
            }
            else
            {
                // wasLookedAt stays set, so Update sends her back to her start.
                isLookingAtMe = false;
                seeSlendrina = false;
            }
        }
        else
        {
            seeSlendrina = false;
        }
    }
}
