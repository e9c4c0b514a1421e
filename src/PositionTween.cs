/*
 * Drives local position between from and to, eased by the animation curve.
 */
using UnityEngine;

public class PositionTween : TransformTween
{
	public override void ApplyTween(float t)
	{
		this.m_transform.localPosition = Vector3.Lerp(this.from, this.to, this.animationCurve.Evaluate(t));
	}
}
