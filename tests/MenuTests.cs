using System;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using BRATENO.Local;
using BRATENO.System;
using Xunit;

namespace GameTests
{
    public class MenuTests : Game
    {
        [Fact]
        public void PlayShowsTheDifficultiesWhichStartANewGameAndExitQuits()
        {
            Load(Layout.Menu);
            Layout.Buttons["Button_Play"].Click();
            Assert.Null(GameObject.Find("MainMenu"));
            Assert.True(Layout.Buttons["Button_Hard"].Button.activeInHierarchy);

            // Life, health, stamina, an item and a state are changed so that the reset to 3, 4,
            // 100, 0 and false is visible.
            GameInfo.Life = 1;
            GameInfo.Health = 1;
            GameInfo.Stamina = 10.0f;
            Items.Values[0] = 1;
            States.Values[0] = true;
            Layout.Buttons["Button_Hard"].Click();
            // The new game's scene is active one frame after the click.
            Engine.RunFrame(0.02f);

            Assert.Equal("01_school_outdoor_01", SceneManager.GetActiveScene().name);
            Assert.Equal(GameInfo.DifficultyLevelEnum.hard, GameInfo.DifficultyLevel);
            Assert.Equal((3, 4, 100.0f, 0, false), (GameInfo.Life, GameInfo.Health, GameInfo.Stamina, Items.Values[0], States.Values[0]));

            Load(Layout.Menu);
            bool quit = false;
            Action quitting = () => quit = true;
            // Unsubscribed again at once, since the static event would otherwise keep the handler
            // for later tests.
            Application.quitting += quitting;
            Layout.Buttons["Button_Exit"].Click();
            Application.quitting -= quitting;
            Assert.True(quit);
        }

        [Fact]
        public void TextsShowTheirRussianText()
        {
            Load(Layout.Menu);
            Assert.Equal("ИГРАТЬ", Layout.Buttons["Button_Play"].Button.GetComponent<Text>().text);

            TextMeshProUGUI pro = null;
            // Built so the localization component fills in the TextMeshPro text when it starts.
            Engine.Build(() =>
            {
                GameObject go = new GameObject("Label");
                pro = go.AddComponent<TextMeshProUGUI>();
                go.AddComponent<LocalizationText>().TextID = "BExit";
            });
            Assert.Equal("ВЫХОД", pro.text);
        }

        [Fact]
        public void UnknownIdsGiveThePlaceholders()
        {
            // An unknown id gives fixed placeholder strings, and one placeholder dialog element
            // rather than null or an empty list.
            Assert.Equal("220415", LocalSystem.GetLocalText("nothing"));
            DialogElement only = Assert.Single(LocalSystem.GetLocalDialog("nothing"));
            Assert.Equal(("220415", "150799", "020986"), (only.Face, only.Name, only.Msg));
        }

        [Fact]
        public void SavePointAndContinueBringBackTheGame()
        {
            Load("02_school_corridor");
            Items.Values[4] = 1;
            States.Values[3] = true;
            GameInfo.Health = 3;
            // K at the save point at 36 stores item 4, state 3 and health 3.
            WalkInto(36);
            Play(0.04f, KeyCode.K);

            // These changes come after the save, so loading must undo them.
            Items.Values[4] = 0;
            States.Values[3] = false;
            GameInfo.Health = 1;
            Load(Layout.Menu);
            Layout.Buttons["LoadGame"].Click();
            Engine.RunFrame(0.02f);

            Assert.Equal("02_school_corridor", SceneManager.GetActiveScene().name);
            Assert.Equal((1, true, 3), (Items.Values[4], States.Values[3], GameInfo.Health));
            // The player comes back at start point sp2 (z 32), not at the save point.
            Assert.Equal(32.0f, Z);
        }

        [Fact]
        public void TheSaveButtonsKeepAndBringBackTheGame()
        {
            Load("02_school_corridor");
            Items.Values[1] = 2;
            States.Values[4] = true;
            GameInfo.Health = 2;
            Layout.Buttons["SaveGame"].Click();

            Items.Values[1] = 0;
            States.Values[4] = false;
            GameInfo.Health = 4;
            // Loading from another scene still returns to the scene the save was made in.
            Load("01_school_outdoor_01");
            Layout.Buttons["LoadGame"].Click();
            Engine.RunFrame(0.02f);

            Assert.Equal("02_school_corridor", SceneManager.GetActiveScene().name);
            Assert.Equal((2, true, 2), (Items.Values[1], States.Values[4], GameInfo.Health));
        }
    }
}
