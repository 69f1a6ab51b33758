/*
 * Runs the player character: input, movement along z through the CharacterController, clips,
 * stamina, pistol fire and damage. Update eases the camera's z toward the player every frame. It
 * does the rest only in the game state and only plays idle during dialogs. Awake registers the
 * instance in GameInfo.PlayerController, which Chloe reads for the player position.
 */
using UnityEngine;
using BRATENO.System;

namespace BRATENO.Player
{
    // Контроллер персонажа игрока - движение, состояние
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Multiplier on deltaTime for the camera step; at 60 fps the camera covers roughly 8% of
        /// the remaining gap per frame.
        /// </summary>
        private const float PC_CAMERA_SPEED = 5.0f;
        /// <summary>
        /// Stamina per second: regained at 3 while walking without Shift and at 6 while neither A
        /// nor D is held, drained at 8 while running.
        /// </summary>
        private const float PC_STAMINA_SPEED_REST_SLOW = 3.0f;
        private const float PC_STAMINA_SPEED_REST_FAST = 6.0f;
        private const float PC_STAMINA_SPEED_USE = 8.0f;

        private const float PC_STAMINA_NOTRUN = 25.0f;
        private const float PC_STAMINA_SLOWSPEED = 75.0f;

        /// <summary>
        /// Seconds of input and shooting lock after a hit that does not kill.
        /// </summary>
        private const float PC_TIME_HIT = 1.0f;
        /// <summary>
        /// Minimum seconds between shots.
        /// </summary>
        private const float PC_TIME_RELOAD = 0.2f;
        /// <summary>
        /// Seconds the muzzle effect stays visible after a shot.
        /// </summary>
        private const float PC_TIME_EFFECT = 0.1f;

        // оъекты на сцене
        public Transform Camera;
        public Transform PistolEffect;
        public GameObject BulletPrefab;
        public AudioClip SoundShot;

        // анимации
        [Header("Animation")]
        public AnimationClip AnimIdle;
        public AnimationClip AnimWalk;
        public AnimationClip AnimRun;
        public AnimationClip AnimHit;
        public AnimationClip AnimDeath;

        /// <summary>
        /// Set by TakeDamage when health reaches 0. From then on UpdateGame runs only the death
        /// countdown.
        /// </summary>
        [HideInInspector]
        public bool isDie;

        // параметры
        private float _walkSpeed = 2.0f;
        private float _runSpeed = 8.0f;
        /// <summary>
        /// Seconds from death until GameInfo.Load. It counts down only while the game state is
        /// game.
        /// </summary>
        private float _deathTime = 5.0f;

        // вспомогательные переменные

        // игрок
        private Transform _pawn;
        private Animation _animation;
        private CharacterController _characterController;

        // устройства
        private AudioSource _audioSource;

        // временное
        private Vector3 _vec3;
        /// <summary>
        /// Only z is cleared and rebuilt in InputController, so Move receives this frame's z
        /// displacement with x and y at 0.
        /// </summary>
        private Vector3 _move;

        private int _mode; // 0 - idle; 1 - walk; 2 - run; 
        private float _deltaTime;
        private float _damageTimeout;

        /// <summary>
        /// Read from Items slot 4 only in Awake, so the pistol counts from the next scene load
        /// after it is gained.
        /// </summary>
        private bool _pistol;

        private float _reload;
        private float _effectTime;
        /// <summary>
        /// Latch set by a shot and cleared when J is released, so each press fires once however
        /// long J is held.
        /// </summary>
        private bool _keypress;
        /// <summary>
        /// Facing: true after D (yaw 180, moving toward negative z), false after A. It is copied
        /// into each Bullet.
        /// </summary>
        private bool _right;
        private Bullet _bullet;

        // ------------------------------------------------------------
        private void Awake()
        {
            GameInfo.PlayerController = this;

            _pawn = transform;
            _animation = GetComponent<Animation>();
            _characterController = GetComponent<CharacterController>();
            _audioSource = GetComponent<AudioSource>();

            if (Items.Values[4] > 0)
            {
                _pistol = true;
            }
            // Only with the pistol is the muzzle effect hidden here. UpdateGame hides it again
            // whenever no effect time is left.
            if (_pistol)
            {
                PistolEffect.gameObject.SetActive(false);
            }

            _animation.AddClip(AnimIdle, "idle");
            _animation.AddClip(AnimWalk, "walk");
            _animation.AddClip(AnimRun, "run");
            _animation.AddClip(AnimHit, "hit");
            _animation.AddClip(AnimDeath, "death");
        }

