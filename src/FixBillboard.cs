/*
 * Turns this object toward a camera each frame, falling back to the main camera, with optional
 * per-axis locking.
 */
using UnityEngine;

public class FixBillboard : MonoBehaviour
{
	public Camera camera;

	public bool fixedX;

	public bool fixedY;

	public bool fixedZ;

	private void Update()
	{
		if (this.camera == null)
		{
			this.camera = Camera.main;
		}
		if (this.camera == null)
		{
			return;
		}
		if (this.fixedX || this.fixedY || this.fixedZ)
		{
			Vector3 vector = this.camera.transform.position - base.transform.position;
			// Kept offset components cancel out of the target, so a fixed axis uses this object's
			// coordinate; e.g. fixedY alone aims at (camX, objY, camZ).
			vector.x = ((!this.fixedX) ? 0f : vector.x);
			vector.y = ((!this.fixedY) ? 0f : vector.y);
			vector.z = ((!this.fixedZ) ? 0f : vector.z);
			base.transform.LookAt(this.camera.transform.position - vector);
		}
		else
		{
			base.transform.LookAt(this.camera.transform.position);
		}
	}
}
