/*
 * Pairs an account hero id with its mount tier.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBHeroMountTierChangeEventBody : Body
	{
		public int accountHeroId;
		public int tier;
	}
}
