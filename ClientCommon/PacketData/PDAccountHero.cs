/*
 * Full snapshot of one hero sent in replies: identity, stats, currencies, position, gear and
 * active effects.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDAccountHero
	{
		public PDAbnormalStateEffect[] abnormalStateEffects;
		public int accountHeroId;
		public int accuracy;
		public int achieveId;
		public int achievePoint;
		public string achieveTitleKey;
		public int agility;
		public float attackSpeed;
		public int battlePower;
		/// <summary>
		/// beadPowder, magicPowder and starEssense are int here, while the item-use replies carry
		/// them as long, so copying a reply value in needs an explicit narrowing cast.
		/// </summary>
		public int beadPowder;
		public int block;
		public int costumeId;
		public bool costumeVisible;
		public int critical;
		public int dodge;
		/// <summary>
		/// Gear is carried twice: this short list of gear id, slot and enchant level, and the
		/// fuller equippedGearExs below.
		/// </summary>
		public PDAccountHeroGear[] equippedGears;
		public long exp;
		public int faceId;
		public int fameId;
		public int famePoint;
		public string fameTitleKey;
		public int fp;
		/// <summary>
		/// gold and owndGold are both long; owndGold keeps that spelling, so match it exactly when
		/// reading.
		/// </summary>
		public long gold;
		public Guid guildId;
		public string guildName;
		public int heart;
		public int heroId;
		public int hp;
		public int hpRecovery;
		public int intelligence;
		public bool isFlying;
		public bool isGM;
		public bool isRiding;
		public int level;
		public int magicPowder;
		public int magicalDefense;
		public int magicalOffense;
		public int maxHP;
		public int maxMP;
		public int mountTier;
		public float moveSpeed;
		public int mp;
		public int mpRecovery;
		public string name;
		public int ownDia;
		public long owndGold;
		public int participatePetId;
		public bool partyDungeonReady;
		public int physicalDefense;
		public int physicalOffense;
		public int pkPoint;
		public PDVector3 position;
		public int realMaxHP;
		public int realMaxMP;
		public float rotationY;
		public int stamina;
		public int starEssense;
		public int statAgility;
		public bool statAutoDistribution;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
		public int strength;
		public int takingOffAndLanding;
		public int tradition;
		public PDAccountHeroGearEx[] equippedGearExs;
		public int gouthanMineMiningMineralInstId;
	}
}
