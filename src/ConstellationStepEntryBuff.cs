/*
 * Attribute buff tied to one constellation entry. It passes the attribute id and value to BaseBuff
 * with 0 as the third argument and adds the entry's constellation, step and entry ids.
 */
using UnityEngine;

public class ConstellationStepEntryBuff : BaseBuff
{
	public ConstellationStepEntryBuff(int nConstellationId, int nStep,  int nEntryId, int nAttrId, float fValue)
	: base(nAttrId, fValue, 0f)
	{
		ConstellationId = nConstellationId;
		Step = nStep;
		EntryId = nEntryId;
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
	
	public int EntryId
	{
		get;
		private set;
	}
}
