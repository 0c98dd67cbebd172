/*
 * While isActive is set, polls the first touch each frame, converts it to world space and raises
 * press, hold, release and execute events for the 2D collider under it. The collider found on
 * Began is kept in col until the touch ends, so hold and release target it even if the finger
 * moves away. Execute fires only if that same collider is still under the finger at release.
 */
using UnityEngine;

namespace AlmeVik
{
	public sealed class TouchHandle : MonoBehaviour
	{
		public bool isActive = false;

		private Collider2D col,newcol;
		public float touchArea = 0.0f;
		private Touch[] touches = null;
		
		public delegate void TouchMoving(Vector3 pos);
		public delegate void TouchPress(GameObject go);
		public delegate void TouchHolding(GameObject go, Vector3 pos);
		public delegate void TouchRelease(GameObject go);
		public delegate void TouchExecute(GameObject go);
		public delegate void TouchProperty(Vector3 where, bool isTouchSomething);
		
		public event TouchPress onTouchPress;
		public event TouchHolding onTouchHolding;
		public event TouchRelease onTouchRelease;
		public event TouchExecute onTouchExecute;
		public event TouchMoving onTouchChangePosition;
		public event TouchProperty getTouchProperty;
		
		private Camera mainCam;
		private Vector3 converted3D;
		private Vector2 converted2D;
		
		public static TouchHandle instance = null;
		
		void Awake()
		{
			instance = this;
			mainCam = Camera.main;
			// A no-op subscriber keeps onTouchChangePosition non-null, because it is invoked
			// without a null check.
			onTouchChangePosition += dummyListener;
		}
		
		// Update is called once per frame
		void Update () {
			if(isActive){
				//if touched
				if((touches = Input.touches).Length>0){
					// Only the first touch is tracked, and any extra fingers are ignored.
					converted3D = mainCam.ScreenToWorldPoint(touches[0].position);							
					onTouchChangePosition(converted3D);
					converted2D = new Vector2(converted3D.x,converted3D.y);
					switch(touches[0].phase){
					case TouchPhase.Began:
						//check if touched something
						if((col = Physics2D.OverlapCircle(converted2D,touchArea))!=null){						
							if(onTouchPress!=null){
								onTouchPress(col.gameObject);
							}
							
							if(getTouchProperty!=null){
								getTouchProperty(converted3D,true);
							}
						}
						else {
							if(getTouchProperty!=null){
								getTouchProperty(converted3D,false);
							}
						}
					break;
					case TouchPhase.Moved:
						
						converted3D.z = 0;
						if(col!=null && onTouchHolding!=null){
							onTouchHolding(col.gameObject, converted3D);
						}
					break;
					case TouchPhase.Ended: 
					case TouchPhase.Canceled:
						if(col!=null){							
							if(onTouchRelease!=null){
								onTouchRelease(col.gameObject);
							}
							// Checks again with a circle of radius touchArea at the release point.
							// If the finger drags off the object and releases, release fires but
							// execute does not.
							if((newcol = Physics2D.OverlapCircle(converted2D,touchArea))!=null && newcol==col){
								if(onTouchExecute!=null){
									onTouchExecute(newcol.gameObject);
								}
								newcol = null;
							}
							col=null;
						}
					break;
					}
				}
				//lost connection invoke touch release!
				else if(col!=null){
					if(onTouchRelease!=null){
						onTouchRelease(col.gameObject);
					}
					col = null;
				}
			}
		}
		
		public void activeMouse(bool active){
			this.isActive = active;
		}
		public bool isMouseActive{
			get{ return this.isActive;}
		}
		private void dummyListener(Vector3 pos){
			
		}
	}
	
}
