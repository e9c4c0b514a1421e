/*
 * Immutable description of one chaotic step: its id, its PK point requirement, a factor, a PK
 * point value, whether it is punishable, and a color code string, all set once in the constructor.
 */
using UnityEngine;

public class ChaoticStep 
{
	public ChaoticStep(int nChaoticStepId, int nRequiredPkPoint, float fFactor, int nPkPoint, bool bPunishable, string sColorCode)
	{
		ChaoticStepId = nChaoticStepId;
		RequiredPkPoint = nRequiredPkPoint;
		Factor = fFactor;
		PkPoint = nPkPoint;
		Punishable = bPunishable;
		ColorCode = sColorCode;
	}

	public int ChaoticStepId { get; private set; }

	public int RequiredPkPoint { get; private set; }

	public float Factor { get; private set; }

	public int PkPoint { get; private set; }

	public bool Punishable { get; private set; }

	public string ColorCode { get; private set; }
}
