using System.Collections.Generic;
using ClientCommon.PacketData;

/// <summary>
/// A party waiting at a party dungeon: its master, the battle power it asks for and its members.
/// </summary>
public class DungeonParty
{
	public DungeonParty(long lnInstanceId, int nMasterId, string sMasterName, int nRequiredBattlePower, int nMemberCount)
	{
		InstanceId = lnInstanceId;
		MasterId = nMasterId;
		MasterName = sMasterName;
		RequiredBattlePower = nRequiredBattlePower;
		MemberCount = nMemberCount;
		MemberList = new List<PDAccountHero>();
	}

	public long InstanceId { get; private set; }
	public int MasterId { get; private set; }
	public string MasterName { get; private set; }
	public int RequiredBattlePower { get; private set; }
	public int MemberCount { get; set; }
	public List<PDAccountHero> MemberList { get; private set; }

	/// <summary>
	/// A party holds as many heroes as any party may.
	/// </summary>
	public int MemberMaxCount { get { return Config.instance.GameConfig.PartyMemberMaxCount; } }

	public void SetMasterId(int nMasterId)
	{
		MasterId = nMasterId;
	}
}
