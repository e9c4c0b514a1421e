// Stand-in for the engine's rectangle (UnityEngine.Rect).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		/// <summary>
		/// Plain fields here, where Unity's Rect has properties.
		/// </summary>
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rect(Vector2 position, Vector2 size) { x = position.x; y = position.y; width = size.x; height = size.y; }
	}
}
