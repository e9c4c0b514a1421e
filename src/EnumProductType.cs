/// <summary>
/// Kinds of package product list the package popup asks for.
/// </summary>
public static class EnumProductType
{
	public const int Charge = 1;
}
