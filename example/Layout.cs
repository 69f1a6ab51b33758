// The scenes, laid out in code as a scene file would hold them: each object, its components and their fields.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BRATENO.Cara;
using BRATENO.Enemy;
using BRATENO.Local;
using BRATENO.Motion;
using BRATENO.Player;
using BRATENO.System;
using BRATENO.UI;

namespace Example
{
    /// <summary>
    /// Build, hooked to SceneManager.sceneLoaded by Program, creates a scene's objects and stores
    /// the ones Program reads in these static fields. Only Buttons and Player are reset on each
    /// build. The other fields keep the last level's objects while the menu is shown, and Program
    /// reads them only when Player is set.
    /// </summary>
    public static class Layout
    {
        /// <summary>
        /// Build compares the loaded scene's name with this, and Program loads it first; any other
        /// name builds the level.
        /// </summary>
        public const string Menu = "menu";

        // the scene's buttons by the public method that each one's OnClick names
        public static readonly Dictionary<string, (GameObject Button, Action Click)> Buttons = new Dictionary<string, (GameObject, Action)>();

        // what the screen shows
        public static GameObject Player;
        public static GameObject Flashlight;
        public static GameObject Hint;
        /// <summary>
        /// The four life segments, Fill_1 to Fill_4 in order; Screen prints # for each active
        /// segment and - for each inactive one, so "##--" means two are shown.
        /// </summary>
        public static GameObject[] Fills;
        /// <summary>
        /// Screen prints its sizeDelta.x, rounded to a whole number, as the stamina.
        /// </summary>
        public static RectTransform StaminaFill;
        public static GameObject Face;
        public static Text Name;
        public static Text Message;

        // ------------------------------------------------------------
        // on SceneManager.sceneLoaded: the menu, or the level for every other scene name
        public static void Build(Scene scene)
        {
            // Button stores entries by method name, so without clearing, the previous scene's
            // entries would stay and Click could still find them.
            Buttons.Clear();
            // Only BuildLevel sets Player, so null tells Screen that the menu is shown.
            Player = null;
            if (scene.name == Menu)
            {
                BuildMenu();
            }
            else
            {
                BuildLevel();
            }
        }

        // ------------------------------------------------------------
        private static void BuildMenu()
        {
            GameObject main = Make("MainMenu", 0);
            GameObject difficulty = Make("DifficultyMenu", 0);
            // MainMenu and SaveLoad share this object. The buttons are made as children of the two
            // menu objects, so hiding a menu object hides its buttons from Click and Screen, which
            // test activeInHierarchy.
            GameObject go = Make("Menu", 0);
            MainMenu menu = go.AddComponent<MainMenu>();
            menu.MainMenuObject = main;
            menu.DifficultyMenuObject = difficulty;
            SaveLoad save = go.AddComponent<SaveLoad>();

            // Each button is stored under its bound method's name (Button_Play, LoadGame,
            // Button_Exit, Button_Easy and so on), and that is the word a click line names.
            Button(main, "BPlay", menu.Button_Play);
            Button(main, "BContinue", save.LoadGame);
            Button(main, "BExit", menu.Button_Exit);
            Button(difficulty, "Easy", menu.Button_Easy);
            Button(difficulty, "Normal", menu.Button_Normal);
            Button(difficulty, "Hard", menu.Button_Hard);
            Button(difficulty, "Nightmare", menu.Button_Nightmare);
        }

