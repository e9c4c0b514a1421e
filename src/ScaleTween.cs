/*
 * Drives local scale between from and to, eased by the animation curve.
 */
using UnityEngine;

public class ScaleTween : TransformTween
{
	public override void ApplyTween(float t)
	{
		this.m_transform.localScale = Vector3.Lerp(this.from, this.to, this.animationCurve.Evaluate(t));
	}
}
