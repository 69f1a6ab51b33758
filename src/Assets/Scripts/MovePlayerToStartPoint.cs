/*
 * Puts the object at the scene object named by GameInfo.StartPointName and turns it to that
 * point's direction: left gives yaw 0, right gives yaw 180. The component then removes itself, so
 * this runs once per scene load.
 */
using UnityEngine;
using BRATENO.System;

namespace BRATENO.Player
{
    // поставить персонажа в точку начала
    public class MovePlayerToStartPoint : MonoBehaviour
    {
        // ------------------------------------------------------------
        private void Awake()
        {
            // GameObject.Find returns null when no object has this name, and the next line would
            // then throw.
            GameObject go = GameObject.Find(GameInfo.StartPointName);
            transform.position = go.transform.position;
            if (go.GetComponent<StartPoint>().PlayerDirection == StartPoint.Direction.left)
            {
                transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
            }

            Destroy(this);
        }
    }
}
