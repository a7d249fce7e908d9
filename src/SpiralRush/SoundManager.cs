/*
 * Plays a sound effect by finding the clip named like the SoundType on the assigned source.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpiralRush
{
	public class SoundManager : MonoBehaviour
	{
		public static SoundManager Instance;
		public AudioSource audioSource;
		[Header("音效, each named after its SoundType")]
		public List<AudioClip> clips;

		void Awake()
		{
			Instance = this;
		}

		public void PlaySound(SoundType type)
		{
			// No matching name leaves the clip null.
			audioSource.clip = clips.Find(clip => clip.name == type.ToString());
			audioSource.Play();
		}
	}
}
