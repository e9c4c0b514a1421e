/*
 * Pairs an account hero id with its PK point value.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBPKPointChangeEventBody : Body
	{
		public int accountHeroId;
		public int pkPoint;
	}
}
