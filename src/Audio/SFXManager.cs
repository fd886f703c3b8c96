/*
 * Singleton that plays sound effects through one AudioSource. Awake caches that source, and the
 * mute, unmute and volume calls all change it; SettingsPopup's toggle drives the mute calls.
 */
using UnityEngine;
using Utility;

namespace Audio
{
    /// <summary>
    /// Plays the game's sound effects through the AudioSource on its object.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SFXManager : AbstractMonoSingleton<SFXManager>, ISoundManager
    {
        public AudioClip PencilClip;

        private AudioSource source;

        private void Awake()
        {
            // RequireComponent guarantees the AudioSource exists here.
            source = GetComponent<AudioSource>();
        }

        public void OnPressPencil()
        {
            source.PlayOneShot(PencilClip);
        }

        public void Mute()
        {
            source.mute = true;
        }

        public void UnMute()
        {
            source.mute = false;
        }

        public void SetVolume(float volume)
        {
            source.volume = volume;
        }
    }
}
