/*
 * Shows and toggles the player's flashlight from shared static state. Items.Values[0] above zero
 * means the flashlight is owned, and States.Values[0] records whether it is on, so the on/off
 * state carries across scene loads and save/load. While not owned the object stays hidden. The
 * first Update after it becomes owned shows it and switches it on, and L toggles it.
 */
using UnityEngine;

namespace BRATENO.Player
{
    // Фонарик игрока
    public class FlashlightController : MonoBehaviour
    {
        public GameObject Flashlight;

        private Light _light;
        private float _timeout;

        // ------------------------------------------------------------
        void Awake()
        {
            _light = Flashlight.GetComponentInChildren<Light>();
            // When the item is already owned at scene start, this restores the stored on/off state
            // rather than forcing it on.
            if (System.Items.Values[0] > 0)
            {
                EnableFlashlight(System.States.Values[0]);
            }
            else
            {
                Flashlight.SetActive(false);
            }
        }

        // ------------------------------------------------------------
        // отображение/скрытие фонарик (отдельно и состояние)
        private void EnableFlashlight(bool state)
        {
            // The stored state is updated together with the light, so the next scene's Awake
            // restores the same setting.
            _light.enabled = state;
            System.States.Values[0] = state;
        }

        // ------------------------------------------------------------
        void Update()
        {
            // таймаут, чтобы фонарик не кидался туда-сюда
            if (_timeout > 0.0f)
            {
                _timeout -= Time.deltaTime;
                return;
            }

            // отображение фонарика при подборе появляется
            if (!Flashlight.activeSelf && System.Items.Values[0] > 0)
            {
                Flashlight.SetActive(true);
                EnableFlashlight(true);
            }

            // включение выключение фонарика клавишей L
            if (Input.GetKey(KeyCode.L) && System.Items.Values[0] > 0)
            {
                EnableFlashlight(!_light.enabled);
                // GetKey is true on every frame L is held, so without this one-second wait the
                // light would flip each frame.
                _timeout = 1.0f;
            }
        }
    }
}
