/*
 * Request sets manualHpPotionId; the reply body is empty.
 */
namespace ClientCommon.CommandBody
{
	public class HpPotionSettingCommandBody : Body
	{
		public int manualHpPotionId;
	}

	public class HpPotionSettingResponseBody : Body
	{
	}
}
