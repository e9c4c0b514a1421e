/*
 * Command-only body carrying an int hpPotionAutoRate; no response body is declared.
 */
namespace ClientCommon.CommandBody
{
	public class PotionAutoRateBattleSettingCommandBody : Body
	{
		public int hpPotionAutoRate;
	}
}
