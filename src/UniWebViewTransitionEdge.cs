/// <summary>
/// Defines the transition edge for the show and hide animation.
/// </summary>
public enum UniWebViewTransitionEdge {
	/// <summary>
	/// None is zero, the default when no edge is set.
	/// </summary>
	None,
	Top,
	Left,
	Bottom,
	Right
}
