/*
 * Each frame this moves to the mouse position scaled by xSens and ySens and publishes it as
 * VRInputModule's cursor position. A left-button press submits the collider last entered, and
 * trigger enter and exit send pointer events and set that collider.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions {
	[AddComponentMenu("UI/Extensions/VR Cursor")]
	public class VRCursor : MonoBehaviour {

		public float xSens;
		public float ySens;


		private Collider currentCollider;

		// Update is called once per frame
		void Update () {
			//Move the cursor
			transform.position = new Vector3(Input.mousePosition.x * xSens, Input.mousePosition.y * ySens - 1, transform.position.z);

			//Set current selected cursor position
			VRInputModule.cursorPosition = transform.position;

			if(Input.GetMouseButtonDown(0) && currentCollider) {
				VRInputModule.PointerSubmit(currentCollider.gameObject);
			}
		}

		void OnTriggerEnter(Collider other) {
			VRInputModule.PointerEnter(other.gameObject);
			currentCollider = other;
		}

		void OnTriggerExit(Collider other) {
			VRInputModule.PointerExit(other.gameObject);
			// Clearing here means a click after an exit submits nothing until the next trigger
			// enter.
			currentCollider = null;
		}
	}
}
