/*
 * Chasing enemy: from Start it runs along the z axis toward the player, hits once on contact,
 * holds the attack animation, then resumes the chase from standstill. Update drives the walk and
 * attack states only while alive and while the game state is game. Bullets entering its trigger
 * call TakeDamage, which stops the enemy and, at zero health, plays death and removes the object
 * after 20 seconds.
 */
using UnityEngine;
using BRATENO.System;

namespace BRATENO.Enemy
{
	public class Found : EnemyBase
	{
	    [HideInInspector]
	    public float WalkingSpeed = 3f;
	    
	    private const float W_TIME_ATTACK = 2f;
	    private const float W_DIST_ATTACK = 1f;

	    private float _attack = W_TIME_ATTACK;
	    
	    private WaitingState _ws;
	    
	    private enum WaitingState
	    {
	        none = 0,   walk = 2,       attack = 4
	    }
	    
	    private float   _dist;
	    private Vector3 _pos;
	    private float   _deltaTime;
	    private float   _speed;
	    private bool    _isDie;
	    
	    protected override void AfterAwake()
	    {
	        _animation.CrossFade("idle");
	    }
	    
	    protected override void AfterStart()
	    {
	        _ws = WaitingState.walk;
	        _audioSource.PlayOneShot(SoundFind);
	    }

	    private void Update()
	    {
	        _deltaTime = Time.deltaTime;

	        if (!_isDie && GameInfo.GameState == GameInfo.GameStateEnum.game)
	        {
	            switch (_ws)
	            {
	                case WaitingState.walk:
	                    Walk();
	                    break;
            
	                case WaitingState.attack:
	                    AttackPlayer();
	                    break;
	            }
	        }
	    }

	    private void Walk()
	    {
	        _animation.CrossFade("run");

	        if (_speed < WalkingSpeed)
	        {
	            // Speed grows by WalkingSpeed per second, so from 0 at the default 3 it reaches
	            // full speed in about one second, possibly overshooting by one frame's step.
	            _speed += _deltaTime * WalkingSpeed;
	        }
            
	        _pos  = _pawn.position;
	        // Distance is measured before this frame's move, so the attack check below uses the
	        // pre-move value.
	        _dist = Vector3.Distance(_player.transform.position, _pos);
            
	        if (_pos.z > _player.transform.position.z)
	        {
	            _pos.z -= _deltaTime * _speed;
	            _pawn.rotation = Quaternion.Euler(0, 180, 0);
	        }
	        else
	        {
	            _pos.z += _deltaTime * _speed;
	            _pawn.rotation = Quaternion.Euler(0, 0, 0);
	        }

	        _pawn.position = _pos;
	        // Damage is dealt once on entering attack; AttackPlayer only waits out W_TIME_ATTACK.
	        if (_dist < W_DIST_ATTACK)
	        {
	            _ws = WaitingState.attack;
	            _attack = W_TIME_ATTACK;
	            _player.TakeDamage(Damage);
	            _audioSource.PlayOneShot(SoundAttack);
	        }
	    }
	    
	    private void AttackPlayer()
	    {
	        _animation.CrossFade("attack");

	        if (_attack > 0)
	        {
	            _attack -= _deltaTime;
	        }
	        else
	        {
	            _ws = WaitingState.walk;
	            // Restarting from zero makes the enemy accelerate again after each attack.
	            _speed = 0;
	        }
	    }
	    
	    public void TakeDamage()
	    {
	        Health--;
	        if (Health <= 0)
	        {
	            _animation.CrossFade("death");

	            _isDie = true;
	            Destroy(gameObject, 20);
	            _audioSource.PlayOneShot(SoundDeath);
	        }

	        // Any hit stops the enemy, even one that leaves it alive.
	        _speed = 0;
	    }
	    
	    private void OnTriggerEnter(Collider other)
	    {
	        if (!_isDie && other.CompareTag("Bullet"))
	        {
	            TakeDamage();
	                
	            Destroy(other.gameObject);
	        }
	    }
	}
}
