/// <summary>
/// Text colours of the reinforce popup by their colour number.
/// </summary>
public static class COLOR
{
	public const int WHITE = 1;
	public const int GREEN = 6;
	public const int RED = 8;
}
