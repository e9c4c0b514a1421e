/// <summary>
/// The languages as the auth server numbers them (supportedLanguages' languageId).
/// </summary>
public enum EnServerLanguage
{
	None = 0,
	Korean = 1,
	English = 2,
	Japanese = 3,
	Chinese = 4,
	Thai = 5,
	Arabic = 6,
}
