/*
 * A pickup that adds _addHealth to any IBzDamageable whose collider enters its trigger, then
 * destroys itself.
 */
using WelnoLio.RagdollTemplate.Scripts.Charachter;
using UnityEngine;

namespace WelnoLio.RagdollTemplate.Scripts.Tools
{
    public sealed class BzHealthItem : MonoBehaviour
    {
        [SerializeField]
        private float _addHealth = 0.25f;

        private void OnTriggerEnter(Collider collider)
        {
            IBzDamageable bzDmg = collider.GetComponent<IBzDamageable>();
            
            if (bzDmg == null)
                return;

            // A collider already at full health leaves the item in place for a later pickup.
            if (bzDmg.IsFullHealth())
                return;

            bzDmg.Health += _addHealth;
            Destroy(gameObject);
        }
    }
}
