/// <summary>
/// Numbered from zero in order; inserting a member shifts every later value.
/// </summary>
public enum EnCountryType
{
	Korea,
	Philippines,
	Japan,
	MiddleEast,
	Taiwan,
	Thai,	//태국
	US,	//미국
}
