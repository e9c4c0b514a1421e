// The start: what the engine would do with the built game (see ../shared/DESIGN.md, "The start").
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
