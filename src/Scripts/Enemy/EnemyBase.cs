/*
 * Shared setup for enemies: Awake registers the animation clips under fixed names and fetches the
 * audio source, Start caches the player and transform, and each phase ends in a virtual hook for
 * subclasses. Subclasses can use _animation in AfterAwake, but _player and _pawn only from
 * AfterStart on.
 */
using BRATENO.Player;
using UnityEngine;
using BRATENO.System;

namespace BRATENO.Enemy
{
    public class EnemyBase : MonoBehaviour
    {
        public int Health = 1;
        public int Damage = 1;

        [Header("SFX")]
        public AudioClip SoundFind;
        public AudioClip SoundAttack;
        public AudioClip SoundDeath;
        
        [Header("Animation")]
        public AnimationClip AnimIdle;
        public AnimationClip AnimWalk;
        public AnimationClip AnimRun;
        public AnimationClip AnimAttack;
        public AnimationClip AnimDeath;
        
        protected PlayerController _player;
        protected Transform      _pawn;
        protected Animation      _animation;
        protected AudioSource    _audioSource;

        private void Awake()
        {
            // Subclasses play these clips by the names given here, such as CrossFade("run"), so
            // renaming one breaks them.
            _animation = GetComponent<Animation>();
            _animation.AddClip(AnimIdle,   "idle");
            _animation.AddClip(AnimWalk,   "walk");
            _animation.AddClip(AnimRun,    "run");
            _animation.AddClip(AnimAttack, "attack");
            _animation.AddClip(AnimDeath,  "death");

            _audioSource = GetComponent<AudioSource>();

            AfterAwake();
        }

        protected virtual void AfterAwake()
        {
            
        }
        
        private void Start()
        {
            // Assigned in Start rather than Awake, so _player is still null while AfterAwake runs.
            _player = GameInfo.PlayerController;
            
            _pawn  = transform;
            
            AfterStart();
        }
        
        protected virtual void AfterStart()
        {
            
        }
    }
}
