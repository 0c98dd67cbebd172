/*
 * Base for screens that animate in and out when SceneHandle asks. Start subscribes to
 * SceneHandle's three events, and each handler acts only when the event names this scene; initDone
 * then hides the object until it is shown. Touch input stays off while either animation plays. The
 * private start and end methods forward to the subclass hooks, and the end ones restore input and
 * switch the animator off, with AnimatedOutEnd also hiding the scene.
 */
using UnityEngine;

namespace AlmeVik {
	public abstract class Scene : MonoBehaviour {

		private Animator _animator;
		private int animatedInID;
		private int animatedOutID;

		public string animatedInName;
		public string animatedOutName;

		public Scene previous;
		public Scene next;

		public abstract void OnSceneLoaded ();
		public abstract void OnAnimatedInStart();
		public abstract void OnAnimatedInEnd ();
		public abstract void OnAnimatedOutStart ();
		public abstract void OnAnimatedOutEnd ();

		void Awake(){
			_animator = GetComponent<Animator>();

			// Hashed once so Play can use the ids; the animator stays off until a transition
			// starts.
			animatedInID = Animator.StringToHash (animatedInName);
			animatedOutID = Animator.StringToHash (animatedOutName);

			_animator.enabled = false;
		}

		void Start(){
			SceneHandle.instance.requestAnimatedIn += _whenNeedAnimatedIn;
			SceneHandle.instance.requestAnimatedOut += _whenNeedAnimatedOut;
			SceneHandle.instance.requestBackButton += _whenNeedBackButton;

			initDone();
		}

		protected virtual void initDone(){
			gameObject.SetActive(false);
		}

		private void _whenNeedAnimatedIn (Scene whatscene){
			if(whatscene == this){
				OnSceneLoaded();
				AnimatedIn();
			}
		}

		private void _whenNeedAnimatedOut(Scene whatscene){
			if(whatscene == this){
				AnimatedOut();
			}
		}

		private void  _whenNeedBackButton (Scene whatscene) {
			if(whatscene == this)
				BackButton();
		}

		private void AnimatedIn(){
			TouchHandle.instance.activeMouse(false);
			_animator.enabled = true;
			_animator.Play(animatedInID);
		}

		private void AnimatedOut(){
			TouchHandle.instance.activeMouse(false);
			_animator.enabled = true;
			_animator.Play(animatedOutID);
		}

		private void AnimatedInStart(){
			OnAnimatedInStart();
		}

		private void AnimatedInEnd(){
			TouchHandle.instance.activeMouse(true);
			_animator.enabled = false;
			OnAnimatedInEnd();
		}

		private void AnimatedOutStart(){
			OnAnimatedOutStart();
		}

		private void AnimatedOutEnd(){
			TouchHandle.instance.activeMouse(true);
			_animator.enabled = false;
			OnAnimatedOutEnd();
			gameObject.SetActive(false);
		}

		public virtual void BackButton(){
		}

		/// <summary>
		/// Shows next and animates this scene out in the same call; nothing happens when next is
		/// unset.
		/// </summary>
		public virtual void NextButton(){
			if(next != null)
				SceneHandle.instance.Animating(next, this);
		}
	}

}
