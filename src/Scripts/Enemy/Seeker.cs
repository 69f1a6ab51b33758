using UnityEngine;

namespace BRATENO.Enemy
{
    /// <summary>
    /// Relies on EnemyBase.Awake for clip and audio setup; its own Start and Update are empty.
    /// </summary>
    public class Seeker : EnemyBase
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
