// Stand-in for the DOTween plug-in's shortcut methods (DG.Tweening.ShortcutExtensions): tweens of a
// transform's or image's values, and the pause and rewind of a target's tweens.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		const int PunchVibrato = 10;

		static Vector3 Lerp(Vector3 start, Vector3 end, float t)
		{
			return start + (end - start) * t;
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localPosition, x => target.localPosition = x, endValue, duration,
				(t, p) => Lerp(t.startValue, t.endValue, p)), target);
		}

		// Moves the y of the local position only; x and z stay as they are each frame.
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			TweenerCore<Vector3, Vector3, VectorOptions> tween = new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localPosition, x => target.localPosition = x, new Vector3(0f, endValue, 0f), duration,
				(t, p) =>
				{
					Vector3 v = target.localPosition;
					v.y = t.startValue.y + (t.endValue.y - t.startValue.y) * p;
					return v;
				});
			tween.plugOptions.axisConstraint = AxisConstraint.Y;
			return TweenManager.Add(tween, target);
		}

		public static TweenerCore<Quaternion, Vector3, VectorOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return TweenManager.Add(new TweenerCore<Quaternion, Vector3, VectorOptions>(() => target.localRotation, x => target.localRotation = x, endValue, duration,
				(t, p) => Quaternion.Slerp(t.startValue, Quaternion.Euler(t.endValue), p)), target);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration,
				(t, p) => Lerp(t.startValue, t.endValue, p)), target);
		}

		// Swings the scale out by punch and back, each swing smaller, ending at the start scale.
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOPunchScale(this Transform target, Vector3 punch, float duration)
		{
			return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localScale, x => target.localScale = x, punch, duration,
				(t, p) => t.startValue + t.endValue * ((1f - p) * Mathf.Sin(p * PunchVibrato * Mathf.PI))), target);
		}

		public static TweenerCore<Color, float, VectorOptions> DOFade(this Image target, float endValue, float duration)
		{
			return TweenManager.Add(new TweenerCore<Color, float, VectorOptions>(() => target.color, x => target.color = x, endValue, duration,
				(t, p) =>
				{
					Color c = target.color;
					c.a = t.startValue.a + (t.endValue - t.startValue.a) * p;
					return c;
				}), target);
		}

		// Pauses the target's tweens; gives how many.
		public static int DOPause(this Component target)
		{
			int n = 0;
			foreach (Tween tween in TweenManager.Find(target, null))
			{
				tween.Pause();
				n++;
			}
			return n;
		}

		// Sets the target's tweens back to their start values and pauses them; gives how many.
		public static int DORewind(this Component target, bool includeDelay)
		{
			int n = 0;
			foreach (Tween tween in TweenManager.Find(target, null))
			{
				tween.GoToStart(false);
				n++;
			}
			return n;
		}
	}
}
