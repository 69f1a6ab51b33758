/*
 * Marks a spawn point in a scene. MovePlayerToStartPoint finds it by object name and reads
 * PlayerDirection to set the player's facing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BRATENO.System
{
    public class StartPoint : MonoBehaviour
    {
        public enum Direction
        {
            left = 0,
            right = 1,
        }

        public Direction PlayerDirection;
    }
}
