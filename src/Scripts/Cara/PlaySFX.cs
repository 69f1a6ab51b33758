/*
 * Sequence step that plays SFX once on the AudioSource of the same GameObject and finishes at
 * once, so the next step runs while the sound is still playing.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Play SFX", 6107)]
    public class PlaySFX : CaraBase
    {
        public AudioClip SFX;

        private AudioSource _audioSource;

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        public override void Execute()
        {
            _audioSource.PlayOneShot(SFX);
            _complete = true;
        }
    }
}
