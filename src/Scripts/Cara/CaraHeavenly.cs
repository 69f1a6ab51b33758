/*
 * Runs every CaraBase step component on the same GameObject as one sequence, started automatically
 * in Start, when the player enters the trigger, or while the player stays in it holding K. A run
 * calls Execute on the first step; after that, Update polls the current step's Complete flag each
 * frame and moves on to the next step. _complete is false for the whole run and blocks any new
 * start. RepeatCount limits how many runs may start, and the object can destroy itself once its
 * runs are used up. The trigger callbacks also show and hide ObjectList for the player.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Cara Heavenly", 6000)]
    public class CaraHeavenly : MonoBehaviour
    {
        /// <summary>Index of current executed CARA</summary>
        private int _caraIndex = -1;
        /// <summary>Timeout until new CARA execution</summary>
        private float _timeOut;
        /// <summary>
        /// Chooses which entry point may start a run: autorun only in Start, trigger only in
        /// OnTriggerEnter, and use only in OnTriggerStay while K is held.
        /// </summary>
        public enum CaraTypeEnum
        {
            autorun,
            trigger,
            use
        }

        /// <summary>The type of execution CARA</summary>
        public CaraTypeEnum CaraType = CaraTypeEnum.use;

        ///<summary>CARA-revert after executing an infinite number of times</summary>
        private bool _repeatEndless;

        /// <summary>
        /// Number of runs still allowed, decremented at each start. Zero at Awake means endless,
        /// and a negative value lets no run start. Example: 2 allows two runs, and a third entry
        /// does nothing.
        /// </summary>
        [Tooltip("0 - повторять бесконечно")]
        public int RepeatCount;

        /// <summary>Determines that the line of CARA was performed completely or not</summary>
        private bool _complete = true;

        /// <summary>Timeout constant until next execution</summary>
        private const float CH_TIMEOUT = 0.5f;

        /// <summary>Delete object after execution - enabled / disabled</summary>
        public bool DeleteAfterExecute;

        /// <summary>On / Off object after enter / exit from trigger</summary>
        public bool InteractiveObjects = true;

        /// <summary>List of objects to On / Off</summary>
        public GameObject[] ObjectList;

        #region Private

        /// <summary>Array of cara to execution</summary>
        private CaraBase[] _caraList;

        private int i;
        #endregion

        /// <summary>
        /// Hides the interactive objects until the player enters, and collects the steps once, in
        /// the order GetComponents returns them, so the list stays fixed for the object's life.
        /// </summary>
        private void Awake()
        {
            if (InteractiveObjects)
            {
                for (i = 0; i < ObjectList.Length; i++)
                {
                    ObjectList[i].SetActive(false);
                }
            }

            _caraList = GetComponents<CaraBase>();

            // The endless flag is taken from RepeatCount only here, so later decrements down to
            // zero do not make the object endless.
            if (RepeatCount == 0)
            {
                _repeatEndless = true;
            }
        }

        private void Start()
        {
            // Start is called once per component, so autorun starts at most one run; a positive
            // RepeatCount is still decremented, but no rerun follows.
            if (CaraType == CaraTypeEnum.autorun && _complete)
            {
                if (_repeatEndless)
                {
                    ExecuteCaraList();
                }
                else
                {
                    if (RepeatCount > 0)
                    {
                        RepeatCount--;
                        ExecuteCaraList();
                    }
                }
            }
        }

        /// <summary>
        /// While idle, this counts down the cool-down that gates the use type. While running, it
        /// advances only after the current step reports Complete. The cool-down does not shrink
        /// during a run, so with K held a new run starts about 0.5 seconds after the previous one
        /// finished.
        /// </summary>
        private void Update()
        {
            if (_complete)
            {
                if (_timeOut > 0)
                {
                    _timeOut -= Time.deltaTime;
                }
            }
            else
            {
                // Steps that finish inside Execute still wait for this check, so three instant
                // steps end on the third Update call that follows the start.
                if (_caraList[_caraIndex].Complete)
                {
                    ExecuteCaraListNext();
                }
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // Showing ObjectList depends only on the Player tag, not on CaraType or the game
            // state.
            if (InteractiveObjects)
            {
                if (other.CompareTag("Player"))
                {
                    for (i = 0; i < ObjectList.Length; i++)
                    {
                        ObjectList[i].SetActive(true);
                    }
                }
            }

            // A trigger run needs the game state to be game, a Player collider, and no run in
            // progress; entering during a run is ignored and uses no repeat.
            if (CaraType == CaraTypeEnum.trigger)
            {
                if (BRATENO.System.GameInfo.GameState == BRATENO.System.GameInfo.GameStateEnum.game)
                {
                    if (other.CompareTag("Player"))
                    {
                        if (_complete)
                        {
                            if (_repeatEndless)
                            {
                                ExecuteCaraList();
                            }
                            else
                            {
                                if (RepeatCount > 0)
                                {
                                    RepeatCount--;
                                    ExecuteCaraList();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides ObjectList again when the player leaves, even while a run is still going.
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            if (InteractiveObjects)
            {
                if (other.CompareTag("Player"))
                {
                    for (i = 0; i < ObjectList.Length; i++)
                    {
                        ObjectList[i].SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Called on every physics step while a collider stays inside. _complete blocks restarts
        /// during a run, and _timeOut blocks them for 0.5 seconds after one.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            if (CaraType == CaraTypeEnum.use)
            {
                if (Input.GetKey(KeyCode.K))
                {
                    if (_timeOut <= 0)
                    {
                        if (BRATENO.System.GameInfo.GameState == BRATENO.System.GameInfo.GameStateEnum.game)
                        {
                            if (other.CompareTag("Player"))
                            {
                                if (_complete)
                                {
                                    if (_repeatEndless)
                                    {
                                        ExecuteCaraList();
                                    }
                                    else
                                    {
                                        if (RepeatCount > 0)
                                        {
                                            RepeatCount--;
                                            ExecuteCaraList();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a run at step 0. With no steps it does nothing and _complete stays true, although
        /// the caller has already used a repeat.
        /// </summary>
        private void ExecuteCaraList()
        {
            if (_caraList.Length > 0)
            {
                _complete = false;
                _timeOut = CH_TIMEOUT;

                _caraIndex = 0;
                _caraList[_caraIndex].Execute();
            }
        }

        /// <summary>
        /// Moves to the next step or, once past the last one, ends the run.
        /// </summary>
        private void ExecuteCaraListNext()
        {
            _caraIndex++;

            if (_caraList.Length > _caraIndex)
            {
                _caraList[_caraIndex].Execute();
            }
            else
            {
                _complete = true;

                // When endless, the object is destroyed after its first run; otherwise it is
                // destroyed after the run that brought RepeatCount to 0. Example: RepeatCount 1
                // removes it when its one run ends.
                if (DeleteAfterExecute)
                {
                    if (_repeatEndless)
                    {
                        Destroy(gameObject);
                    }
                    else
                    {
                        if (RepeatCount == 0)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }
}
