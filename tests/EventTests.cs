using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BRATENO.Cara;
using BRATENO.System;
using Xunit;

namespace GameTests
{
    public class EventTests : Game
    {
        [Fact]
        public void ADialogShowsItsPhrasesHalfASecondApartUntilKEndsIt()
        {
            Load("map");
            WalkInto(4);
            // Two frames of K open the dialog and show its first phrase.
            Play(0.04f, KeyCode.K);
            Assert.Equal((GameInfo.GameStateEnum.dialog, "Ученик 1", "Видели нового трудовика?"), (GameInfo.GameState, Layout.Name.text, Layout.Message.text));
            Assert.False(Layout.Face.activeSelf);
            // 0.4 s of K does not advance the dialog; 0.2 s more (0.6 s in all) does, so phrases
            // stay at least half a second apart.
            Play(0.4f, KeyCode.K);
            Assert.Equal("Видели нового трудовика?", Layout.Message.text);
            Play(0.2f, KeyCode.K);
            Assert.Equal("Нет.", Layout.Message.text);
            SkipDialog();
            Assert.False(Layout.Message.gameObject.activeInHierarchy);

            // This dialog shows a face; the one at 4 hid it.
            WalkInto(8);
            Assert.Equal(("Chr014face_smile", "Хлоечка", "Это моя первая фраза в игре."), (Layout.Face.GetComponent<Image>().sprite.name, Layout.Name.text, Layout.Message.text));
            Assert.True(Layout.Face.activeSelf);
            Play(0.6f, KeyCode.K);
            Assert.Equal(GameInfo.GameStateEnum.game, GameInfo.GameState);

            // K after the dialog leaves the guard room's pause alone
            WalkInto(24);
            // Ten frames of K, enough to end a dialog, still do not take the state out of motion.
            Play(0.2f, KeyCode.K);
            Assert.Equal(GameInfo.GameStateEnum.motion, GameInfo.GameState);
        }

        [Fact]
        public void AnEventRunsItsActionsInTurnAndShowsItsObjectsWhileThePlayerIsIn()
        {
            Load("map");
            Assert.False(Layout.Hint.activeSelf);
            WalkInto(4);
            Assert.True(Layout.Hint.activeSelf);
            // One frame outside the box is enough to hide the event's objects again.
            Teleport(10.0f);
            Play(0.02f);
            Assert.False(Layout.Hint.activeSelf);

            WalkInto(20);
            // The first action gives the item and returns at once to game; the message comes a
            // frame later from the next action.
            Play(0.02f, KeyCode.K);
            Assert.Equal((1, GameInfo.GameStateEnum.game), (Items.Values[4], GameInfo.GameState));
            Play(0.02f);
            Assert.Equal("Вы разломали стену.", Layout.Message.text);
            SkipDialog();
            Assert.Null(GameObject.Find("PistolPickup"));
        }

        [Fact]
        public void TheGuardRoomChangesGameStateStatesAndItemsThenRemovesItself()
        {
            Load("map");
            WalkInto(24);
            Assert.Equal(GameInfo.GameStateEnum.motion, GameInfo.GameState);
            // 1.2 s of motion passes before the states, the keys (item 2) and the message arrive.
            Play(1.2f);
            Assert.Equal((true, true, 1), (States.Values[5], States.Values[6], Items.Values[2]));
            Assert.Equal("Вы подобрали связку ключей охранника.", Layout.Message.text);
            SkipDialog();
            Assert.Null(GameObject.Find("GuardRoom"));

            // The event at 16 adds one point of health, 2 to 3, but only after the guard room is
            // done.
            GameInfo.Health = 2;
            WalkInto(16);
            Play(0.04f, KeyCode.K);
            Assert.Equal(3, GameInfo.Health);
        }

        [Fact]
        public void TheDoorOpensTheCorridorOnlyWithTheKeysAndItsEndLeadsBack()
        {
            Load("01_school_outdoor_01");
            // Without item 2 the door only shows a message and the scene stays the same.
            WalkInto(28);
            Play(0.04f, KeyCode.K);
            Assert.Equal("Закрыто. Надо как-то открыть дверь.", Layout.Message.text);
            SkipDialog();
            Assert.Equal("01_school_outdoor_01", SceneManager.GetActiveScene().name);

            Items.Values[2] = 1;
            Play(0.6f);
            Play(0.04f, KeyCode.K);
            Assert.Equal("*щоук*", Layout.Message.text);
            SkipDialog();
            // The corridor takes its start point from the door, so the player stands at sp2, z 32.
            Assert.Equal(("02_school_corridor", "02_school_corridor", "sp2", 32.0f), (SceneManager.GetActiveScene().name, GameInfo.SceneName, GameInfo.StartPointName, Z));

            // The corridor's end at 84 leads back outdoors to the same start point name.
            WalkInto(84);
            Play(0.04f, KeyCode.K);
            Assert.Equal(("01_school_outdoor_01", "sp2"), (SceneManager.GetActiveScene().name, GameInfo.StartPointName));
        }

