/*
 * A dropped object: its long id, owner, position, gold, item and the eq_ fields.
 */
namespace ClientCommon.PacketData
{
	public class PDDropObject
	{
		public int eq_gearId;
		public int eq_grade;
		public int gold;
		public long id;
		public int itemId;
		public int ownerId;
		public PDVector3 position;
		public int type;
	}
}
