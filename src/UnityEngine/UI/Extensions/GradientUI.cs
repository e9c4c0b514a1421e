/*
 * Enums that choose a gradient's direction and its Global or Local mode.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions {
	public enum GradientDir {	
		Vertical,
		Horizontal,
		DiagonalLeftToRight,
		DiagonalRightToLeft,
	}

	public enum GradientMode {
		Global,
		Local
	}
}