        // ------------------------------------------------------------
        // the school along z: the player starts at sp1 and walks toward +z with A
        private static void BuildLevel()
        {
            // Both start points face left; sp2, at z 32, is the one the door and the exit name.
            Point("sp1", 0);
            Point("sp2", 32);

            // the camera rig that the player's controller moves, the camera in it shaking
            GameObject rig = Make("CameraRig", 0);
            // Set after Make, replacing the (0, 1, 0) that Make gave.
            rig.transform.position = new Vector3(-10.0f, 2.0f, 0.0f);
            // Made with a parent, the camera keeps a zero local position and so sits at the rig's
            // position.
            Make("Camera", 0, rig).AddComponent<CameraBounce>();

            Player = Make("Player", 0);
            Player.tag = "Player";
            GameObject pistol = Make("PistolEffect", 0, Player);
            Flashlight = Make("Flashlight", 0, Player);
            Flashlight.AddComponent<Light>();
            // Object.Instantiate copies the tag and every component but the transform, so the tag,
            // the 0.2 box and the Bullet component set here are what every copy gets.
            GameObject bullet = Engine.Prefab("Bullet");
            bullet.tag = "Bullet";
            Box(bullet, 0.2f);
            bullet.AddComponent<Bullet>();
            Player.AddComponent<Animation>();
            Player.AddComponent<CharacterController>();
            Player.AddComponent<AudioSource>();
            PlayerController pc = Player.AddComponent<PlayerController>();
            pc.Camera = rig.transform;
            pc.PistolEffect = pistol.transform;
            pc.BulletPrefab = bullet;
            // The clips are bare named objects; AudioSource records a played clip's name, so
            // "shot" is what Screen lists under sounds.
            pc.SoundShot = new AudioClip { name = "shot" };
            pc.AnimIdle = new AnimationClip { name = "idle" };
            pc.AnimWalk = new AnimationClip { name = "walk" };
            pc.AnimRun = new AnimationClip { name = "run" };
            pc.AnimHit = new AnimationClip { name = "hit" };
            pc.AnimDeath = new AnimationClip { name = "death" };
            Player.AddComponent<MovePlayerToStartPoint>();
            Player.AddComponent<FlashlightController>().Flashlight = Flashlight;

            // the intro: entering at the start, the runner comes from behind the school's gate
            GameObject runner = Make("Runner", -8);
            runner.AddComponent<Animation>();
            Box(runner, 1.0f);
            runner.AddComponent<CooldownInAdminhall_Runner>();
            // A box of length 2 at z 0 spans z -1 to 1, so the player standing at sp1 is inside
            // it.
            GameObject intro = Make("Intro", 0);
            Box(intro, 2.0f);
            CooldownInAdminhall cutscene = intro.AddComponent<CooldownInAdminhall>();
            cutscene.Player = Player;
            cutscene.PFall = new AnimationClip { name = "fall" };
            cutscene.Runner = runner;
            cutscene.RRun = new AnimationClip { name = "run" };
            cutscene.RFall = new AnimationClip { name = "fall" };

            // the events ahead
            Hint = Make("Hint", 4);
            Hint.AddComponent<Text>().text = "K";
            GameObject talk = Event("Talk", 4);
            talk.AddComponent<Dialogue>().DialogID = "1002";
            Runs(talk, CaraHeavenly.CaraTypeEnum.use, 0, false, Hint);

            GameObject face = Event("Chloe", 8);
            face.AddComponent<Dialogue>().DialogID = "first";
            // This is the only event with a repeat count of 1; every other event passes 0.
            Runs(face, CaraHeavenly.CaraTypeEnum.trigger, 1, false);

            GameObject flashlight = Event("FlashlightPickup", 12);
            // Item 0 with value 1; the pistol pickup below uses item 4.
            Set(flashlight.AddComponent<ChangeItem>(), 0, 1);
            flashlight.AddComponent<AudioSource>();
            flashlight.AddComponent<PlaySFX>().SFX = new AudioClip { name = "pickup" };
            flashlight.AddComponent<Dialogue>().DialogID = "2000";
            // The flashlight, first aid kit and pistol are the three events with
            // DeleteAfterExecute set.
            Runs(flashlight, CaraHeavenly.CaraTypeEnum.use, 0, true);

            GameObject kit = Event("FirstAidKit", 16);
            ChangeHealth heal = kit.AddComponent<ChangeHealth>();
            heal.ChangingType = MathEnum.add;
            heal.Value = 1;
            kit.AddComponent<Dialogue>().DialogID = "2019";
            Runs(kit, CaraHeavenly.CaraTypeEnum.use, 0, true);

            GameObject gun = Event("PistolPickup", 20);
            Set(gun.AddComponent<ChangeItem>(), 4, 1);
            gun.AddComponent<Dialogue>().DialogID = "3012";
            Runs(gun, CaraHeavenly.CaraTypeEnum.use, 0, true);

            // passing by the guard's room: a pause, then the keys (item 2), once
            GameObject keys = Event("GuardRoom", 24);
            // The game state goes to motion, then a one-second Wait, then back to game.
            keys.AddComponent<ChangeGameState>().GameState = GameInfo.GameStateEnum.motion;
            keys.AddComponent<Wait>().Seconds = 1.0f;
            keys.AddComponent<ChangeGameState>().GameState = GameInfo.GameStateEnum.game;
            // The steps form a chain: state 5 is set, the next condition tests state 5 to set
            // state 6, the next tests state 6 to give item 2, and the trigger's removal tests item
            // 2. Each test reads what the step before it writes, so the order of the AddComponent
            // calls matters.
            ChangeState state = keys.AddComponent<ChangeState>();
            state.StateID = 5;
            state.StateValue = true;
            ConditionalChangeState nextState = If(keys.AddComponent<ConditionalChangeState>(), ConditionsEnum.state, 5);
            nextState.StateID = 6;
            nextState.StateValue = true;
            ConditionalChangeItem item = If(keys.AddComponent<ConditionalChangeItem>(), ConditionsEnum.state, 6);
            item.ItemID = 2;
            item.ItemValue = 1;
            keys.AddComponent<Dialogue>().DialogID = "3005";
            If(keys.AddComponent<ConditionalRemoveTrigger>(), ConditionsEnum.item, 2);
            Runs(keys, CaraHeavenly.CaraTypeEnum.trigger, 0, false);

            // the locked door to the corridor
            GameObject door = Event("Door", 28);
            // Both dialog ids depend on item 2, the item that GuardRoom gives, and the
            // ConditionalOpenScene below tests the same item.
            ConditionalDialogue doorTalk = door.AddComponent<ConditionalDialogue>();
            doorTalk.ConditionsType = ConditionsEnum.item;
            doorTalk.ConditionID = 2;
            doorTalk.DialogID = "4005";
            doorTalk.NoConditionDialogID = "2008";
            ConditionalOpenScene open = If(door.AddComponent<ConditionalOpenScene>(), ConditionsEnum.item, 2);
            // Build sends every scene name except the menu to BuildLevel, so this scene gets the
            // same layout; sp2 names the start point at z 32.
            open.SceneName = "02_school_corridor";
            open.StartPointName = "sp2";
            Runs(door, CaraHeavenly.CaraTypeEnum.use, 0, false);

            GameObject savePoint = Event("SavePoint", 36);
            savePoint.AddComponent<SaveGame>();
            Runs(savePoint, CaraHeavenly.CaraTypeEnum.use, 0, false);

            // the dark corridor: the spawner is there only while the player is
            GameObject found = Engine.Prefab("Found");
            found.tag = "Enemy";
            Box(found, 1.0f).isTrigger = false;
            Dress(found.AddComponent<Found>());
            GameObject spawner = Make("Spawner", 60);
            Chloe chloe = spawner.AddComponent<Chloe>();
            // LeftBorder is at the higher z, 80, and RightBorder at 40; the corridor's box below
            // spans the same z 40 to 80.
            chloe.LeftBorder = Make("LeftBorder", 80).transform;
            chloe.RightBorder = Make("RightBorder", 40).transform;
            chloe.Enemies = new[] { found };
            // A length of 40 centred at 60 covers z 40 to 80.
            GameObject corridor = Make("Corridor", 60);
            Box(corridor, 40.0f);
            Runs(corridor, CaraHeavenly.CaraTypeEnum.use, 0, false, spawner);

            // the corridor's end: back to the hall
            GameObject exit = Event("Exit", 84);
            OpenScene back = exit.AddComponent<OpenScene>();
            // The exit also names sp2, so both scene changes use the start point at z 32.
            back.SceneName = "01_school_outdoor_01";
            back.StartPointName = "sp2";
            Runs(exit, CaraHeavenly.CaraTypeEnum.use, 0, false);

            // past it, the lurking enemy at the edge of its light volume
            GameObject volume = Make("LightVolume", 103);
            // With y at 5, the 10-tall box spans y 0 to 10, and its length of 6 spans z 100 to
            // 106, so Waiting at z 100 stands on the box's near edge.
            volume.transform.position = new Vector3(0.0f, 5.0f, 103.0f); // the box from the floor up
            Box(volume, 6.0f);
            volume.AddComponent<LightVolumeTrigger>();
            GameObject waiting = Make("Waiting", 100);
            waiting.tag = "Enemy";
            Box(waiting, 1.0f).isTrigger = false;
            // Dress returns the Waiting component itself, so its LightVolumes can be set in the
            // same statement.
            Dress(waiting.AddComponent<Waiting>()).LightVolumes = new[] { volume };

            // the HUD and the dialog box
            GameObject lifeBar = Make("LifeBar", 0);
            // The fills are made as children of LifeBar. Screen reads their activeSelf, so hiding
            // LifeBar alone would not change the printed bar.
            Fills = new[] { Make("Fill_1", 0, lifeBar), Make("Fill_2", 0, lifeBar), Make("Fill_3", 0, lifeBar), Make("Fill_4", 0, lifeBar) };
            LifeBar life = lifeBar.AddComponent<LifeBar>();
            life.Fill_1 = Fills[0];
            life.Fill_2 = Fills[1];
            life.Fill_3 = Fills[2];
            life.Fill_4 = Fills[3];
            GameObject staminaBar = Make("StaminaBar", 0);
            // The RectTransform is added beside the Transform that Make gives, and StaminaBar gets
            // this RectTransform.
            StaminaFill = Make("Fill", 0, staminaBar).AddComponent<RectTransform>();
            staminaBar.AddComponent<StaminaBar>().Fill = StaminaFill;

            GameObject saveLoad = Make("SaveLoad", 0);
            SaveLoad save = saveLoad.AddComponent<SaveLoad>();
            // These are stored under SaveGame and LoadGame. Their labels do not start with B, so
            // they get no LocalizationText.
            Button(saveLoad, "Save", save.SaveGame);
            Button(saveLoad, "Load", save.LoadGame);

            Face = Make("FaceImage", 0);
            Face.AddComponent<Image>();
            GameObject white = Make("WhiteImage", 0);
            // Message lives under WhiteImage and Name under BlackImage. Screen prints the dialog
            // line only while Message is active in the hierarchy, so hiding WhiteImage hides the
            // line.
            Message = Make("Message", 0, white).AddComponent<Text>();
            GameObject black = Make("BlackImage", 0);
            Name = Make("Name", 0, black).AddComponent<Text>();
            DialogManager dialog = Make("DialogManager", 0).AddComponent<DialogManager>();
            dialog.FaceImage = Face;
            dialog.WhiteImage = white;
            dialog.BlackImage = black;
        }

