/*
 * One AudioSource behind a static instance set in Awake. Both play methods replace the clip and
 * restart the source, so a new effect cuts off the one playing.
 */
using UnityEngine;

namespace AlmeVik{
	public class SoundEffectHandle : MonoBehaviour {
		private AudioSource source;
		public static SoundEffectHandle instance;
		
		void Awake(){
			source = GetComponent<AudioSource>();
			instance = this;
		}
		
		public void PlayOneShot(AudioClip clip) {
			source.loop = false;
			source.clip = clip;
			source.Play();
		}
		
		public void PlayRepeat(AudioClip clip) {
			source.loop = true;
			source.clip = clip;
			source.Play();
		}
		
		public void setMute(bool mute) {
			source.mute = mute;
		}
		
		public void setEnable(bool enable) {
			source.enabled = enable;
		}
	}
}
