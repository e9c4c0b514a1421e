/*
 * Uses count marbles from a slot; the reply returns all four base stats: agility, intelligence,
 * stamina and strength.
 */
namespace ClientCommon.CommandBody
{
	public class UseMarbleCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseMarbleResponseBody : Body
	{
		public int agility;
		public int intelligence;
		public int stamina;
		public int strength;
	}
}
