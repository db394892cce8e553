using WelnoLio.RagdollTemplate.Scripts.Charachter;
using UnityEngine;

namespace WelnoLio.RagdollTemplate.Scripts.Tools
{
    public sealed class BzDisplayHealth : MonoBehaviour
    {
        [SerializeField]
        private BzHealth _bzHealth;

        private GUIStyle _labelStile;
    
        private void OnGUI()
        {
            if (_bzHealth == null)
                return;

            // Built on the first OnGUI call, because GUI.skin can only be used inside OnGUI. It is
            // a copy of the skin's Label style, so other scripts that change that style leave it be.
            if (_labelStile == null)
            {
                _labelStile = new GUIStyle(GUI.skin.GetStyle("Label"));
                _labelStile.alignment = TextAnchor.UpperCenter;
            }

            // Health is scaled by 100 and rounded with no decimals, so 0.75 shows as 75.
            GUI.Label(
                new Rect((Screen.width - 100) / 2, 10, 100, 100),
                "Health: " + (_bzHealth.Health*100).ToString("N0"),
                _labelStile);
        }
    }
}
