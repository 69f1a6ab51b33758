/*
 * Sequence step that stores the target scene name and start point in GameInfo, marks itself
 * complete, and then loads SceneName through SceneManager without any condition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Open Scene", 6104)]
    public class OpenScene : CaraBase
    {
        public string SceneName;

        public string StartPointName;

        public override void Execute()
        {
            BRATENO.System.GameInfo.SceneName = SceneName;
            BRATENO.System.GameInfo.StartPointName = StartPointName;
            _complete = true;
            SceneManager.LoadScene(SceneName);
        }
    }
}
