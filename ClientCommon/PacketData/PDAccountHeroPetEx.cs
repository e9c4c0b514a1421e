/*
 * One pet instance: Guid id, level, inventory and pick warehouse slots, an owned flag and twelve
 * int option stats.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDAccountHeroPetEx
	{
		public Guid accountHeroPetId;
		public int inventorySlotNo;
		public int level;
		public int optAccuracy;
		public int optAddDamage;
		public int optDamageReduction;
		public int optDamageReflection;
		public int optDodge;
		public int optHPAmp;
		public int optHpPerHit;
		public int optMagicalDefenseAmp;
		public int optMagicalOffenseAmp;
		public int optMaxHP;
		public int optPhysicalDefenseAmp;
		public int optPhysicalOffenseAmp;
		public bool owned;
		public int petId;
		public int pickWarehouseSlotNo;
	}
}
