/*
 * Sequence step that, when CheckCondition passes, records the target scene and start point in
 * GameInfo and then loads the scene. It leaves the step pending, so the runner starts no later
 * steps; if the condition fails, it finishes at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Conditions/Open Scene", 5002)]
    public class ConditionalOpenScene : CaraConditionalBase
    {
        public string SceneName;

        public string StartPointName;

        public override void Execute()
        {
            _complete = true;

            if (CheckCondition())
            {
                BRATENO.System.GameInfo.SceneName = SceneName;
                BRATENO.System.GameInfo.StartPointName = StartPointName;
                _complete = false;
                SceneManager.LoadScene(SceneName);
            }
        }

    }
}
