/*
 * Ambush enemy that stays idle until it detects the player, pauses one second, then runs along z
 * toward them. Detection uses a radius, 8 units when the first state flag is set and 2 otherwise,
 * or a light volume holding both player and enemy. Losing the player for two seconds sends it
 * walking to the nearest light volume, where it idles again; contact deals one hit and a
 * two-second attack pause. All methods share the buffer fields, including the loop index i.
 */
using UnityEngine;
using BRATENO.System;

namespace BRATENO.Enemy
{
	public class Waiting : EnemyBase
	{
	    private const float W_TIME_PURSUIT = 2f;
	    private const float W_TIME_WAIT    = 1f;
	    private const float W_TIME_ATTACK  = 2f;
	
	    private const float W_DIST_LIGHT   = 8;
	    private const float W_DIST_ATTACK  = 1;
	    private const float W_DIST_VIEW    = 2;
	
	    private const float W_SPEED_RUN    = 8.5f;
	    private const float W_SPEED_WALK   = 1;

	    /// <summary>
	    /// Their LightVolumeTrigger components are fetched once in AfterAwake, so each object needs
	    /// one or later reads of _volumes fail.
	    /// </summary>
	    public GameObject[] LightVolumes;
	    
	    private LightVolumeTrigger[] _volumes;

	    private float _pursuit = W_TIME_PURSUIT;
	    private float _wait    = W_TIME_WAIT;
	    private float _attack  = W_TIME_ATTACK;
	    
	    private WaitingState _ws;
	    
	    private enum WaitingState
	    {
	        none,   idle,   walk,   run,    attack, wait
	    }
	    
	    // Buffers
	    private int     i;
	    private float   _dist;
	    private Vector3 _pos;
	    private float   _deltaTime;
	    private float   _speed;
	    private Vector3 _nearVolume;
	    private float   _minDist;
	    private float   _buf;
	    
	    protected override void AfterAwake()
	    {
	        _volumes = new LightVolumeTrigger[LightVolumes.Length];

	        i = 0;
            while (i < LightVolumes.Length)
            {
                _volumes[i] = LightVolumes[i].GetComponent<LightVolumeTrigger>();
                i++;
            }
            
            _animation.CrossFade("idle");
	    }
	    
	    protected override void AfterStart()
	    {
	        _ws = WaitingState.idle;
	    }
	    
        private void Update()
        {
	        _deltaTime = Time.deltaTime;

	        if (GameInfo.GameState == GameInfo.GameStateEnum.game)
	        {
	            switch (_ws)
	            {
	                case WaitingState.idle:
	                    Idle();
	                    break;
	
	                case WaitingState.run:
	                    RunToPlayer();
	                    break;
	
	                case WaitingState.attack:
	                    AttackPlayer();
	                    break;
	
	                case WaitingState.walk:
	                    Walk();
	                    break;
	
	                case WaitingState.wait:
	                    Wait();
	                    break;
	            }
	        }
        }

	    /// <summary>
	    /// Counts down W_TIME_WAIT in the idle pose, then starts the run from standstill with a
	    /// full pursuit timer.
	    /// </summary>
	    private void Wait()
	    {
	        _animation.CrossFade("idle");
	        if (_wait > 0)
	        {
	            _wait -= _deltaTime;
	        }
	        else
	        {
	            _ws      = WaitingState.run;
	            _pursuit = W_TIME_PURSUIT;
	            _speed   = 0;
	        }
	    }
	    
	    private void Idle()
	    {
	        _animation.CrossFade("idle");
	        if (FindPlayer())
	        {
	            // Detection leads to a one-second pause before the chase, announced by the find
	            // sound.
	            _wait = W_TIME_WAIT;
	            _ws   = WaitingState.wait;
	            _audioSource.PlayOneShot(SoundFind);
	        }
	    }
	
