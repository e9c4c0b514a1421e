/*
 * Easing helpers that map an elapsed time t within duration to a value moving from from by change.
 * Each one divides t by duration, or by half of it for the InOut forms, to get progress.
 */
using UnityEngine;

public class TweenFunctions
{
	public static float EaseLinear(float from, float change, float t, float duration)
	{
		t /= duration;
		return change * t + from;
	}

	public static float EaseAnimationCurve(AnimationCurve curve, float t, float duration)
	{
		t /= duration;
		// The curve is sampled at normalized time, so it supplies its own start and end values and
		// no from or change is used.
		return curve.Evaluate(t);
	}

	public static float EaseQuadIn(float from, float change, float t, float duration)
	{
		t /= duration;
		return change * t * t + from;
	}

	public static float EaseQuadOut(float from, float change, float t, float duration)
	{
		t /= duration;
		// At half the duration this gives from plus 0.75 of change.
		return -change * t * (t - 2f) + from;
	}

	public static float EaseQuadInOut(float from, float change, float t, float duration)
	{
		t /= duration / 2f;
		if (t < 1f)
		{
			return change / 2f * t * t + from;
		}
		t -= 1f;
		return -change / 2f * (t * (t - 2f) - 1f) + from;
	}

	public static float EaseExpoIn(float from, float change, float t, float duration)
	{
		// The exponential forms do not land exactly on their ends: at t = 0 this returns from plus
		// change times 2^-10.
		return change * Mathf.Pow(2f, 10f * (t / duration - 1f)) + from;
	}

	public static float EaseExpoOut(float from, float change, float t, float duration)
	{
		return change * (0f - Mathf.Pow(2f, -10f * t / duration) + 1f) + from;
	}

	public static float EaseExpoInOut(float from, float change, float t, float duration)
	{
		t /= duration / 2f;
		if (t < 1f)
		{
			return change / 2f * Mathf.Pow(2f, 10f * (t - 1f)) + from;
		}
		t -= 1f;
		return change / 2f * (0f - Mathf.Pow(2f, -10f * t) + 2f) + from;
	}
}
