// Stand-in for the DOTween plug-in's tween list (DG.Tweening.Core): the live tweens, stepped each
// frame by a hidden component, and the look-ups by target and id.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	internal static class TweenManager
	{
		static readonly List<Tween> s_tweens = new List<Tween>();
		static DOTweenComponent s_component;

		// Starts a tween; it plays from the next frame.
		internal static T Add<T>(T tween, object target) where T : Tween
		{
			if (s_component == null)
			{
				// First tween, or the world was emptied: the old tweens went with it.
				s_tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				s_component = go.AddComponent<DOTweenComponent>();
			}
			tween.target = target;
			s_tweens.Add(tween);
			return tween;
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tween tween in s_tweens.ToArray())
			{
				// A tween whose target was destroyed is killed.
				Object unityTarget = tween.target as Object;
				if (tween.target is Object && unityTarget == null)
					tween.isActive = false;
				tween.Step(deltaTime);
			}
			s_tweens.RemoveAll(t => !t.isActive);
		}

		// The live tweens of a target (any target when null) and an id (any id when null).
		internal static List<Tween> Find(object target, object id)
		{
			List<Tween> found = new List<Tween>();
			foreach (Tween tween in s_tweens)
			{
				if (!tween.isActive)
					continue;
				if (target != null && !ReferenceEquals(tween.target, target))
					continue;
				if (id != null && !Equals(tween.id, id))
					continue;
				found.Add(tween);
			}
			return found;
		}
	}

	internal class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			TweenManager.Update(Time.deltaTime);
		}
	}
}