        // ------------------------------------------------------------
        void Start()
        {
            _vec3 = Camera.position;
            // Snaps the camera's z to the player at scene start so it does not glide in; x and y
            // keep their scene values.
            _vec3.z = _pawn.position.z;
            Camera.position = _vec3;

            // Recovers facing from the yaw that MovePlayerToStartPoint set: 180 reads as right, 0
            // as left.
            if (_pawn.rotation.eulerAngles.y > 10.0f)
            {
                _right = true;
            }
            else
            {
                _right = false;
            }
        }

        // ------------------------------------------------------------
        void Update()
        {
            // Cached once so the camera, movement, stamina and timers all use the same delta this
            // frame.
            _deltaTime = Time.deltaTime;
            MoveCamera(); // вынесено из InputController() (на игровую паузу)

            // In pause, motion and none states the player does nothing, and only the camera keeps
            // following.
            switch (GameInfo.GameState)
            {
                case GameInfo.GameStateEnum.game:
                    UpdateGame();
                    break;

                case GameInfo.GameStateEnum.dialog:
                    _animation.CrossFade("idle");
                    break;
            }
        }

        // ------------------------------------------------------------
        // Медленное вращение камеры за игроком
        private void MoveCamera()
        {
            _vec3 = Camera.position;
            _vec3.z = _pawn.position.z;

            // Slerp works on the positions as vectors from the origin. Because x and y are put
            // back afterwards, only z actually changes.
            _vec3 = Vector3.Slerp(Camera.position, _vec3, _deltaTime * PC_CAMERA_SPEED);

            _vec3.x = Camera.position.x;
            _vec3.y = Camera.position.y;

            Camera.position = _vec3;
        }


