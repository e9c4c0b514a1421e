/*
 * Uses count own dia pockets from a slot; the reply gives ownDia.
 */
namespace ClientCommon.CommandBody
{
	public class UseOwnDiaPocketCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseOwnDiaPocketResponseBody : Body
	{
		public int ownDia;
	}
}
