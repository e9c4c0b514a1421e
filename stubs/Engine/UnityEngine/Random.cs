// Stand-in for the engine's random numbers (UnityEngine.Random).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		// 정수: max 는 빠진다 (max exclusive)
		public static int Range(int min, int max)
		{
			return max > min ? s_random.Next(min, max) : min;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do
					v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		// 실수: max 도 든다 (max inclusive)
		public static float Range(float min, float max)
		{
			return min + (float)s_random.NextDouble() * (max - min);
		}
	}
}
