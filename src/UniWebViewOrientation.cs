/// <summary>
/// Defines the display orientation for the web view.
/// </summary>
public enum UniWebViewOrientation {
	/// <summary>
	/// Portrait is zero, so it is the default orientation value.
	/// </summary>
	Portrait,
	LandScape
}
