/*
 * Represents one entry of a constellation cycle: its costs, success rate, activation state, fail
 * points and attribute buffs. GetBuffAttrValue returns the matching buff's Value, or 0 when none
 * matches. ConstellationStep.Reset clears Activated and CurrentFailPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstellationStepEntry 
{
	public ConstellationStepEntry(int nConstellationId, int nStep, int nCycle, int nEntryId, int nStarEssense, int nRequiredGold, int nSuccessRate, bool bActivated, int nFailPoint)
	{
		ConstellationId = nConstellationId;
		Step = nStep;
		EntryId = nEntryId;
		Cycle = nCycle;

		StarEssense = nStarEssense;
		RequiredGold = nRequiredGold;
		// Stored as a fraction, so an input of 75 becomes 0.75.
		SuccessRate = nSuccessRate / 100f;

		Activated = bActivated;
		FailPoint = nFailPoint;

		ConstellationStepEntryBuffList = new List<ConstellationStepEntryBuff>();
	}
	
	public int ConstellationId
	{
		get;
		private set;
	}
	
	public int Step
	{	
		get;
		private set;
	}

	public int Cycle
	{
		get;
		set;
	}
	
	public int EntryId
	{
		get;
		private set;
	}

	public int StarEssense
	{
		get;
		private set;
	}

	public int RequiredGold
	{
		get;
		private set;
	}

	public float SuccessRate
	{
		get;
		private set;
	}

	public bool Activated
	{
		get;
		set;
	}

	public int FailPoint
	{
		get;
		private set;
	}

	/// <summary>
	/// Not set by the constructor, so it starts at 0; ConstellationStep.Reset also returns it to 0.
	/// </summary>
	public int CurrentFailPoint
	{
		get;
		set;
	}

	public List<ConstellationStepEntryBuff> ConstellationStepEntryBuffList
	{
		get;
		private set;
	}

	public float GetBuffAttrValue(int nAttrId)
	{
		// Takes the first buff with this attribute id; an id with no buff yields 0.
		ConstellationStepEntryBuff buff = ConstellationStepEntryBuffList.Find(a => a.AttrId == nAttrId);

		if (buff == null)
			return 0f;

		return buff.Value;
	}
}
