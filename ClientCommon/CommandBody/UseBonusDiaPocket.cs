/*
 * Uses count bonus dia pockets from a slot; the reply gives an int dia.
 */
namespace ClientCommon.CommandBody
{
	public class UseBonusDiaPocketCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseBonusDiaPocketResponseBody : Body
	{
		public int dia;
	}
}
