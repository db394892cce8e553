/*
 * Slow-motion control: keys 1 to 4 set time to full, half, a fifth or a tenth of its starting
 * rate, and a label lists the keys.
 */
using UnityEngine;

namespace WelnoLio.RagdollTemplate.Scripts.Tools
{
    public class BzSpeedController : MonoBehaviour
    {
        string text = "Speed:\r\nPress 1 - normal\r\nPress 2 - 1/2\r\nPress 3 - 1/5\r\nPress 4 - 1/10";
        float _fixedDeltaTime;
        float _timeScale;

        private void Start()
        {
            // These starting values are the base every key scales from, so pressing 3 then 2 gives
            // half speed, not a tenth.
            _fixedDeltaTime = Time.fixedDeltaTime;
            _timeScale = Time.timeScale;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                Time.fixedDeltaTime = _fixedDeltaTime;
                Time.timeScale = _timeScale;
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                // The physics step shrinks with timeScale, so physics runs as often per real
                // second; e.g. 0.02 / 2 = 0.01.
                Time.fixedDeltaTime = _fixedDeltaTime / 2;
                Time.timeScale = _timeScale / 2;
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                Time.fixedDeltaTime = _fixedDeltaTime / 5;
                Time.timeScale = _timeScale / 5;
            }
            else if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                Time.fixedDeltaTime = _fixedDeltaTime / 10;
                Time.timeScale = _timeScale / 10;
            }
        }

        void OnGUI()
        {
            // This changes the shared skin's label style, which other plain labels drawn by OnGUI
            // also use.
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            GUI.Label(new Rect(10, 10, 100, 100), text);
        }
    }
}