        // ------------------------------------------------------------
        // an object at z, 1 above the floor, or at the parent's place
        private static GameObject Make(string name, float z, GameObject parent = null)
        {
            // The one-argument constructor adds the object to the scene.
            GameObject go = new GameObject(name);
            // With a parent, z is ignored and the local position stays zero, so the object sits at
            // the parent's position; for example, Fill_1 sits at LifeBar's (0, 1, 0).
            if (parent == null)
            {
                go.transform.position = new Vector3(0.0f, 1.0f, z);
            }
            else
            {
                go.transform.parent = parent.transform;
            }
            return go;
        }

        // ------------------------------------------------------------
        // a trigger box of that length along z, as tall as the school
        private static BoxCollider Box(GameObject go, float length)
        {
            // The box is centred on the object. An event at z 4 with length 2 covers z 3 to 5, and
            // at height 1 the box spans y -4 to 6.
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(2.0f, 10.0f, length);
            return box;
        }

        // ------------------------------------------------------------
        private static void Point(string name, float z)
        {
            // Every start point faces left.
            Make(name, z).AddComponent<StartPoint>().PlayerDirection = StartPoint.Direction.left;
        }

        // ------------------------------------------------------------
        // a button with its label: a text id for LocalizationText, or the label itself
        private static void Button(GameObject parent, string label, Action click)
        {
            GameObject button = Make(label, 0, parent);
            button.AddComponent<Text>().text = label;
            // Only labels starting with B get a LocalizationText, with the label as its TextID:
            // BPlay gets one, Easy does not.
            if (label.StartsWith("B"))
            {
                button.AddComponent<LocalizationText>().TextID = label;
            }
            // The key is the bound method's name, so a later button bound to a method with the
            // same name replaces the earlier one.
            Buttons[click.Method.Name] = (button, click);
        }

