using System.Collections.Generic;

/// <summary>
/// The hero's party: its leader, settings, members and applications.
/// </summary>
public class Party
{
	public Party(long lnInstanceId)
	{
		InstanceId = lnInstanceId;
		PartyMemberList = new List<PartyMember>();
		ApplicationList = new List<long>();
	}

	public long InstanceId { get; private set; }
	public List<PartyMember> PartyMemberList { get; private set; }
	public List<long> ApplicationList { get; private set; }
	public int LeaderId { get; set; }
	public bool AutoAccept { get; set; }
	public int DistributeType { get; set; }

	public int MemberCount { get { return PartyMemberList.Count; } }

	/// <summary>
	/// The distribution type as the party panel's menu names it (types 1 to 3).
	/// </summary>
	public string DistributeTypeName { get { return Config.instance.Dic["A17_BTN_00" + (DistributeType + 4)]; } }

	public bool IsLeader(int nAccountHeroId)
	{
		return LeaderId == nAccountHeroId;
	}

	public PartyMember GetPartyMember(int nAccountHeroId)
	{
		return PartyMemberList.Find(a => a.AccountHeroId == nAccountHeroId);
	}

	public void ChangePartyMaster(int nAccountHeroId)
	{
		LeaderId = nAccountHeroId;
	}

	public void RemovePartyMember(int nAccountHeroId)
	{
		PartyMemberList.RemoveAll(a => a.AccountHeroId == nAccountHeroId);
	}
}
