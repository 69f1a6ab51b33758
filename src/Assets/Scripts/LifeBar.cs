/*
 * Shows GameInfo.Health as up to four segments, turning on as many as the health value. Awake
 * draws the bar once. Update compares the health with the last drawn value and redraws only when
 * it changed.
 */
using UnityEngine;
using UnityEngine.UI;
using BRATENO.System;

namespace BRATENO.UI
{
    // Отображение "жизней" в углу
    public class LifeBar : MonoBehaviour
    {
        public GameObject Fill_1;
        public GameObject Fill_2;
        public GameObject Fill_3;
        public GameObject Fill_4;

        /// <summary>
        /// Starts at 0, but Awake redraws immediately, so Update first compares against the real
        /// health.
        /// </summary>
        private int _lastHealth = 0;

        // ------------------------------------------------------------
        private void Awake()
        {
            UpdateLifeBar();
        }

        // ------------------------------------------------------------
        private void Update()
        {
            if (_lastHealth != GameInfo.Health)
            {
                UpdateLifeBar();
            }
        }

        // ------------------------------------------------------------
        private void UpdateLifeBar()
        {
            _lastHealth = GameInfo.Health;

            // Only 0 to 4 are handled. Any other value, such as 5 or -1, leaves the segments as
            // they were, though _lastHealth still records it.
            switch (_lastHealth)
            {
                case 0:
                    Fill_1.SetActive(false);
                    Fill_2.SetActive(false);
                    Fill_3.SetActive(false);
                    Fill_4.SetActive(false);
                    break;

                case 1:
                    Fill_1.SetActive(true);
                    Fill_2.SetActive(false);
                    Fill_3.SetActive(false);
                    Fill_4.SetActive(false);
                    break;

                // Example: health 2 shows Fill_1 and Fill_2 and hides Fill_3 and Fill_4.
                case 2:
                    Fill_1.SetActive(true);
                    Fill_2.SetActive(true);
                    Fill_3.SetActive(false);
                    Fill_4.SetActive(false);
                    break;

                case 3:
                    Fill_1.SetActive(true);
                    Fill_2.SetActive(true);
                    Fill_3.SetActive(true);
                    Fill_4.SetActive(false);
                    break;

                case 4:
                    Fill_1.SetActive(true);
                    Fill_2.SetActive(true);
                    Fill_3.SetActive(true);
                    Fill_4.SetActive(true);
                    break;
            }
        }
    }
}
