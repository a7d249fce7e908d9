using System.Collections.Generic;
using UnityEngine;

namespace Stretch
{
    //音效系统
    public class SoundSys : MonoBehaviour
    {
        public static SoundSys Instance;

        [Header("伸桥音效的AudioSource")]
        public AudioSource stretchSource;
        [Header("其它音效的AudioSource")]
        public AudioSource soundSource;
        [Header("音效, 按SoundType排列")]
        public List<AudioClip> clips;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The stretch sound has its own source, so StopStretch stops only it.
        /// </summary>
        public void PlaySound(SoundType type, float volume, float pitch)
        {
            AudioSource source = type == SoundType.stretch ? stretchSource : soundSource;
            source.clip = clips[(int)type];
            source.volume = volume;
            source.pitch = pitch;
            source.Play();
        }

        public void StopStretch()
        {
            stretchSource.Stop();
        }
    }
}
