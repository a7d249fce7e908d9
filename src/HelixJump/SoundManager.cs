/*
 * Plays a sound effect by enum value: Awake registers the instance and takes the AudioSource, and
 * PlaySound searches clips for the clip named like the SoundType.
 */
using UnityEngine;

namespace HelixJump
{
    /// <summary>
    /// 音效管理
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;

        /// <summary>
        /// 音效, each named after its SoundType
        /// </summary>
        [Header("音效")]
        public AudioClip[] clips;

        private AudioSource source;

        private void Awake()
        {
            Instance = this;
            source = GetComponent<AudioSource>();
        }

        public void PlaySound(SoundType type)
        {
            foreach (AudioClip clip in clips)
            {
                // Every clip with a matching name is played in turn, so the last match stays; no
                // match plays nothing.
                if (clip.name == type.ToString())
                {
                    source.clip = clip;
                    source.Play();
                }
            }
        }
    }
}
