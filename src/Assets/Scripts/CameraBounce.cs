/*
 * Drifts the object toward small random target points to make the camera shake.
 */
using UnityEngine;

namespace BRATENO.Player
{
    // Тряска камеры при выстреле
    public class CameraBounce : MonoBehaviour
    {
        private const float CB_SPEED = 0.02f;

        // Вспомогательные переменные
        private Vector3 _vec3;
        private Vector3 _ep; // end position
        private Transform _pawn;

        // ------------------------------------------------------------
        private void Awake()
        {
            _pawn = transform;
        }

        // ------------------------------------------------------------
        private void Update()
        {
            // _ep starts at the zero vector. Once within 0.1 of it, a new target is picked with y
            // and z in [-0.2, 0.2], and that frame does not move.
            if (Vector3.Magnitude(_ep - _pawn.localPosition) < 0.1f)
            {
                _ep.y = Random.Range(-0.2f, 0.2f);
                _ep.z = Random.Range(-0.2f, 0.2f);
                return;
            }

            // The direction is normalized, so the step is a fixed 0.02 units per second however
            // far the target is.
            _vec3 = Vector3.Normalize(_ep - _pawn.localPosition) * Time.deltaTime * CB_SPEED;

            _pawn.position += _vec3;
        }
    }
}
