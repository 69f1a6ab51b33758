/*
 * Step component whose Start and Update are empty, so it declares no behaviour of its own.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    public class PlayMotion : CaraBase
    {
        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
