/*
 * Holds one row of per-level character data: stats, recovery, offense and defense values, speeds,
 * and the experience, gold, powder and stat points tied to that level. Every property is a public
 * auto-property with no checks, so callers fill it after the parameterless constructor.
 */
using UnityEngine;

public class CharacterLevel
{
	public CharacterLevel()
	{
	}

	public int CharacterId
	{
		get;
		set;
	}

	public int Trandition
	{
		get;
		set;
	}

	public int Level
	{
		get;
		set;
	}

	/// <summary>
	/// Stored as a long rather than an int, so the threshold can go above the int range.
	/// </summary>
	public long RequiredLevelUpExp
	{
		get;
		set;
	}

	public int MaxHp
	{
		get;
		set;
	}

	public int MaxMp
	{
		get;
		set;
	}

	public int HpRecovery
	{
		get;
		set;
	}

	public int MpRecovery
	{
		get;
		set;
	}

	public int PhysicalOffense
	{
		get;
		set;
	}

	public int MagicalOffense
	{
		get;
		set;
	}

	public int PhysicalDefense
	{
		get;
		set;
	}

	public int MagicalDefense
	{
		get;
		set;
	}

	public int Accuracy
	{
		get;
		set;
	}

	public int Dodge
	{
		get;
		set;
	}

	public int Critical
	{
		get;
		set;
	}

	public int Block
	{
		get;
		set;
	}

	public float AttackSpeed
	{
		get;
		set;
	}

	public float MoveSpeed
	{
		get;
		set;
	}

	public int StatPoint
	{
		get;
		set;
	}

	public int RequiredGold
	{
		get;
		set;
	}

	public int RequiredMagicPowder
	{
		get;
		set;
	}

	public int RecommendBattlePower
	{
		get;
		set;
	}
}
