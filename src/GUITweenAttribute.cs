/*
 * Describes one property tween: its target kind, start and end values held as Vector4, and an
 * easing that turns elapsed time into an interpolation factor.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITweenAttribute
{
    public enum EasingType
    {
        Linear,
        InQuad,
        OutQuad,
        InAndOutQuad,
        Custom,
    }

    public GUITween.ApplyType applyType;

    public bool applyChild;

    public EasingType easeType = EasingType.InQuad;

    public AnimationCurve easeCurve = new AnimationCurve();


    public Vector4 from = new Vector4(1, 1, 1, 1);
    public Vector4 to = new Vector4(1, 1, 1, 1);

    /// <summary>
    /// MemberwiseClone would share easeCurve. So the copy gets its own curve built from the keys,
    /// and editing one leaves the other unchanged.
    /// </summary>
    public GUITweenAttribute Clone { get {
            GUITweenAttribute attribute = (GUITweenAttribute)MemberwiseClone();
            attribute.easeCurve = new AnimationCurve(easeCurve.keys);
            return attribute;
        } }

    public Vector3 GetTweenVector3(float percentage, float duration)
    {
        // The lerp is unclamped, so an easing result outside 0..1, as a custom curve can give,
        // overshoots from/to. The w component is dropped.
        return Vector3.LerpUnclamped(from, to, GetEasing(percentage, duration));
    }

    public float GetTweenFloat(float percentage, float duration)
    {
        return Mathf.LerpUnclamped(from.w, to.w, GetEasing(percentage, duration));
    }

    public Color GetTweenColor(float percentage, float duration)
    {
        // Color.Lerp clamps the factor to 0..1 and maps x, y, z, w to r, g, b, a.
        return Color.Lerp(from, to, GetEasing(percentage, duration));
    }

    /// <summary>
    /// Despite its name, percentage is the elapsed time in seconds that GUITween passes in. An
    /// unknown easeType yields 0.
    /// </summary>
    public float GetEasing(float percentage, float duration)
    {
        switch (easeType)
        {
            case EasingType.Linear:
                return TweenFunctions.EaseLinear(0, 1, percentage, duration);

            case EasingType.InQuad:
                return TweenFunctions.EaseQuadIn(0, 1, percentage, duration);

            case EasingType.OutQuad:
                return TweenFunctions.EaseQuadOut(0, 1, percentage, duration);

            case EasingType.InAndOutQuad:
                return TweenFunctions.EaseQuadInOut(0, 1, percentage, duration);

            case EasingType.Custom:
                return TweenFunctions.EaseAnimationCurve(easeCurve, percentage, duration);

            default:
                return 0;
        }
    }
}
