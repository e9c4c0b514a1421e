public partial class GameUI
{
	/// <summary>
	/// The money buffs by their buff id; the first is the gold buff.
	/// </summary>
	public enum MoneyBuffId
	{
		CHR_BUFF_MONEY1 = 1,
	}
}
