/*
 * Base for touchable objects. Each instance subscribes to the shared TouchHandle events and
 * forwards only the events that name its own GameObject to the abstract press, hold, release and
 * execute hooks.
 */
using UnityEngine;

namespace AlmeVik
{	
	public abstract class AbstractClickableEntity : MonoBehaviour
	{		
		protected abstract void init(); //set call backs here
		
		public abstract void onPress();		
		public abstract void onHold(Vector3 where);		
		public abstract void onRelease();
		public abstract void onExecute();
		
		void Awake()
		{
			// Subclass setup runs in Awake, so it is done before Start subscribes to touch events.
			init();
		}
		
		/// <summary>
		/// Relies on TouchHandle.instance having been set by TouchHandle's own Awake.
		/// </summary>
		void Start(){
			//register events to Touch Handle here
			
			TouchHandle.instance.onTouchPress += _whenTouchPress;
			TouchHandle.instance.onTouchHolding += _whenTouchHold;
			TouchHandle.instance.onTouchRelease += _whenTouchRelease;
			TouchHandle.instance.onTouchExecute += _whenTouchExecute;			
		}
		//was pressed?
		private void _whenTouchPress(GameObject go){
			// Every subscriber receives every touch event, so this check keeps only the touches on
			// this object.
			if(go==this.gameObject){				
				onPress();
			}
		}
		
		
		//was hold?
		private void _whenTouchHold(GameObject go, Vector3 pos){
			if(go==this.gameObject){				
				onHold(pos);
			}
		}

		//was released?
			private void _whenTouchRelease(GameObject go){
			if(go==this.gameObject){
				
				onRelease();
			}
		}

		//was executed?
		private void _whenTouchExecute(GameObject go){
			if(go==this.gameObject){
				
				onExecute();
			}
		}
		
		
	}
}
