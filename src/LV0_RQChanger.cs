/*
 * Sets a render queue on a material, taking the renderer's first material when a renderer is
 * assigned.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class LV0_RQChanger : MonoBehaviour
{
	public Material _mat;

	public int _renderQueue;

	public MeshRenderer _meshRender;

	private void Update()
	{
		if (this._meshRender != null)
		{
			this._mat = this._meshRender.materials[0];
		}
		if (this._mat != null)
		{
			// The queue is applied only while timeSinceLevelLoad is zero; once time advances, the
			// component destroys itself.
			if (Time.timeSinceLevelLoad > 0f)
			{
				UnityEngine.Object.Destroy(this);
			}
			else
			{
				this._mat.renderQueue = this._renderQueue;
			}
		}
	}
}
