/*
 * One hero bead: Guid instance id, bead type, level, rank, exp and slot.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDAccountHeroBead
	{
		public Guid accountHeroBeadId;
		public int beadId;
		public int beadLevel;
		public int beadRankId;
		public int exp;
		public int slotNo;
	}
}
