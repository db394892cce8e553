using UnityEngine;

/// <summary>
/// Pushes any non-kinematic rigidbody this object collides with.
/// </summary>
public class PushRigidbody : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        Rigidbody rb = collision.gameObject.GetComponent<Rigidbody>();

        if (rb != null && !rb.isKinematic)
        {
            // The first contact's normal points toward this object, so the body is pushed along its
            // reverse, with an impulse of fixed strength 5.5.
            Vector3 force = -collision.contacts[0].normal;
            rb.AddForce(force * 5.5f, ForceMode.Impulse);
        }
    }
}
