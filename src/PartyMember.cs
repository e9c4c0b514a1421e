/*
 * Holds a party member's summary, copied field by field from a PDAccountHeroSimple packet, plus a
 * position that SetPosition sets separately. All properties are public and writable, so other code
 * may update them after construction.
 */
using UnityEngine;
using ClientCommon.PacketData;

/// <summary>
/// A member of the hero's party and where it is.
/// </summary>
public class PartyMember
{
	public int AccountHeroId { get; set; }
	public string Name { get; set; }
	public int CharacterId { get; set; }
	public int FaceId { get; set; }
	public int Level { get; set; }
	public int Tradition { get; set; }
	public int BattlePower { get; set; }
	public int LocationId { get; set; }
	public bool IsSamePlace { get; set; }
	public Vector3 position { get; set; }

	public PartyMember()
	{
	}

	/// <summary>
	/// Copies the packet's values; position and IsSamePlace are left at their defaults until set
	/// elsewhere.
	/// </summary>
	public PartyMember(PDAccountHeroSimple member)
	{
		AccountHeroId = member.id;
		Name = member.name;
		CharacterId = member.heroId;
		FaceId = member.faceId;
		Level = member.level;
		Tradition = member.tradition;
		BattlePower = member.battlePower;
		LocationId = member.locationId;
	}

	/// <summary>
	/// Combines tradition and level into one number. For example, tradition 2 and level 35 give
	/// 235.
	/// </summary>
	public int TotalLevel { get { return Tradition * 100 + Level; } }

	public void SetPosition(PDVector3 pos)
	{
		// Copies the packet vector's three components into a new Unity Vector3 value.
		position = new Vector3(pos.x, pos.y, pos.z);
	}
}
