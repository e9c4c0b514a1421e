/*
 * Command-only body carrying the bool smallPotionPrefered; no response body is declared.
 */
namespace ClientCommon.CommandBody
{
	public class SmallPotionPreferenceBattleSettingCommandBody : Body
	{
		public bool smallPotionPrefered;
	}
}
