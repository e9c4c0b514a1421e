/// <summary>
/// None is zero, so an unset platform field reads as None.
/// </summary>
public enum EnPlatformID
{
	None = 0,
	ANDROID = 1,	//구글
	IOS = 2,
	TW_MYCARD = 3,	//대만 마이카드
}
