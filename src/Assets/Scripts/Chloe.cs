/*
 * Spawns enemies at random intervals, ten units ahead of or behind the player along z. After
 * StartFreeze seconds, each spawn picks a random prefab from Enemies and gives its Found component
 * a random Health and WalkingSpeed. It then schedules the next spawn after a random wait. The
 * player position comes from GameInfo.PlayerController, so that must be set before spawning
 * starts.
 */
using UnityEngine;
using BRATENO.Enemy;

namespace BRATENO.System
{
    // Появление врагов рядом с игроком.
    public class Chloe : MonoBehaviour
    {
        public Transform LeftBorder;
        public Transform RightBorder;
        public GameObject[] Enemies;

        public float StartFreeze = 2.0f;
        public float RespawnTimeMin = 3.0f;
        public float RespawnTimeMax = 5.0f;

        public int EnemyHealthMin = 1;
        public int EnemyHealthMax = 2;
        public float EnemySpeedMin = 4.0f;
        public float EnemySpeedMax = 5.0f;

        private Found _found;
        private Vector3 _pos;
        private float _respawn;



        // ------------------------------------------------------------
        private void Awake()
        {
            _respawn = StartFreeze;
        }

        // ------------------------------------------------------------
        private void Update() // появление врагов
        {
            if (_respawn > 0.0f)
            {
                _respawn -= Time.deltaTime;
                return;
            }

            _pos = GameInfo.PlayerController.transform.position;

            // Integer Random.Range excludes its upper bound, so this is an even choice between the
            // two branches.
            if (Random.Range(0, 2) == 1)
            { // врагов спавнит в этом отрезке
                // Example: LeftBorder at z 30 and the player at 15 gives 15 > 10, so the enemy
                // appears at 25. With the player at 25 it appears at 15 instead.
                if (LeftBorder.position.z - _pos.z > 10.0f)
                {
                    _pos.z += 10.0f;
                }
                else
                {
                    _pos.z -= 10.0f;
                }
            }
            else
            { // врагов спавнит за этим отрезком
                // Mirrors the check above against RightBorder. Example: the player at 15 and the
                // border at 0 places the enemy at 5.
                if (_pos.z - RightBorder.position.z > 10.0f)
                {
                    _pos.z -= 10.0f;
                }
                else
                {
                    _pos.z += 10.0f;
                }
            }

            // Enemies must hold at least one prefab. Random.Range(0, 0) returns 0, and indexing an
            // empty array throws.
            _found = Instantiate(Enemies[Random.Range(0, Enemies.Length)], _pos, Quaternion.identity).GetComponent<Found>();
            // The +1 is needed because integer Range excludes the maximum. With 1 and 2, health is
            // 1 or 2.
            _found.Health = Random.Range(EnemyHealthMin, EnemyHealthMax + 1);
            _found.WalkingSpeed = Random.Range(EnemySpeedMin, EnemySpeedMax);

            // Float Range includes both bounds, so the next spawn comes 3 to 5 seconds later by
            // default.
            _respawn = Random.Range(RespawnTimeMin, RespawnTimeMax);

        }

        // ------------------------------------------------------------
        public void Shot(bool right, float z)
        {

        }
    }
}
