/// <summary>
/// Five ownership levels with explicit values; None is zero and the default.
/// </summary>
public enum Ownership
{
	None = 0,
	Subordination = 1,
	Subcontroller = 2,
	Controller = 3,
	Target = 4,
}
