/*
 * Command names a constellation and step; the response returns two int balances, dia and ownDia.
 */
namespace ClientCommon.CommandBody
{
	public class AcquireConstellationStepCommandBody : Body
	{
		public int constellationId;
		public int step;
	}

	public class AcquireConstellationStepResponseBody : Body
	{
		public int dia;
		public int ownDia;
	}
}
