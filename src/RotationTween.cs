/*
 * Drives local Euler angles between from and to, spherically interpolated along the curve.
 */
using UnityEngine;

public class RotationTween : TransformTween
{
	public override void ApplyTween(float t)
	{
		this.m_transform.localEulerAngles = Vector3.Slerp(this.from, this.to, this.animationCurve.Evaluate(t));
	}
}
