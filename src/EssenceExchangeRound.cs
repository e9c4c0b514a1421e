using System.Collections.Generic;

/// <summary>
/// A round of a continent's essence exchange: its cost and experience, its entries and rewards, and the hero's state in it.
/// </summary>
public class EssenceExchangeRound
{
	public EssenceExchangeRound(int nContinentId, int nRound, long lnRequiredGold, int nExp)
	{
		ContinentId = nContinentId;
		Round = nRound;
		RequiredGold = lnRequiredGold;
		Exp = nExp;
		EssenceExchangeRoundEntryList = new List<EssenceExchangeRoundEntry>();
		EssenceExchangeRoundRewardEntryList = new List<EssenceExchangeRoundRewardEntry>();
	}

	public int ContinentId { get; private set; }
	public int Round { get; private set; }
	public long RequiredGold { get; private set; }
	public int Exp { get; private set; }
	public List<EssenceExchangeRoundEntry> EssenceExchangeRoundEntryList { get; private set; }
	public List<EssenceExchangeRoundRewardEntry> EssenceExchangeRoundRewardEntryList { get; private set; }
	public bool IsCurrent { get; set; }
	public bool Received { get; set; }

	/// <summary>
	/// Whether the round's reward waits: every entry exchanged and the reward not yet received.
	/// </summary>
	public bool IsNoticeMark()
	{
		return !Received && EssenceExchangeRoundEntryList.Count > 0 && EssenceExchangeRoundEntryList.TrueForAll(a => a.Received);
	}

	/// <summary>
	/// Forgets the hero's state in the round.
	/// </summary>
	public void ClearEssenceExchangeRound()
	{
		IsCurrent = false;
		Received = false;
		foreach (EssenceExchangeRoundEntry entry in EssenceExchangeRoundEntryList)
		{
			entry.Received = false;
			entry.UseEssenceCount = 0;
		}
	}
}
