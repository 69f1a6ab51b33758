/*
 * Runs the main menu buttons. Play swaps the main panel for the difficulty panel, and each
 * difficulty button stores its level in GameInfo and starts a new game. Exit quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BRATENO.System;

namespace BRATENO.UI
{
    // Главное меню.
    public class MainMenu : MonoBehaviour
    {
        public GameObject MainMenuObject;
        public GameObject DifficultyMenuObject;


        void Awake()
        {
            // Awake forces the main panel on and the difficulty panel off, whatever state the
            // scene saved them in.
            MainMenuObject.SetActive(true);
            DifficultyMenuObject.SetActive(false);
        }

        public void Button_Exit()
        {
            Application.Quit();
        }

        public void Button_Play()
        {
            MainMenuObject.SetActive(false);
            DifficultyMenuObject.SetActive(true);
        }

        public void Button_Easy()
        {
            GameInfo.DifficultyLevel = GameInfo.DifficultyLevelEnum.easy;
            NewGame();
        }

        public void Button_Normal()
        {
            GameInfo.DifficultyLevel = GameInfo.DifficultyLevelEnum.normal;
            NewGame();
        }
        public void Button_Hard()
        {
            GameInfo.DifficultyLevel = GameInfo.DifficultyLevelEnum.hard;
            NewGame();
        }
        public void Button_Nightmare()
        {
            GameInfo.DifficultyLevel = GameInfo.DifficultyLevelEnum.nightmare;
            NewGame();
        }

        private void NewGame()
        {
            // The reset must come before the scene loads, because the new scene's objects read
            // lives, health, stamina, items and states in their Awake.
            GameInfo.NewGame();

            SceneManager.LoadScene("01_school_outdoor_01");
        }

    }
}
