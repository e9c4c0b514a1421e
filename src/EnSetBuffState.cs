/// <summary>
/// Internal direction of a set buff change; None is zero and the default.
/// </summary>
internal enum EnSetBuffState
{
	None = 0,
	Up,
	Down,
}
