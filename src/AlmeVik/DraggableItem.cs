/*
 * Base for items the player drags and that then glide back to where they started. init runs the
 * subclass's prepare before recording the start position, so prepare may place the item first. A
 * press swaps the box collider for the circle one and calls startdrag, each hold moves the item to
 * the pointer and calls onDragging, and release starts goBack.
 */
using UnityEngine;
using System.Collections;

namespace AlmeVik{

	public abstract class DraggableItem : AbstractClickableEntity {

		private Transform tf;
		private BoxCollider2D chooseArea;
		private Vector3 originalPos;
		private CircleCollider2D circleCol;
		private Coroutine returning;

		public abstract void prepare();

		public abstract void startdrag();

		public abstract void onDragging();

		public abstract void finishdrag();

		protected override void init () {
			tf = transform;
			chooseArea = GetComponent<BoxCollider2D>();
			prepare();
			originalPos = tf.position;

			circleCol = GetComponent<CircleCollider2D>();
			circleCol.enabled = false;
		}

		public override void onPress () {
			// The box is off and the circle is on only while dragging. They swap back after the
			// return finishes; a press during the return stops it.
			if(returning != null) StopCoroutine(returning);
			chooseArea.enabled = false;
			circleCol.enabled = true;
			startdrag();
		}

		public override void onHold (Vector3 where) {
			tf.position = where;
			onDragging();
		}

		public override void onRelease () {
			returning = StartCoroutine(goBack());
		}

		IEnumerator goBack(){
			while(true){
				// Each frame closes 5·deltaTime of the remaining gap, about 8% at 60 fps, so the
				// item would never quite arrive; within 0.05 units it snaps home.
				if(Vector3.Distance(tf.position, originalPos) < 0.05f){
					tf.position = originalPos;
					break;
				}
				tf.position = Vector3.Lerp(tf.position, originalPos, 5f* Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
			chooseArea.enabled = true;
			circleCol.enabled = false;
			finishdrag();
		}

		public override void onExecute () {
		}

	}

}
