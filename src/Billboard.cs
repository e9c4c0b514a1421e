/*
 * Turns this object toward the camera every frame, optionally only around the vertical axis.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	public Camera Cam;

	public bool FixedY;

	private void Update()
	{
		if (this.FixedY)
		{
			Vector3 vector = this.Cam.transform.position - base.transform.position;
			// Keeping only the height gap aims at the camera's x and z at this object's own
			// height.
			vector.x = (vector.z = 0f);
			base.transform.LookAt(this.Cam.transform.position - vector);
		}
		else
		{
			base.transform.LookAt(this.Cam.transform.position);
		}
	}
}
