/*
 * Holds game state shared across scenes in static fields: the current DialogManager and
 * PlayerController, language, game mode, difficulty, scene and start point, lives, health and
 * stamina. Save copies scene, start point, health and stamina into private fields and has Items
 * and States copy their arrays. Load copies everything back and reloads the saved scene. The saved
 * copies live only in memory, so they last only while the application runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BRATENO.Player;

namespace BRATENO.System
{
    // глобальные переменные игры/уровня
    public static class GameInfo
    {
        // объекты
        public static DialogManager DialogManager;
        public static PlayerController PlayerController;

        // текущие значения

        // Language
        public static LocalEnum CurrentLanguage = LocalEnum.RU;

        // Mode of the game
        public static GameStateEnum GameState = GameStateEnum.game;

        // Current level of the game
        public static DifficultyLevelEnum DifficultyLevel = DifficultyLevelEnum.normal;

        // Scene
        public static string SceneName = "map";
        /// <summary>
        /// Written by Save and read by Load. It starts as "map", so calling Load before any Save
        /// loads that scene.
        /// </summary>
        private static string _sceneName = "map";

        // Start point at new scene
        public static string StartPointName = "sp1";
        private static string _startPointName = "sp1";


        // Player lives
        public static int Life = 3;
        // Player health at Start = 4
        public static int Health = 4;
        /// <summary>
        /// Health restored by Load; it is 4 until the first Save.
        /// </summary>
        private static int _health = 4;

        // Freshness
        public static float Stamina = 100.0f;
        private static float _stamina = 100.0f;

        // ------------------------------------------------------------
        // Start new Game
        public static void NewGame()
        {
            // Life is reset here, but Save and Load leave it untouched.
            Life = 3;
            Health = 4;
            Stamina = 100.0f;
            Items.ResetToDefault();
            States.ResetToDefault();
        }

        // ------------------------------------------------------------
        // Game Save
        public static void Save()
        {
            Items.Save();
            States.Save();

            _sceneName = SceneName;
            _startPointName = StartPointName;

            _health = Health;
            _stamina = Stamina;
        }

        // ------------------------------------------------------------
        // Game Load
        public static void Load()
        {
            Items.Load();
            States.Load();

            SceneName = _sceneName;
            StartPointName = _startPointName;

            Health = _health;
            Stamina = _stamina;

            // Reloading makes the scene's objects run Awake again, so MovePlayerToStartPoint,
            // LifeBar and FlashlightController pick up the restored values.
            SceneManager.LoadScene(SceneName);
        }

        // константы и перечисления
        public enum GameStateEnum
        {
            none = 0,
            game = 1, // игра
            pause = 2, // пауза
            dialog = 3, // диадлог
            motion = 4 // анимация по триггеру
        }

        public enum LocalEnum
        {
            RU = 0,
            EN = 1
        }

        public enum DifficultyLevelEnum
        {
            easy = 1,
            normal = 2,
            hard = 3,
            nightmare = 4
        }
    }
}
