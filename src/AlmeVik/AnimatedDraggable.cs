/*
 * Subclasses AbstractClickableEntity with empty init, press, hold, release and execute handlers,
 * so it reacts to no input.
 */
using UnityEngine;

namespace AlmeVik {
	public class AnimatedDraggable: AbstractClickableEntity{

		private Animator _anim;

		protected override void init () {
		}

		public override void onPress () {
		}

		public override void onHold (Vector3 where) {
		}

		public override void onRelease () {
		}

		public override void onExecute () {
		}

	}

}