        // ------------------------------------------------------------
        // Обработка нажатия клавиш
        private void InputController()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }

            _move.z = 0.0f;

            // Mode resets to idle each frame. A held A or D raises it to walk, or to run when
            // Shift is held and StaminaUse succeeds.
            _mode = 0;

            if (Input.GetKey(KeyCode.A))
            {
                _pawn.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                _right = false;

                if (Input.GetKey(KeyCode.LeftShift))
                {
                    // StaminaUse drains stamina as a side effect, so it is called only when Shift
                    // is held with a direction key.
                    if (StaminaUse())
                    {
                        _move.z += _deltaTime * _runSpeed;
                        _mode = 2;
                    }
                    else
                    {
                        _move.z += _deltaTime * _walkSpeed;
                        _mode = 1;
                    }
                }
                else
                {
                    _move.z += _deltaTime * _walkSpeed;
                    _mode = 1;
                }
            }

            if (Input.GetKey(KeyCode.D))
            {
                _pawn.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
                _right = true;

                if (Input.GetKey(KeyCode.LeftShift))
                {
                    if (StaminaUse())
                    {
                        _move.z -= _deltaTime * _runSpeed;
                        _mode = 2;
                    }
                    else
                    {
                        _move.z -= _deltaTime * _walkSpeed;
                        _mode = 1;
                    }
                }
                else
                {
                    _move.z -= _deltaTime * _walkSpeed;
                    _mode = 1;
                }
            }

            // анимация
            switch (_mode)
            {
                case 0:
                    _animation.CrossFade("idle");
                    break;

                case 1:
                    _animation.CrossFade("walk");
                    break;

                case 2:
                    _animation.CrossFade("run");
                    break;
            }

            // Move applies collisions to the displacement. Nothing adds gravity, because _move.y
            // stays 0.
            _characterController.Move(_move);
        }

        // восстанавливает стамину во время не бега
        private void StaminaRestore()
        {
            // Standing still regains 6 per second, walking regains 3, and running regains nothing.
            // Example: from 50, two idle seconds give 62.
            if (!Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
            {
                if (GameInfo.Stamina < 100.0f)
                {
                    GameInfo.Stamina += (_deltaTime * PC_STAMINA_SPEED_REST_FAST);
                }
            }
            else
            {
                if (!Input.GetKey(KeyCode.LeftShift))
                {
                    if (GameInfo.Stamina < 100.0f)
                    {
                        GameInfo.Stamina += (_deltaTime * PC_STAMINA_SPEED_REST_SLOW);
                    }
                }
            }
        }

        // используется при беге, возвращает true если выносливости достаточно для бега
        private bool StaminaUse()
        {
            // Running is allowed while stamina is above 0, so one frame's drain can push it just
            // below 0. For example, 0.05 minus 8 × 0.016 gives about -0.08.
            if (GameInfo.Stamina > 0.0f)
            {
                GameInfo.Stamina -= (_deltaTime * PC_STAMINA_SPEED_USE);

                return true;
            }
            else
            {
                return false;
            }
        }

        private void UpdateGame()
        {
            if (isDie)
            {
                Die();
                return;
            }

            // While the hit timer runs, InputController is skipped entirely: no movement, no
            // facing change, and the hit clip is not replaced.
            if (_damageTimeout > 0.0f)
            {
                _damageTimeout -= _deltaTime;
            }
            else
            {
                InputController();
            }

            if (_pistol)
            {
                if (_reload > 0.0f)
                {
                    _reload -= _deltaTime;
                    // Releasing J during the reload clears the latch, so a new press can fire as
                    // soon as the reload ends.
                    if (!Input.GetKey(KeyCode.J))
                    {
                        _keypress = false;
                    }
                }
                else
                {
                    // No shooting during the hit lock.
                    if (_damageTimeout <= 0.0f)
                    {
                        Shot();
                    }
                }

                // Once the 0.1 seconds have passed, the effect is set inactive on every frame
                // until the next shot.
                if (_effectTime > 0.0f)
                {
                    _effectTime -= _deltaTime;
                }
                else
                {
                    PistolEffect.gameObject.SetActive(false);
                }
            }

            // Runs even during the hit lock, so stamina recovers while the player is stunned.
            StaminaRestore();
        }

        private void Die()
        {
            if (_deathTime > 0.0f)
            {
                _deathTime -= _deltaTime;
            }
            else
            {
                // Load reloads the saved scene, whose fresh PlayerController starts with isDie
                // false and a full death timer.
                GameInfo.Load();
            }
        }

        // ------------------------------------------------------------
        private void Shot()
        {
            if (Input.GetKey(KeyCode.J))
            {
                if (!_keypress)
                {
                    _keypress = true;
                    PistolEffect.gameObject.SetActive(true);
                    _effectTime = PC_TIME_EFFECT;
                    _reload = PC_TIME_RELOAD;
                    // Spawns at the muzzle position. Bullet moves the shot itself and destroys it
                    // after a second.
                    _bullet = Instantiate(BulletPrefab, PistolEffect.position, Quaternion.identity).GetComponent<Bullet>();
                    // Bullet reads Right from its first Update on, so setting it right after
                    // Instantiate is in time.
                    _bullet.Right = _right;

                    _audioSource.PlayOneShot(SoundShot);
                }
            }
            else
            {
                _keypress = false;
            }
        }

        // ------------------------------------------------------------
        // возвращает true если атака успешна
        // damage - кол-во здоровья которое отнимается, 1/4 жизни - damage: 1 и тд. 
        public bool TakeDamage(int damage)
        {
            // Hits during the hit lock or after death are ignored and return false. Example:
            // health 1 and damage 2 give -1, which is clamped to 0 and starts death.
            if (!isDie && _damageTimeout <= 0.0f)
            { // получен урон
                GameInfo.Health -= damage;
                if (GameInfo.Health < 0)
                {
                    GameInfo.Health = 0;
                }

                if (GameInfo.Health == 0)
                {
                    _animation.CrossFade("death");
                    isDie = true;
                }
                else
                {
                    // Only a hit that does not kill starts the lock.
                    _damageTimeout = PC_TIME_HIT;
                    _animation.CrossFade("hit");
                }

                return true;
            }
            return false;
        }
    }
}