        [Fact]
        public void ChangeHealthAddsSubtractsAndSetsWithin0To4()
        {
            ChangeHealth change = null;
            // Built through Engine.Build so the component is set up the way a scene would set it
            // up.
            Engine.Build(() => change = new GameObject("Kit").AddComponent<ChangeHealth>());
            (MathEnum type, int value, int from, int to)[] cases =
            {
                (MathEnum.add, 1, 2, 3), (MathEnum.add, 3, 2, 4), (MathEnum.sub, 1, 2, 1), (MathEnum.sub, 5, 2, 0),
                (MathEnum.val, 3, 0, 3), (MathEnum.val, -1, 2, 0), (MathEnum.val, 9, 2, 4)
            };
            // Results stay within 0 to 4: 2 + 3 gives 4, 2 - 5 gives 0, setting -1 gives 0, and
            // setting 9 gives 4.
            foreach ((MathEnum type, int value, int from, int to) c in cases)
            {
                GameInfo.Health = c.from;
                change.ChangingType = c.type;
                change.Value = c.value;
                change.Execute();
                Assert.Equal(c.to, GameInfo.Health);
            }
        }

        [Fact]
        public void ConditionalActionsActOnlyWhenTheirItemOrStateHolds()
        {
            ConditionalChangeItem item = null;
            ConditionalChangeState state = null;
            ConditionalRemoveTrigger remove = null;
            Engine.Build(() =>
            {
                GameObject go = new GameObject("Event");
                item = go.AddComponent<ConditionalChangeItem>();
                state = go.AddComponent<ConditionalChangeState>();
                remove = go.AddComponent<ConditionalRemoveTrigger>();
            });
            // Each condition ID names an item, or a state when ConditionsType is state.
            item.ConditionID = 1;
            item.ItemID = 9;
            item.ItemValue = 5;
            state.ConditionsType = ConditionsEnum.state;
            state.ConditionID = 2;
            state.StateID = 8;
            state.StateValue = true;
            remove.ConditionID = 3;

            item.Execute();
            state.Execute();
            remove.Execute();
            Engine.RunFrame(0.02f);
            // With the conditions false, nothing changes, yet every action still reports Complete,
            // so the event does not wait on them.
            Assert.Equal((0, false, true), (Items.Values[9], States.Values[8], item.Complete && state.Complete && remove.Complete));
            Assert.NotNull(GameObject.Find("Event"));

            Items.Values[1] = 1;
            States.Values[2] = true;
            Items.Values[3] = 1;
            item.Execute();
            state.Execute();
            remove.Execute();
            Engine.RunFrame(0.02f);
            Assert.Equal((5, true), (Items.Values[9], States.Values[8]));
            // Once item 3 is set, the remove action deletes the whole event object within a frame.
            Assert.Null(GameObject.Find("Event"));
        }

        [Fact]
        public void EventsRunAsTheirTypeRepeatCountAndGameStateAllow()
        {
            GameInfo.Health = 0;
            GameObject player = null;
            Engine.Build(() =>
            {
                player = new GameObject("Player") { tag = "Player" };
                player.AddComponent<CharacterController>();
                // The player starts at z -5, outside the Use box, so only the autorun event can
                // act on the first frame.
                player.transform.position = new Vector3(0.0f, 0.0f, -5.0f);

                GameObject use = new GameObject("Use");
                use.AddComponent<BoxCollider>().isTrigger = true;
                use.AddComponent<ChangeHealth>().Value = 1;
                CaraHeavenly cara = use.AddComponent<CaraHeavenly>();
                cara.RepeatCount = 2;
                cara.DeleteAfterExecute = true;
                // Empty lists mean these events have no objects to show or hide.
                cara.ObjectList = new GameObject[0];

                GameObject auto = new GameObject("Autorun");
                ChangeState change = auto.AddComponent<ChangeState>();
                change.StateID = 7;
                change.StateValue = true;
                cara = auto.AddComponent<CaraHeavenly>();
                cara.CaraType = CaraHeavenly.CaraTypeEnum.autorun;
                cara.ObjectList = new GameObject[0];
            });
            Play(0.02f);
            Assert.True(States.Values[7]);

            player.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
            Play(1.0f);
            GameInfo.GameState = GameInfo.GameStateEnum.dialog;
            // A full second of K during a dialog runs nothing.
            Play(1.0f, KeyCode.K);
            Assert.Equal(0, GameInfo.Health);

            GameInfo.GameState = GameInfo.GameStateEnum.game;
            // With RepeatCount 2 the event stays after its first run.
            Play(0.3f, KeyCode.K);
            Assert.Equal(1, GameInfo.Health);
            Assert.NotNull(GameObject.Find("Use"));
            // Two more seconds of K give only one more run, the second and last, after which
            // DeleteAfterExecute removes the event.
            Play(2.0f, KeyCode.K);
            Assert.Equal(2, GameInfo.Health);
            Assert.Null(GameObject.Find("Use"));
        }
    }
}
