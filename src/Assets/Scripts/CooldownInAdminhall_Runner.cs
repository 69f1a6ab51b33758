/*
 * Sets a flag when an object tagged Player enters this trigger. CooldownInAdminhall reads the flag
 * to switch to falling and clears it when its scene starts.
 */
using UnityEngine;

namespace BRATENO.Motion
{
    // Завершение анимации в школе (вход в начале)
    public class CooldownInAdminhall_Runner : MonoBehaviour
    {
        [HideInInspector]
        public bool IsTrigger;

        // ------------------------------------------------------------
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                IsTrigger = true;
            }
        }
    }
}
