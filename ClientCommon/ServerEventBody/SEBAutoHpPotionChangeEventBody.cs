/*
 * Names the hpPotionId now set for automatic use.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBAutoHpPotionChangeEventBody : Body
	{
		public int hpPotionId;
	}
}
