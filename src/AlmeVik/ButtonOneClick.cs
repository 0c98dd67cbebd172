/*
 * A button that runs its action as soon as a touch begins on it and ignores hold, release and
 * execute.
 */
using UnityEngine;

namespace AlmeVik
{
	public abstract class ButtonOneClick : AbstractClickableEntity
	{
		public abstract void prepare();		
		public abstract void run();
		
		protected override void init()
		{
			// prepare therefore runs during Awake.
			prepare();
		}
		
		//override
		public override void onPress(){
			run();
		}		
		
		//do nth
		public override void onHold(Vector3 where){}		
		
		//do nth
		public override void onRelease(){}		
		
		//do nth
		public override void onExecute(){}
	}
}
