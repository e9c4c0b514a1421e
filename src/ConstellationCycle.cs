/*
 * Models one cycle of a constellation step. It holds the cycle's entries and its cycle buffs and
 * computes the buff total for a given progress point. Entry 12 is the last entry, marking the
 * cycle as complete. When no entry of this cycle has been reached, values come from the previous
 * cycle at entry 12, found by walking back through Config.instance.ConstellationList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstellationCycle 
{
	private int		m_nConstellationId;
	private int		m_nStep;
	private int		m_nCycle;

	public ConstellationCycle(int nConstellationId, int nStep, int nCycle)
	{
		m_nConstellationId = nConstellationId;
		m_nStep = nStep;
		m_nCycle = nCycle;
		ConstellationStepEntryList = new List<ConstellationStepEntry>();
		ConstellationCycleBuffList = new List<ConstellationCycleBuff>();
	}

	public int ConstellationId
	{
		get
		{
			return m_nConstellationId;
		}
	}

	public int Step
	{
		get
		{
			return m_nStep;
		}
	}

	public int Cycle
	{
		get
		{
			return m_nCycle;
		}
	}

	/// <summary>
	/// The cycle counts as complete only when entry 12 exists and is activated; a missing entry 12
	/// gives false.
	/// </summary>
	public bool IsActivatedAllEntries
	{
		get
		{
			ConstellationStepEntry entry = ConstellationStepEntryList.Find(a => a.EntryId == 12);

			if (entry == null)
				return false;

			return entry.Activated;
		}
	}

	public List<ConstellationStepEntry> ConstellationStepEntryList
	{
		get;
		private set;
	}

	public List<ConstellationCycleBuff> ConstellationCycleBuffList
	{
		get;
		private set;
	}

	/// <summary>
	/// nMaxEntry is the highest reached entry id in this cycle, and only that entry's value is
	/// read, without adding earlier entries. With 0 in cycle 1 the result is 0; in a later cycle it
	/// delegates to the previous cycle with entry 12. For example, cycle 2 with nMaxEntry 0 returns
	/// cycle 1 entry 12's value.
	/// </summary>
	public float GetEntryBuffAttrValue(int nAttrId, int nMaxEntry)
	{
        try
        {
            if (nMaxEntry == 0)
		    {
                if (Cycle == 1)
                    return 0;
                else
                    return Config.instance.ConstellationList.Find(a => a.ConstellationId == this.ConstellationId).GetConstellationStep(this.Step).GetConstellationCycle(this.Cycle - 1).GetEntryBuffAttrValue(nAttrId, 12);
		    }

		    return ConstellationStepEntryList.Find(a => a.EntryId == nMaxEntry).GetBuffAttrValue(nAttrId);
        }
        catch( UnityEngine.MissingReferenceException )
        {
            return 0f;
        }
	}

	/// <summary>
	/// An attribute with no cycle buff row contributes 0.
	/// </summary>
	public float GetCycleBuffAttrValue(int nAttrId)
	{
		ConstellationCycleBuff attr = ConstellationCycleBuffList.Find(a => a.AttrId == nAttrId);
		if(attr != null)
			return attr.Value;

		return 0f;
	}

	/// <summary>
	/// First adds a cycle buff: this cycle's own buff once entry 12 is reached, otherwise the
	/// previous cycle's buff when Cycle &gt; 1. Then it adds the entry value. For example, cycle 2
	/// at entry 5 gives cycle 1's cycle buff plus cycle 2 entry 5's value, and cycle 1 at entry 5
	/// gives only entry 5's value.
	/// </summary>
	public float GetTotalBuffAttrValue(int nAttrId, int nMaxEntry)
	{
		float buffValue = 0f;

		if (nMaxEntry >= 12)
		{
			buffValue += GetCycleBuffAttrValue(nAttrId);
		}
		else if(Cycle > 1)
		{
			ConstellationCycle prevCycle = Config.instance.ConstellationList.Find(a => a.ConstellationId == this.ConstellationId).GetConstellationStep(this.Step).GetConstellationCycle(this.Cycle - 1);
			buffValue += prevCycle.GetCycleBuffAttrValue(nAttrId);
		}

		buffValue += GetEntryBuffAttrValue(nAttrId, nMaxEntry);


		return buffValue;
	}
}
