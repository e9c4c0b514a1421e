/*
 * Extends PDPickEntryGear with one gear instance's Guid, enchant levels, elemental data,
 * identification and ownership flags, runes and sockets.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDAccountHeroGearEx : PDPickEntryGear
	{
		public int attrEnchantLevel;
		public int elemental;
		public int elementalLevel;
		public int enchantLevel;
		public bool equipRequirementIgnored;
		public Guid id;
		public bool identified;
		public bool owned;
		public PDAccountHeroGearRune[] runes;
		public int skillDegree;
		public PDSocket[] sockets;
	}
}
