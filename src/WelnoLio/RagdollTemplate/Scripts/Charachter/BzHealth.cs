using UnityEngine;

namespace WelnoLio.RagdollTemplate.Scripts.Charachter
{
    public sealed class BzHealth : MonoBehaviour, IBzDamageable
    {
        [SerializeField]
        private float _health = 1f;

        /// <summary>
        /// Kept from 0 to 1; 1 is full.
        /// </summary>
        public float Health
        {
            get { return _health; }
            set { _health = Mathf.Clamp01(value); }
        }

        public bool IsFullHealth()
        {
            return _health >= 1f;
        }
    }
}
