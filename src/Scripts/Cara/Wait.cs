/*
 * Sequence step that stays pending for Seconds of scaled game time, counted down in Update once
 * Execute has started the timer.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Wait", 6105)]
    public class Wait : CaraBase
    {
        public float Seconds;

        private float _sec;
        private bool _wait;

        /// <summary>
        /// Example: Seconds 1.5 at 60 frames per second finishes after about 90 frames, and Seconds
        /// 0 completes on the first Update after Execute.
        /// </summary>
        private void Update()
        {
            if (_wait)
            {
                if (_sec > 0)
                {
                    _sec -= Time.deltaTime;
                }
                else
                {
                    _wait = false;
                    _complete = true;
                }
            }
        }

        public override void Execute()
        {
            _complete = false;
            _sec = Seconds;
            _wait = true;
        }
    }
}
