/*
 * Empty command; the response carries dia plus statAgility, statIntelligence, statPoint,
 * statStamina and statStrength.
 */
namespace ClientCommon.CommandBody
{
	public class InitStatCommandBody : Body
	{
	}

	public class InitStatResponseBody : Body
	{
		public int dia;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
	}
}
