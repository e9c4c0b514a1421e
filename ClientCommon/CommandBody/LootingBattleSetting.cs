/*
 * Command-only body of ten bool loot flags, with gear split into grades 1 through 5; every flag
 * defaults to false.
 */
namespace ClientCommon.CommandBody
{
	public class LootingBattleSettingCommandBody : Body
	{
		public bool isLootEtc;
		public bool isLootGearGrade1;
		public bool isLootGearGrade2;
		public bool isLootGearGrade3;
		public bool isLootGearGrade4;
		public bool isLootGearGrade5;
		public bool isLootGold;
		public bool isLootJewel;
		public bool isLootMonsterEssense;
		public bool isLootPotion;
	}
}
