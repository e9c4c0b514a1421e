namespace GameDefine
{
	/// <summary>
	/// Grades by their name colour.
	/// </summary>
	public enum eGradeColor
	{
		White1 = 1,
	}
}
