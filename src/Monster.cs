/*
 * Holds one monster's stats as read-only values that the constructor sets once, and looks up the
 * display name in Config.instance.Dic by key. Skills are kept in a list that starts empty. The
 * MonsterSkill property returns the first entry of that list, or null while the list is empty, so
 * a monster is treated as having at most one active skill.
 */
using System.Collections.Generic;

/// <summary>
/// A monster of the game data: its stats, element, size and skills.
/// </summary>
public class Monster
{
	/// <summary>
	/// Each stored argument is copied into a property with a private setter, so the monster's stats
	/// cannot change from outside after construction.
	/// </summary>
	public Monster(int nMonsterId, int nLevel, float fScale, int nMonsterCharacterId, string sName, string sNameKey, int nMaxHp, int nHpRecovery, int nPhysicalOffense, int nMagicalOffense, int nPhysicalDefense, int nMagicalDefense, int nAccuracy, int nDodge, int nCritical, int nBlock, float fAttackSpeed, float fMoveSpeed, float fAttackRange, float fHitRange, int nHpPerHit, int nAddDamage, int nDamageReduction, int nDamageReflex, int nElemental, int nElementalLevel, float fVisibilityDistance, int nMonsterSkillId, bool bKnockBackImmune, float fActivityRange)
	{
		MonsterId = nMonsterId;
		Scale = fScale;
		Level = nLevel;
		MonsterCharacterId = nMonsterCharacterId;
		// The display name is read from the localized dictionary using sNameKey, so the name shown
		// always follows the dictionary entry for that key.
		Name = Config.instance.Dic[sNameKey];
		MaxHp = nMaxHp;
		PhysicalOffense = nPhysicalOffense;
		MagicalOffense = nMagicalOffense;
		PhysicalDefense = nPhysicalDefense;
		MagicalDefense = nMagicalDefense;
		Accuracy = nAccuracy;
		Dodge = nDodge;
		Critical = nCritical;
		MoveSpeed = fMoveSpeed;
		AttackRange = fAttackRange;
		HpPerHit = nHpPerHit;
		AddDamage = nAddDamage;
		DamageReduction = nDamageReduction;
		DamageReflex = nDamageReflex;
		MonsterSkillId = nMonsterSkillId;
		KnockBackImmune = bKnockBackImmune;
		ActivityRange = fActivityRange;
		// The skill list starts empty on every new monster, so MonsterSkill returns null until an
		// entry is added to it.
		MonsterSkillList = new List<MonsterSkill>();
	}

	public int MonsterId { get; private set; }
	public int Level { get; private set; }
	public int MonsterCharacterId { get; private set; }
	public string Name { get; private set; }
	public int MaxHp { get; private set; }
	public int PhysicalOffense { get; private set; }
	public int MagicalOffense { get; private set; }
	public int PhysicalDefense { get; private set; }
	public int MagicalDefense { get; private set; }
	public int Accuracy { get; private set; }
	public int Dodge { get; private set; }
	public int Critical { get; private set; }
	public float MoveSpeed { get; private set; }
	public float AttackRange { get; private set; }
	public int HpPerHit { get; private set; }
	public int AddDamage { get; private set; }
	public int DamageReduction { get; private set; }
	public int DamageReflex { get; private set; }
	public int MonsterSkillId { get; private set; }
	public bool KnockBackImmune { get; private set; }
	public float ActivityRange { get; private set; }
	/// <summary>
	/// Only the setter is private; callers can still add to or remove from the returned list, and
	/// this changes what MonsterSkill returns.
	/// </summary>
	public List<MonsterSkill> MonsterSkillList { get; private set; }
	public float Scale { get; private set; }

	/// <summary>
	/// The monster's skill, or null when it has none.
	/// </summary>
	public MonsterSkill MonsterSkill { get { return MonsterSkillList.Count > 0 ? MonsterSkillList[0] : null; } }
}
