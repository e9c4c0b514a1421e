/// <summary>
/// Three modes with explicit values; Dev is zero, so it is the default.
/// </summary>
public enum Mode
{
	Dev = 0,
	Calraro = 100,
	Gala = 200,
}
