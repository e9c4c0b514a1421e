/*
 * Client-side state of one monster instance: combat stats, HP, identity, name, position and
 * rotation. It is built from plain values or from a packet, refreshed from later packets, and
 * moved or damaged through small update methods. Hp can only decrease through its setter; UpdateHp
 * and UpdateMob set it to any value.
 */
using UnityEngine;

public class Mob
{
	/// <summary>
	/// This form leaves Position, RotationY, MonsterSkillId and InstanceType at their defaults.
	/// </summary>
	public Mob(float attackRange, int attackSpeed, float hitRange, int hp, int hpRecovery, long instanceId, int level, int maxHP, int monsterCharacterId, int monsterId, int moveSpeed, string nameKey, float scale, float visibilityDistance)
	{
		AttackRange = attackRange;
		AttackSpeed = attackSpeed;
		HitRange = hitRange;
		m_nHp = hp;
		HpBar = hp;
		HpRecovery = hpRecovery;
		InstanceId = instanceId;
		Level = level;
		MaxHP = maxHP;
		MonsterCharacterId = monsterCharacterId;
		MonsterId = monsterId;
		MoveSpeed = moveSpeed;
		// A key missing from Dic fails construction here.
		Name = Config.instance.Dic[nameKey];
		Scale = scale;
		VisibilityDistance = visibilityDistance;
	}

	/// <summary>
	/// Copies every field from the packet, including position, rotation, skill and instance type.
	/// </summary>
	public Mob(ClientCommon.PacketData.PDMonsterInstance monsterInstance)
	{
		AttackRange = monsterInstance.attackRange;
		AttackSpeed = monsterInstance.attackSpeed;
		HitRange = monsterInstance.hitRange;
		m_nHp = monsterInstance.hp;
		HpBar = monsterInstance.hp;
		HpRecovery = monsterInstance.hpRecovery;
		InstanceId = monsterInstance.instanceId;
		Level = monsterInstance.level;
		MaxHP = monsterInstance.maxHP;
		MonsterCharacterId = monsterInstance.monsterCharacterId;
		MonsterId = monsterInstance.monsterId;
		MoveSpeed = monsterInstance.moveSpeed;
		Name = Config.instance.Dic[monsterInstance.nameKey];
		Scale = monsterInstance.scale;
		VisibilityDistance = monsterInstance.visibilityDistance;
        Position = new Vector3(monsterInstance.position.x, monsterInstance.position.y, monsterInstance.position.z);
        RotationY = monsterInstance.rotationY;
        MonsterSkillId = monsterInstance.skillId;
        InstanceType = monsterInstance.instanceType;
	}

	/// <summary>
	/// Backing value for Hp, written directly by the constructors, UpdateMob and UpdateHp so those
	/// paths can raise HP.
	/// </summary>
	int m_nHp;

	public float AttackRange { get; set; }
	public float AttackSpeed { get; set; }
	public float HitRange { get; set; }
	public int Hp
    {
		get
        {
            return m_nHp;
        }
		// Accepts only lower values: with HP 50, setting 40 stores 40 but setting 60 is ignored,
		// so healing must go through UpdateHp or UpdateMob.
		set
        {
            if(m_nHp > value)
            {
                m_nHp = value;
            }
        }
	}
	/// <summary>
	/// Set to the starting HP but not changed by the Hp setter or UpdateHp; it moves only when set
	/// directly or by UpdateMob.
	/// </summary>
	public int HpBar { get; set; }
	public int HpRecovery { get;  set; }
	public long InstanceId { get; set; }
	public int Level { get; set; }
	public int MaxHP { get; set; }
	public int MonsterCharacterId { get; set; }
	public int MonsterId { get; set; }
	public float MoveSpeed { get; set; }
	public string Name { get; set; }
	public float Scale { get; set; }
	public float VisibilityDistance { get; set; }
	public Vector3 Position { get; set; }
	public float RotationY { get; set; }
    public int MonsterSkillId { get; set; }
    public int InstanceType { get; set; }

    /// <summary>
    /// Refreshes from a packet and writes HP directly, so it can raise it; RotationY and
    /// InstanceType are left unchanged.
    /// </summary>
    public void UpdateMob(ClientCommon.PacketData.PDMonsterInstance monsterInstance)
    {
        AttackRange = monsterInstance.attackRange;
        AttackSpeed = monsterInstance.attackSpeed;
        HitRange = monsterInstance.hitRange;
        m_nHp = monsterInstance.hp;
        HpBar = monsterInstance.hp;
        HpRecovery = monsterInstance.hpRecovery;
        InstanceId = monsterInstance.instanceId;
        Level = monsterInstance.level;
        MaxHP = monsterInstance.maxHP;
        MonsterCharacterId = monsterInstance.monsterCharacterId;
        MonsterId = monsterInstance.monsterId;
        MoveSpeed = monsterInstance.moveSpeed;
        Name = Config.instance.Dic[monsterInstance.nameKey];
        Scale = monsterInstance.scale;
        VisibilityDistance = monsterInstance.visibilityDistance;
        Position = new Vector3(monsterInstance.position.x, monsterInstance.position.y, monsterInstance.position.z);
        MonsterSkillId = monsterInstance.skillId;
	}

	public void UpdatePosition(Vector3 position)
	{
		Position = position;
	}

	public void UpdateRotation(float rotationY)
	{
		RotationY = rotationY;
	}

	/// <summary>
	/// True when position is within 40 units of this monster, comparing squared distances so no
	/// square root is taken: 1600 against the squared offset.
	/// </summary>
	public bool CanCreateUser(Vector3 position)
	{
		// Strictly less, so a point exactly 40 units away returns false.
		if(Vector3.SqrMagnitude(position - Position) < Mathf.Pow(40f, 2))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Sets HP directly in either direction, unlike the Hp setter, and leaves HpBar unchanged.
	/// </summary>
	public void UpdateHp(int nHp)
	{
		m_nHp = nHp;
	}
}