	    /// <summary>
	    /// Checks in order: a dead player gives false, then the radius test, then a scan for any
	    /// volume flagged with both player and enemy. Example: with the first state flag set and
	    /// the player 5 units away it returns true at the radius test.
	    /// </summary>
	    private bool FindPlayer()
	    {
	        if (_player.isDie)
	        {
	            return false;
	        }

	        _dist = Vector3.Distance(_player.transform.position, _pawn.transform.position);

	        if (States.Values[0])
	        {
	            if (_dist < W_DIST_LIGHT)
	            {
	                return true;
	            }
	        }
	        else
	        {
	            if (_dist <W_DIST_VIEW)
	            {
	                return true;
	            }
	        }
	        
	        i = 0;
	        // Both flags must be on the same volume; the player in one and the enemy in another
	        // does not count.
	        while (i < _volumes.Length)
	        {
	            if (_volumes[i].PlayerInVolume && _volumes[i].EnemyInVolume)
	            {
	                return true;
	            }

	            i++;
	        }

	        return false;
	    }

	    private void RunToPlayer()
	    {
	        _animation.CrossFade("run");

	        // While the player is detected the pursuit timer stays full; it drains only on frames
	        // without detection, and at zero the enemy heads for the nearest volume.
	        if (FindPlayer())
	        {
	            _pursuit = W_TIME_PURSUIT;
	        }
	        else if (_pursuit > 0)
	        {
	            _pursuit -= _deltaTime;
	        }
	        else
	        {
	            FindNearLightVolume();
	            _ws = WaitingState.walk;
	        }

	        if (_speed < W_SPEED_RUN)
	        {
	            // At 8.5 per second this reaches run speed from 0 in about one second.
	            _speed += _deltaTime * W_SPEED_RUN;
	        }
            
	        _pos  = _pawn.position;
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
	        // Checked after the state change above, so contact still switches to attack on the
	        // frame the pursuit ends.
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
	            // After the pause, a detected player restarts the chase from standstill.
	            if (FindPlayer())
	            {
	                _ws      = WaitingState.run;
	                _pursuit = W_TIME_PURSUIT;
	                _speed   = 0;
	                return;
	            }

	            i = 0;
	            while (i < _volumes.Length)
	            {
	                // An enemy already inside a volume goes idle there instead of walking.
	                if (_volumes[i].EnemyInVolume)
	                {
	                    _ws = WaitingState.idle;
	                    return;
	                }

	                FindNearLightVolume();
	                _ws = WaitingState.walk;

	                i++;
	            }
	        }
	    }
	    
	    /// <summary>
	    /// Walks at a constant one unit per second along z only, toward the chosen volume, and goes
	    /// idle within 0.1 units of its z. Example: a volume 3 units away takes about 3 seconds.
	    /// </summary>
	    private void Walk()
	    {
	        _animation.CrossFade("walk");

	        _pos  = _pawn.position;
	        _dist = Mathf.Abs(_nearVolume.z - _pos.z); // only z moves
	        if (_dist < 0.1)
	        {
	            _ws = WaitingState.idle;
	            return;
	        }
            
	        if (_pos.z > _nearVolume.z)
	        {
	            _pos.z -= _deltaTime * W_SPEED_WALK;
	            _pawn.rotation = Quaternion.Euler(0, 180, 0);
	        }
	        else
	        {
	            _pos.z += _deltaTime * W_SPEED_WALK;
	            _pawn.rotation = Quaternion.Euler(0, 0, 0);
	        }

	        _pawn.position = _pos;
	    }

	    private void FindNearLightVolume()
	    {
	        // Seeds the minimum so the first volume nearer than it is taken; with no volumes
	        // _nearVolume keeps its earlier value.
	        _minDist = 150799f;

	        i = 0;
	        while (i < _volumes.Length)
	        {
	            _buf = Vector3.Distance(_pawn.position, _volumes[i].Position);

	            // Strict comparison keeps the earlier volume on ties; the distance is full 3D even
	            // though Walk only closes the z gap.
	            if (_buf < _minDist)
	            {
	                _minDist    = _buf;
	                _nearVolume = _volumes[i].Position;
	            }
	            
	            i++;
	        }
	        
	        if (FindPlayer())
	        {
	            _wait = W_TIME_WAIT;
	            _ws   = WaitingState.wait;
	        }
	    }
	}
}
