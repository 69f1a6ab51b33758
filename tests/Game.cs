using System;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using BRATENO.System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    // each test begins a new game with no scene, on the start program's layouts
    public abstract class Game
    {
        /// <summary>
        /// Static, so the handler is added once for the whole run and every scene a test loads gets
        /// its layouts built; an instance constructor would add it again for each test.
        /// </summary>
        static Game()
        {
            SceneManager.sceneLoaded += Layout.Build;
        }

        // ------------------------------------------------------------
        protected Game()
        {
            // Unload comes before the state reset so that nothing left from the previous test runs
            // against the new game.
            Engine.Unload();
            Input.Hold();
            AudioSource.Played.Clear();
            GameInfo.NewGame();
            GameInfo.GameState = GameInfo.GameStateEnum.game;
            // A fixed seed keeps random draws, such as a spawned enemy's health and speed, the
            // same from run to run.
            UnityEngine.Random.InitState(1);
        }

        protected static float Z => Layout.Player.transform.position.z;

        // ------------------------------------------------------------
        // the scene as OpenScene would load it, the player at that start point
        protected static void Load(string scene, string startPoint = "sp2")
        {
            GameInfo.SceneName = scene;
            GameInfo.StartPointName = startPoint;
            SceneManager.LoadScene(scene);
            Engine.RunFrame(0.0f);
        }

        // ------------------------------------------------------------
        // holds the keys for that many seconds of frames
        protected static void Play(float seconds, params KeyCode[] keys)
        {
            Input.Hold(keys);
            // Fifty 0.02 s frames a second, rounded rather than cast, so 0.1 s is 5 frames even if
            // the float product lands just under 5; under 0.01 s runs no frame.
            for (int n = (int)MathF.Round(seconds * 50.0f); n > 0; n--)
            {
                Engine.RunFrame(0.02f);
            }
            // Keys are released so they are not still held in the next call.
            Input.Hold();
        }

        // ------------------------------------------------------------
        protected static void Teleport(float z)
        {
            Layout.Player.transform.position = new Vector3(0.0f, 1.0f, z);
        }

        // ------------------------------------------------------------
        // from just before an event's box, a step into it
        protected static void WalkInto(float z)
        {
            // At the 2 units a second walk that PlayerTests measures, the 0.1 s step covers 0.2
            // units, leaving the player at z - 1.4.
            Teleport(z - 1.6f);
            Play(0.1f, KeyCode.A);
        }

        // ------------------------------------------------------------
        // K until the dialog is over, then the event's next action
        protected static void SkipDialog()
        {
            // At most 500 frames (10 s), so a dialog that never closes ends the loop instead of
            // hanging the test.
            for (int n = 0; n < 500 && GameInfo.GameState == GameInfo.GameStateEnum.dialog; n++)
            {
                Play(0.02f, KeyCode.K);
            }
            Play(0.1f);
        }

        // ------------------------------------------------------------
        protected static string Anim(GameObject go)
        {
            return go.GetComponent<Animation>().Playing;
        }
    }
}
