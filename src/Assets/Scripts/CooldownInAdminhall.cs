/*
 * Plays an opening scene when the player enters this trigger. The player walks toward negative z
 * while the runner runs toward positive z, until the runner's own trigger reports contact. On
 * contact the player loses one health point, both play the "fall" clip, and both sink toward y 0.1
 * at 2 units per second. Awake registers "fall" and "run", but "walk" is not added here, so it
 * must already exist on the player's Animation.
 */
using UnityEngine;

namespace BRATENO.Motion
{
    // Анимация в начале
    public class CooldownInAdminhall : MonoBehaviour
    {
        [Header("Player")]
        public GameObject Player;
        public AnimationClip PFall;

        [Header("Runner")]
        public GameObject Runner;
        public AnimationClip RRun;
        public AnimationClip RFall;

        private Animation _anim_plr;
        private Animation _anim_run;

        private CooldownInAdminhall_Runner _runner;
        /// <summary>
        /// Starts false and is set only by OnTriggerEnter, so Update does nothing until the player
        /// enters.
        /// </summary>
        private bool _motion;
        private bool _falling;

        private Vector3 _move;


        // ------------------------------------------------------------
        void Awake()
        {
            _anim_plr = Player.GetComponent<Animation>();
            _anim_plr.AddClip(PFall, "fall");

            _anim_run = Runner.GetComponent<Animation>();
            _anim_run.AddClip(RRun, "run");
            _anim_run.AddClip(RFall, "fall");

            _runner = Runner.GetComponent<CooldownInAdminhall_Runner>();
        }

        // ------------------------------------------------------------
        void Update()
        {
            if (_motion)
            {
                if (_runner.IsTrigger)
                {
                    // игрок и бегун падают
                    if (!_falling)
                    { // нанести урон игроку
                        System.GameInfo.Health--;
                        // запуск анимации падения игрока и бегуна
                        _anim_plr.CrossFade("fall");
                        _anim_run.CrossFade("fall");
                    }
                    // Set after the first-contact block, so the damage and crossfades happen once,
                    // while the sinking below runs every frame.
                    _falling = true;

                    _move = Player.transform.position;
                    // Lowering stops once y is at or below 0.1. One large step can end slightly
                    // under 0.1, for example 0.15 minus 0.1 gives 0.05.
                    if (_move.y > 0.1f)
                    {
                        _move.y -= Time.deltaTime * 2.0f;
                    }
                    Player.transform.position = _move;

                    _move = Runner.transform.position;
                    if (_move.y > 0.1f)
                    {
                        _move.y -= Time.deltaTime * 2.0f;
                    }
                    Runner.transform.position = _move;
                }
                else
                {
                    // игрок идёт, бегун бежит навстречу
                    _move = Player.transform.position;
                    _move.z -= Time.deltaTime * 2.0f;
                    Player.transform.position = _move;

                    _move = Runner.transform.position;
                    // The runner moves at 8 units per second against the player's 2, so the gap
                    // closes by 10 per second.
                    _move.z += Time.deltaTime * 8.0f;
                    Runner.transform.position = _move;
                }
            }
        }

        // ------------------------------------------------------------
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                _anim_plr.CrossFade("walk");
                _anim_run.CrossFade("run");
                // Clearing the flag here means the walking phase runs until a fresh contact with
                // the runner.
                _runner.IsTrigger = false;
                _motion = true;
            }
        }
    }
}