        // ------------------------------------------------------------
        // an event's object: its actions follow, then Runs
        private static GameObject Event(string name, float z)
        {
            GameObject go = Make(name, z);
            // Every event gets the same trigger box of length 2.
            Box(go, 2.0f);
            return go;
        }

        // ------------------------------------------------------------
        // the CaraHeavenly that runs the event's actions, added after them
        private static void Runs(GameObject go, CaraHeavenly.CaraTypeEnum type, int repeat, bool delete, params GameObject[] shown)
        {
            // It is added after the event's actions, and GetComponents returns components in the
            // order they were added.
            CaraHeavenly cara = go.AddComponent<CaraHeavenly>();
            cara.CaraType = type;
            cara.RepeatCount = repeat;
            cara.DeleteAfterExecute = delete;
            // params gives an empty array when no object is passed, so ObjectList is never null
            // here. InteractiveObjects is true only for Talk and Corridor.
            cara.InteractiveObjects = shown.Length > 0;
            cara.ObjectList = shown;
        }

        // ------------------------------------------------------------
        private static void Set(ChangeItem change, int id, int value)
        {
            change.ItemID = id;
            change.ItemValue = value;
        }

        // ------------------------------------------------------------
        private static T If<T>(T action, ConditionsEnum type, int id) where T : CaraConditionalBase
        {
            // Returns the same component with its own type, so callers can go on setting its other
            // fields.
            action.ConditionsType = type;
            action.ConditionID = id;
            return action;
        }

        // ------------------------------------------------------------
        // an enemy's body, sounds and clips
        private static T Dress<T>(T enemy) where T : EnemyBase
        {
            // Screen reads each enemy's Animation and EnemyBase, and this gives every dressed
            // enemy both.
            enemy.gameObject.AddComponent<Animation>();
            enemy.gameObject.AddComponent<AudioSource>();
            enemy.SoundFind = new AudioClip { name = "find" };
            enemy.SoundAttack = new AudioClip { name = "attack" };
            enemy.SoundDeath = new AudioClip { name = "death" };
            enemy.AnimIdle = new AnimationClip { name = "idle" };
            enemy.AnimWalk = new AnimationClip { name = "walk" };
            enemy.AnimRun = new AnimationClip { name = "run" };
            enemy.AnimAttack = new AnimationClip { name = "attack" };
            enemy.AnimDeath = new AnimationClip { name = "death" };
            return enemy;
        }
    }
}
