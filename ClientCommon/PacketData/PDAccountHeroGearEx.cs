using System;

namespace ClientCommon.PacketData
{
	public class PDAccountHeroGearEx
	{
		public int accuracy;
		public int agility;
		public float attackSpeed;
		public int attrEnchantLevel;
		public int blessingAgility;
		public int blessingCritical;
		public int blessingIntelligence;
		public int blessingStamina;
		public int blessingStrength;
		public int block;
		public int critical;
		public int dodge;
		public int elemental;
		public int elementalLevel;
		public int enchantLevel;
		public bool equipRequirementIgnored;
		public int gearId;
		public int grade;
		public int hpAmp;
		public Guid id;
		public bool identified;
		public int intelligence;
		public int magicalDefense;
		public int magicalDefenseAmp;
		public int magicalOffense;
		public int magicalOffenseAmp;
		public int maxHP;
		public int maxMP;
		public float moveSpeed;
		public int optAccuracy;
		public int optAdditionalDamage;
		public int optAgility;
		public int optAllStat;
		public float optAttackSpeed;
		public int optBlock;
		public int optCritical;
		public int optDamageReduction;
		public int optDamageReflection;
		public int optDodge;
		public int optHPAmp;
		public int optHPPerHit;
		public int optHPPerSecond;
		public int optIntelligence;
		public int optMPAmp;
		public int optMPPerHit;
		public int optMPPerSecond;
		public int optMagicalDefense;
		public int optMagicalDefenseAmp;
		public int optMagicalOffense;
		public int optMagicalOffenseAmp;
		public int optMaxHP;
		public int optMaxMP;
		public float optMoveSpeed;
		public int optPhysicalDefense;
		public int optPhysicalDefenseAmp;
		public int optPhysicalOffense;
		public int optPhysicalOffenseAmp;
		public int optStamina;
		public int optStrength;
		public bool owned;
		public int physicalDefense;
		public int physicalDefenseAmp;
		public int physicalOffense;
		public int physicalOffenseAmp;
		public PDAccountHeroGearRune[] runes;
		public int skillDegree;
		public PDSocket[] sockets;
		public int stamina;
		public int strength;
	}
}
