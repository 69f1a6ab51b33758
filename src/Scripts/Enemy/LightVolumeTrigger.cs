/*
 * Trigger volume that records whether a Player-tagged and an Enemy-tagged collider are inside it,
 * with its position cached for enemies choosing where to walk.
 */
using UnityEngine;

namespace BRATENO.Enemy
{
    public class LightVolumeTrigger : MonoBehaviour
    {
        [HideInInspector]
        public Vector3 Position;
        
        [HideInInspector]
        public bool PlayerInVolume;
        
        [HideInInspector]
        public bool EnemyInVolume;

        private void Awake()
        {
            // Cached once, so moving the volume later is not seen by readers of Position.
            Position = transform.position;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                PlayerInVolume = true;
            }
                
            if (other.CompareTag("Enemy"))
            {
                EnemyInVolume = true;
            }
        }
        
        /// <summary>
        /// Exit clears the flag that entry set for the same tag.
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                PlayerInVolume = false;
            }
                
            if (other.CompareTag("Enemy"))
            {
                EnemyInVolume = false;
            }
        }
    }
}
