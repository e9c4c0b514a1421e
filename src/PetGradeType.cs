/// <summary>
/// Pet grades, in the order of the gear grades (1 white to 4 purple).
/// </summary>
public enum PetGradeType
{
	Maroon = 1,
	Orange = 2,
	Blue = 3,
	Purple = 4,
}
