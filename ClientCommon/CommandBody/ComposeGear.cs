/*
 * Command names a main gear and two sub gears by Guid, plus an assistant item id and an
 * ownFirstUse flag.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ComposeGearCommandBody : Body
	{
		public Guid mainGearId;
		public Guid firstSubGearId;
		public Guid secondSubGearId;
		public int assistantItemId;
		public bool ownFirstUse;
	}

	/// <summary>
	/// The response reports whether an equip requirement was ignored, the changed slots, a magic
	/// powder balance, the resulting gear id and an ownership flag, and the changed gear
	/// attributes.
	/// </summary>
	public class ComposeGearResponseBody : Body
	{
		public bool equipRequirementIgnored;
		public PDInventorySlot[] changedInventorySlots;
		public long magicPowder;
		public int gearId;
		public bool gearOwned;
		public PDAccountHeroGearAttribute[] changedGearAttributes;
	}
}
