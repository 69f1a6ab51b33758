// The start: plays the Unity player's part. It loads the menu, builds each scene from Layout,
// holds the keys read from standard input, runs the frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BRATENO.Enemy;
using BRATENO.System;

namespace Example
{
    /// <summary>
    /// Main hooks Layout.Build to scene loads, loads the menu, then reads commands until input ends
    /// or the application quits. Every two-word command ends with one printed Screen line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// One frame is 0.02 s, so the command "W 50" holds W for one second of game time.
        /// </summary>
        private const float FRAME = 1.0f / 50.0f;

        /// <summary>
        /// Set by Application.quitting. It is checked between frames and between lines, so a quit
        /// stops a long frame count early.
        /// </summary>
        private static bool _quit;

        // ------------------------------------------------------------
        // each line: "KEYS FRAMES" (KeyCode names joined by +, or - for none) or "click METHOD"
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            UnityEngine.Random.InitState(1);
            Application.quitting += () => _quit = true;
            // Subscribed before LoadScene so that the menu's objects get built.
            SceneManager.sceneLoaded += Layout.Build;
            SceneManager.LoadScene(Layout.Menu);
            Engine.RunFrame(0.0f);
            Console.WriteLine(Screen());

            string line;
            while (!_quit && (line = Console.ReadLine()) != null)
            {
                // A line that is not exactly two words is skipped without printing anything.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != 2)
                {
                    continue;
                }
                if (words[0] == "click")
                {
                    Click(words[1]);
                }
                else
                {
                    // Key names must match KeyCode member names as Enum.Parse reads them, and "-"
                    // holds no key.
                    Input.Hold(words[0] == "-" ? new KeyCode[0] : words[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
                    // A count of zero or less runs no frame but still prints the screen.
                    for (int n = int.Parse(words[1]); n > 0 && !_quit; n--)
                    {
                        Engine.RunFrame(FRAME);
                    }
                }
                Console.WriteLine(_quit ? "quit" : Screen());
            }
        }

        // ------------------------------------------------------------
        // a shown button's OnClick, in one frame with no keys held
        private static void Click(string method)
        {
            // Releases every key, so no key from an earlier line acts during the click's frame.
            Input.Hold();
            // A button under the hidden DifficultyMenu is not active in the hierarchy and cannot
            // be clicked. The frame runs either way.
            if (Layout.Buttons.TryGetValue(method, out (GameObject Button, Action Click) b) && b.Button.activeInHierarchy)
            {
                b.Click();
            }
            else
            {
                Console.WriteLine("no button " + method + " is shown");
            }
            Engine.RunFrame(FRAME);
        }

        // ------------------------------------------------------------
        // one line of what the player sees
        private static string Screen()
        {
            List<string> parts = new List<string> { "[" + SceneManager.GetActiveScene().name + "]" };
            // Player is null only after a menu build.
            if (Layout.Player == null)
            {
                parts.Add(string.Join(" | ", Layout.Buttons.Values.Where(b => b.Button.activeInHierarchy).Select(b => b.Button.GetComponent<Text>().text)));
            }
            else
            {
                parts.Add(GameInfo.GameState.ToString());
                parts.Add(string.Format("player z={0:F2} {1}", Layout.Player.transform.position.z, Layout.Player.GetComponent<Animation>().Playing));
                parts.Add("life " + string.Concat(Layout.Fills.Select(f => f.activeSelf ? "#" : "-")));
                parts.Add(string.Format("stamina {0:F0}", Layout.StaminaFill.sizeDelta.x));
                parts.Add("flashlight " + (!Layout.Flashlight.activeSelf ? "none" : Layout.Flashlight.GetComponent<Light>().enabled ? "on" : "off"));
                if (Layout.Hint.activeSelf)
                {
                    parts.Add("hint " + Layout.Hint.GetComponent<Text>().text);
                }
                if (Layout.Message.gameObject.activeInHierarchy)
                {
                    Sprite face = Layout.Face.GetComponent<Image>().sprite;
                    // The face name appears in parentheses only while FaceImage is active; with no
                    // sprite it prints "()".
                    parts.Add("dialog " + (Layout.Face.activeSelf ? "(" + face?.name + ") " : "") + Layout.Name.text + ": " + Layout.Message.text);
                }
                foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
                {
                    parts.Add(string.Format("{0} z={1:F2} health {2} {3}", enemy.name, enemy.transform.position.z, enemy.GetComponent<EnemyBase>().Health, enemy.GetComponent<Animation>().Playing));
                }
            }
            // These are the sounds played since the last printed line, and clearing the list keeps
            // them from repeating.
            if (AudioSource.Played.Count > 0)
            {
                parts.Add("sounds " + string.Join(",", AudioSource.Played));
                AudioSource.Played.Clear();
            }
            return string.Join(" | ", parts);
        }
    }
}
