using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using BRATENO.Player;
using BRATENO.System;
using Xunit;

namespace GameTests
{
    public class PlayerTests : Game
    {
        [Fact]
        public void AWalksDRunsTheCameraFollowsAndEscapeQuits()
        {
            Load("map");
            // Walking covers 2 units a second: 32 to 34 in one second.
            Play(1.0f, KeyCode.A);
            Assert.Equal(34.0f, Z, 0.01f);
            Assert.Equal("walk", Anim(Layout.Player));

            // Running covers 8 units a second toward -z (34 to 30 in 0.5 s), turns the player to
            // 180, and costs 8 stamina a second (100 to 96).
            Play(0.5f, KeyCode.D, KeyCode.LeftShift);
            Assert.Equal(30.0f, Z, 0.01f);
            Assert.Equal(("run", 180.0f), (Anim(Layout.Player), Layout.Player.transform.rotation.eulerAngles.y));
            Assert.Equal(96.0f, GameInfo.Stamina, 0.01f);

            Play(2.0f);
            Assert.Equal("idle", Anim(Layout.Player));
            // After two idle seconds the camera rig stands at the player's z.
            Assert.Equal(Z, GameObject.Find("CameraRig").transform.position.z, 0.01f);

            bool quit = false;
            System.Action quitting = () => quit = true;
            Application.quitting += quitting;
            Play(0.02f, KeyCode.Escape);
            Application.quitting -= quitting;
            Assert.True(quit);
        }

        [Fact]
        public void StaminaRunsOutToWalkingAndComesBackAtTwoRates()
        {
            Load("map");
            GameInfo.Stamina = 2.0f;
            // 2 stamina at 8 a second lasts 0.25 s, giving 2 units run, then 0.75 s of walking
            // adds 1.5: 28.5.
            Play(1.0f, KeyCode.D, KeyCode.LeftShift);
            Assert.Equal("walk", Anim(Layout.Player));
            Assert.Equal(32.0f - 2.0f - 1.5f, Z, 0.1f);

            float stamina = GameInfo.Stamina;
            Play(1.0f, KeyCode.A);
            // Walking regains 3 stamina a second.
            Assert.Equal(stamina + 3.0f, GameInfo.Stamina, 0.01f);
            Play(1.0f);
            // Standing regains 6 a second, so after the walk and the rest the total is 3 + 6 = 9.
            Assert.Equal(stamina + 9.0f, GameInfo.Stamina, 0.01f);
        }

        [Fact]
        public void ThePlayerStandsAtTheStartPointFacingItsWay()
        {
            Load("map", "sp2");
            Assert.Equal((32.0f, 0.0f), (Z, Layout.Player.transform.rotation.eulerAngles.y));

            Engine.Unload();
            GameInfo.StartPointName = "east";
            GameObject player = null;
            Engine.Build(() =>
            {
                GameObject point = new GameObject("east");
                point.transform.position = new Vector3(0.0f, 1.0f, 5.0f);
                // Direction right turns the player to 180, while sp2 in the map keeps 0.
                point.AddComponent<StartPoint>().PlayerDirection = StartPoint.Direction.right;
                player = new GameObject("Player");
                player.AddComponent<MovePlayerToStartPoint>();
            });
            Assert.Equal((5.0f, 180.0f), (player.transform.position.z, player.transform.rotation.eulerAngles.y));
        }

        [Fact]
        public void TheHudShowsHealthAndStamina()
        {
            Load("map");
            GameInfo.Health = 2;
            GameInfo.Stamina = 50.0f;
            Engine.RunFrame(0.02f);
            Assert.Equal(new[] { true, true, false, false }, Layout.Fills.Select(f => f.activeSelf));
            // Each stamina point is 2.56 units of bar width: 50 gives 128, 100 gives 256.
            Assert.Equal(2.56f * GameInfo.Stamina, Layout.StaminaFill.sizeDelta.x, 0.01f);
        }

