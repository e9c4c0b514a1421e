/// <summary>
/// Item ids the screens name directly.
/// </summary>
public static class ItemConsts
{
	public enum SpecialDefine
	{
		OricalcumMineralId = 10001,	// 기운 결정
		OrbMineralId = 17001,	// 마력구 파편
	}
}
