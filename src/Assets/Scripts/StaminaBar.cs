/*
 * Sizes the Fill rectangle from GameInfo.Stamina, redrawing only when the value changed since the
 * last draw. Width is 2.56 per stamina point, so 100 gives 256 and 50 gives 128, and the height
 * stays 64.
 */
using UnityEngine;
using UnityEngine.UI;
using BRATENO.System;

namespace BRATENO.UI
{
    // Шкала выносливости.
    public class StaminaBar : MonoBehaviour
    {
        public RectTransform Fill;

        private float _lastStamina = 0.0f;
        private Vector2 _size = new Vector2(0.0f, 64.0f);

        // ------------------------------------------------------------
        private void Awake()
        {
            UpdateStaminaBar();
        }

        // ------------------------------------------------------------
        private void Update()
        {
            // Exact float comparison, so every small regen or drain step triggers a redraw.
            if (_lastStamina != GameInfo.Stamina)
            {
                UpdateStaminaBar();
            }
        }

        // ------------------------------------------------------------
        private void UpdateStaminaBar()
        {
            _lastStamina = GameInfo.Stamina;
            _size.x = 2.56f * _lastStamina;
            Fill.sizeDelta = _size;
        }
    }
}