        [Fact]
        public void TheFlashlightShowsWhenPickedUpAndLSwitchesIt()
        {
            Load("map");
            Assert.False(Layout.Flashlight.activeSelf);
            // Picking up the flashlight sets item 0 and turns it on at once.
            WalkInto(12);
            Play(0.06f, KeyCode.K);
            Light light = Layout.Flashlight.GetComponent<Light>();
            Assert.Equal((1, true, true, true), (Items.Values[0], Layout.Flashlight.activeSelf, light.enabled, States.Values[0]));
            Assert.Contains("pickup", AudioSource.Played);
            SkipDialog();

            Play(0.02f, KeyCode.L);
            Assert.False(light.enabled || States.Values[0]);
            Play(0.5f);
            Play(0.02f, KeyCode.L);
            Assert.False(light.enabled);
            Play(0.5f);
            Play(0.02f, KeyCode.L);
            Assert.True(light.enabled);

            States.Values[0] = false;
            // With item 0 kept and state 0 off, the reloaded scene shows the flashlight switched
            // off.
            Load("map");
            Assert.True(Layout.Flashlight.activeSelf);
            Assert.False(Layout.Flashlight.GetComponent<Light>().enabled);
        }

        [Fact]
        public void WithThePistolAtTheSceneStartJFiresABulletAPress()
        {
            Load("map");
            Play(0.1f, KeyCode.J);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));

            // The pistol is checked when the scene starts, so item 4 is set before loading again.
            Items.Values[4] = 1;
            Load("map");
            Play(0.02f, KeyCode.J);
            GameObject bullet = Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
            Assert.NotNull(GameObject.Find("PistolEffect"));
            Assert.Contains("shot", AudioSource.Played);

            // Holding J for 0.5 s fires no second bullet; one bullet per press.
            Play(0.5f, KeyCode.J);
            Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
            Assert.Null(GameObject.Find("PistolEffect"));
            // Bullets fly at about 20 units a second: 32 + 10 = 42 after 0.5 s.
            Assert.Equal(32.0f + 20.0f * 0.5f, bullet.transform.position.z, 0.5f);
            // A shot shakes the camera off its rest position.
            Assert.True(Vector3.Magnitude(GameObject.Find("Camera").transform.localPosition) > 0.0f);

            // By 1.1 s after the shot the bullet has gone.
            Play(0.6f);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        }

        [Fact]
        public void AHitTakesHealthAndStunsForASecond()
        {
            Load("map");
            PlayerController pc = GameInfo.PlayerController;
            Assert.True(pc.TakeDamage(1));
            // A second hit during the stun is refused and takes no health.
            Assert.False(pc.TakeDamage(1));
            Assert.Equal((3, "hit"), (GameInfo.Health, Anim(Layout.Player)));

            // Stunned for about a second: A moves nothing for 0.9 s, and after 0.2 s more the
            // player moves and can be hit again.
            Play(0.9f, KeyCode.A);
            Assert.Equal(32.0f, Z);
            Play(0.2f, KeyCode.A);
            Assert.True(Z > 32.0f);
            Assert.True(pc.TakeDamage(1));
            Assert.Equal(2, GameInfo.Health);
        }

        [Fact]
        public void DeathLoadsTheSavedGameFiveSecondsLater()
        {
            Load("map");
            GameInfo.Save();
            // Set after the save, so loading on death clears it again.
            Items.Values[3] = 1;
            PlayerController pc = GameInfo.PlayerController;
            pc.TakeDamage(5);
            Assert.Equal((0, "death", true), (GameInfo.Health, Anim(Layout.Player), pc.isDie));

            // The reload comes between 4.9 s and 5.1 s; a new PlayerController marks the new
            // scene.
            Play(4.9f);
            Assert.Same(pc, GameInfo.PlayerController);
            Play(0.2f);
            Assert.NotSame(pc, GameInfo.PlayerController);
            Assert.Equal((4, 0), (GameInfo.Health, Items.Values[3]));
        }

        [Fact]
        public void TheIntroWalksThePlayerIntoTheRunnerAndBothFall()
        {
            // The intro starts from sp1, where the player walks in without input.
            Load("01_school_outdoor_01", "sp1");
            GameObject runner = GameObject.Find("Runner");
            Play(0.3f);
            Assert.True(Z < 0.0f && runner.transform.position.z > -8.0f);
            Assert.Equal("run", Anim(runner));

            // The collision costs the player one point of health, 4 to 3, and both end on the
            // ground.
            Play(1.5f);
            Assert.Equal((3, "fall"), (GameInfo.Health, Anim(runner)));
            Assert.True(Layout.Player.transform.position.y <= 0.1f && runner.transform.position.y <= 0.1f);
        }
    }
}
