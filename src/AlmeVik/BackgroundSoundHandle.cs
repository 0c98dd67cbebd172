/*
 * Wraps this object's AudioSource behind a static instance set in Awake. Play replaces the clip
 * and restarts playback, looping only when repeated is true.
 */
using UnityEngine;

namespace AlmeVik{
	public class BackgroundSoundHandle : MonoBehaviour{
		private AudioSource source;
		public static BackgroundSoundHandle instance;

		void Awake(){
			source = GetComponent<AudioSource>();
			instance = this;
		}

		public void Play(AudioClip clip, bool repeated){
			if(repeated){
				source.loop = true;
			}else{
				source.loop = false;
			}
			source.clip = clip;
			source.Play();
		}

		public void setMute(bool mute){
			source.mute = mute;
		}

		public void setEnable(bool enable){
			source.enabled = enable;
		}
	}

}//namespace
