/*
 * Moves a fired shot in a straight line along z at B_SPEED and destroys it one second after Start,
 * so a shot covers at most about 20 units. PlayerController sets Right just after spawning it.
 */
using UnityEngine;
using BRATENO.Enemy;

namespace BRATENO.Player
{
    // пуля
    public class Bullet : MonoBehaviour
    {
        private const float B_SPEED = 20.0f;

        [HideInInspector]
        public bool Right;

        // вспомогательные переменные
        private Vector3 _pos;
        private Transform _pawn;

        // ------------------------------------------------------------
        void Awake()
        {
            _pawn = transform;
        }

        // ------------------------------------------------------------
        void Start()
        {
            Destroy(gameObject, 1.0f);
        }

        // ------------------------------------------------------------
        void Update()
        {
            _pos = _pawn.position;

            // Right matches the player's facing after D, which is toward negative z; false sends
            // the shot toward positive z.
            if (Right)
            {
                _pos.z -= Time.deltaTime * B_SPEED;
            }
            else
            {
                _pos.z += Time.deltaTime * B_SPEED;
            }

            _pawn.position = _pos;
        }
    }

}
