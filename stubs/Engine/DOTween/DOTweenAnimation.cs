// Stand-in for the DOTween plug-in's DOTweenAnimation component: plays, reverses and restarts the
// tweens of its game object. Its animation is set in a scene; a blank one made here has none.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public float duration = 1f;

		public void DOPlay()
		{
			foreach (Tween tween in TweenManager.Find(gameObject, null))
				tween.Play(false);
		}

		public void DOPlayBackwards()
		{
			foreach (Tween tween in TweenManager.Find(gameObject, null))
				tween.Play(true);
		}

		// fromHere only counts for relative tweens, which are set in a scene.
		public void DORestart(bool fromHere)
		{
			foreach (Tween tween in TweenManager.Find(gameObject, null))
				tween.GoToStart(true);
		}

		public void DORestartById(string id)
		{
			foreach (Tween tween in TweenManager.Find(gameObject, id))
				tween.GoToStart(true);
		}

		// Restarts every tween with the id, whatever its target.
		public void DORestartAllById(string id)
		{
			foreach (Tween tween in TweenManager.Find(null, id))
				tween.GoToStart(true);
		}
	}
}
