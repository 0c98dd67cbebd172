/*
 * Central switch between Scene objects. Awake fixes the camera aspect and screen orientation from
 * screenMode, Start shows startscene with nothing to hide, and Escape is passed to the current
 * scene. Every Scene listens to all three events and reacts only to the one that names it.
 */
using UnityEngine;

namespace AlmeVik{
	public sealed class SceneHandle : MonoBehaviour {

		public static SceneHandle instance;
		public ScreenMode screenMode;
		private Scene current; //current scene

		public Scene startscene;
		
		public delegate void AnimatedIn (Scene request);
		public delegate void AnimatedOut (Scene request);
		public delegate void BackButton (Scene request);

		public event AnimatedIn requestAnimatedIn;
		public event AnimatedOut requestAnimatedOut;
		public event BackButton requestBackButton;

		void Awake(){
			instance = this;

			// Vertical modes use the inverted ratio: VERTICAL_16_9 gives 9/16 = 0.5625 against
			// 1.78 for HORIZONTAL_16_9. A value matching no case leaves both unchanged.
			switch(screenMode){
			case ScreenMode.HORIZONTAL_16_10:
				Camera.main.aspect = 16f/10f;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			case ScreenMode.VERTICAL_16_10:
				Camera.main.aspect = 10f/16f;
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			case ScreenMode.HORIZONTAL_16_9:
				Camera.main.aspect = 16f/9f;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			case ScreenMode.VERTICAL_16_9:
				Camera.main.aspect = 9f/16f;
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			case ScreenMode.HORIZONTAL_4_3:
				Camera.main.aspect = 4f/3f;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			case ScreenMode.VERTICAL_4_3:
				Camera.main.aspect = 3f/4f;
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			case ScreenMode.HORIZONTAL_800_480:
				Camera.main.aspect = 800f/480f;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			case ScreenMode.VERTICAL_800_480:
				Camera.main.aspect = 480f/800f;
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			}
		}

		void Start(){
			Animating(startscene, null);
		}

		void Update(){
			if(Input.GetKeyDown(KeyCode.Escape)){
				requestBackButton(current);
			}
		}

		public void Animating(Scene _in, Scene _out){
			// The events are raised without a null check, so some Scene must have subscribed
			// before this runs. The new scene is activated and made current before its handler
			// starts its animation.
			_in.gameObject.SetActive(true);
			current = _in;
			requestAnimatedIn(_in);
			if(_out != null)
				requestAnimatedOut(_out);
		}
	}
}
