/*
 * Command sends four per-stat amounts to add; the response returns the five stat values, statPoint
 * included, as InitStat's response does.
 */
namespace ClientCommon.CommandBody
{
	public class SetStatCommandBody : Body
	{
		public int agilityToAdd;
		public int intelligenceToAdd;
		public int staminaToAdd;
		public int strengthToAdd;
	}

	public class SetStatResponseBody : Body
	{
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
