// Stand-in for the DOTween plug-in's DG.Tweening.Core.Easing.EaseManager: the ease of a tween's
// progress. The tweens the files make keep DOTween's default ease, out-quad.
namespace DG.Tweening.Core.Easing
{
	public static class EaseManager
	{
		public static float OutQuad(float time, float duration)
		{
			if (duration <= 0f)
				return 1f;
			float t = time / duration;
			return -t * (t - 2f);
		}
	}
}
