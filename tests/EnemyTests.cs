using Example;
using UnityEngine;
using BRATENO.Enemy;
using BRATENO.System;
using Xunit;

namespace GameTests
{
    public class EnemyTests : Game
    {
        // ------------------------------------------------------------
        // into the corridor until the spawner's first enemy, then out of it
        private static Found Spawn()
        {
            Load("02_school_corridor");
            Assert.Null(GameObject.Find("Spawner"));
            // The spawner exists only once the player has walked into its area.
            WalkInto(41.0f);
            Assert.NotNull(GameObject.Find("Spawner"));
            // 95 frames without an enemy and 10 more with one put the spawn between 1.9 s and 2.1
            // s after entering.
            Play(1.9f);
            Assert.Null(GameObject.Find("Found(Clone)"));
            Play(0.2f);
            Found found = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"), e => e.name == "Found(Clone)").GetComponent<Found>();
            // Five frames of D walk the player back out, after which the spawner is gone.
            Play(0.1f, KeyCode.D);
            Assert.Null(GameObject.Find("Spawner"));
            return found;
        }

        [Fact]
        public void TheSpawnerSendsAnEnemyTenUnitsFromThePlayer()
        {
            Found found = Spawn();
            Assert.Equal(Z + 10.0f, found.transform.position.z, 0.5f);
            Assert.InRange(found.Health, 1, 2);
            Assert.InRange(found.WalkingSpeed, 4.0f, 5.0f);
        }

        [Fact]
        public void AFoundRunsAtThePlayerHitsStandsAndRunsAgain()
        {
            Found found = Spawn();
            Assert.Equal("run", Anim(found.gameObject));
            // From 10 units away at 4 to 5 units a second, the enemy arrives in about 2 to 2.5 s,
            // so 3.5 s gives one hit (4 to 3).
            Play(3.5f);
            Assert.Equal((3, "attack"), (GameInfo.Health, Anim(found.gameObject)));
            // Running at 8 units a second for 2 s puts 16 units between them, so there is no
            // second hit.
            Play(2.0f, KeyCode.D, KeyCode.LeftShift);
            Assert.Equal((3, "run"), (GameInfo.Health, Anim(found.gameObject)));
        }

        [Fact]
        public void BulletsTakeAFoundsHealthUntilItDiesAndGoes()
        {
            // Item 4 lets J fire, as the pistol test in PlayerTests shows.
            Items.Values[4] = 1;
            Found found = Spawn();
            // One frame of A turns the player back toward +z, where the enemy is.
            Play(0.02f, KeyCode.A);
            for (int health = found.Health - 1; health >= 0; health--)
            {
                Play(0.02f, KeyCode.J);
                // At 20 units a second a bullet covers 12 units in 0.6 s, so each shot has landed
                // or gone before the next.
                Play(0.6f);
                Assert.Equal(health, found.Health);
                Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
            }
            Assert.Equal("death", Anim(found.gameObject));
            Assert.Contains("death", AudioSource.Played);
            Play(20.0f);
            Assert.Equal(4, GameInfo.Health);
            Assert.Null(GameObject.Find("Found(Clone)"));
        }

        // ------------------------------------------------------------
        // the player put at z, the flashlight on or off: the lurking enemy finds her
        private static bool Seen(float z, bool light)
        {
            // Item and state are set before Load so the scene starts with the flashlight held and
            // on or off.
            Items.Values[0] = 1;
            States.Values[0] = light;
            Load("02_school_corridor");
            // Cleared after Load so only sounds from the frames after the teleport count.
            AudioSource.Played.Clear();
            Teleport(z);
            Play(0.1f);
            return AudioSource.Played.Contains("find");
        }

        [Fact]
        public void TheWaitingEnemyFindsWaitsRunsAndHits()
        {
            Assert.True(Seen(92.5f, true));
            GameObject waiting = GameObject.Find("Waiting");
            Play(0.8f);
            Assert.Equal((100.0f, "idle"), (waiting.transform.position.z, Anim(waiting)));
            Play(1.5f);
            Assert.Equal((3, "attack"), (GameInfo.Health, Anim(waiting)));
        }

        [Fact]
        public void TheWaitingEnemySeesBy8WithLightBy2WithoutOrInItsVolumeAndLosesThePlayer()
        {
            // The enemy stands at 100. With the light it notices from 8 units (92.5 in, 91.5 out),
            // without it from 2 (98.5 in, 97.5 out), and at 104 it is inside its volume.
            Assert.False(Seen(91.5f, true));
            Assert.True(Seen(98.5f, false));
            Assert.False(Seen(97.5f, false));
            Assert.True(Seen(104.0f, false));

            Assert.True(Seen(107.5f, true));
            GameObject waiting = GameObject.Find("Waiting");
            // L switches the light off; then 3.2 s of running with A covers about 25 units, away
            // from the enemy.
            Play(0.02f, KeyCode.L);
            Play(3.2f, KeyCode.A, KeyCode.LeftShift);
            Assert.Equal("walk", Anim(waiting));
            Play(15.0f);
            Assert.Equal("idle", Anim(waiting));
            // After losing the player, the enemy walks back and stands at 103, not at its start of
            // 100.
            Assert.Equal(103.0f, waiting.transform.position.z, 0.1f);
            Assert.Equal(4, GameInfo.Health);
        }
    }
}
