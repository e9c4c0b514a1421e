/*
 * Tracks one step of a constellation: its cycles, whether it is activated, and progress as the
 * highest reached cycle and entry, MaxCycle and MaxEntryId. InitMaxCycleEntry raises progress and
 * Reset clears it, leaving step 1 activated. Buff totals read the cycle at MaxCycle.
 * GetNextConstellationStepEntry and GetIncreaseBuffAttrValue use the same pair to find what comes
 * next, rolling over to entry 1 of the next cycle after entry 12.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstellationStep 
{
	public ConstellationStep(int nConstellationId, int nStep, int nRequiredUnOwnDia)
	{
		ConstellationId = nConstellationId;
		Step = nStep;
		RequiredUnOwnDia = nRequiredUnOwnDia;
		ConstellationCycleList = new List<ConstellationCycle>();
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

	public int RequiredUnOwnDia
	{
		get;
		private set;
	}


	public List<ConstellationCycle> ConstellationCycleList
	{
		get;
		private set;
	}

	/// <summary>
	/// Progress starts at cycle 1, entry 0, meaning no entry has been reached yet.
	/// </summary>
	private int m_nMaxCycle = 1;
	public int MaxCycle
	{
		get
		{
			return m_nMaxCycle;
		}
		set
		{
			m_nMaxCycle = value;
		}
	}

	private int m_nMaxEntryId = 0;
	public int MaxEntryId
	{
		get
		{
			return m_nMaxEntryId;
		}
		set
		{
			m_nMaxEntryId = value;
		}
	}

	private bool	m_bIsActivated;
	public bool IsActivated
	{
		get
		{
			return m_bIsActivated;
		}
		set
		{
			m_bIsActivated = value;
		}
	}

	/// <summary>
	/// Returns false when already activated and for step 1. Otherwise it finds the previous step
	/// through Config.instance.ConstellationList and allows activation once that step has moved
	/// past cycle 1 or reached entry 12. A missing constellation or previous step raises
	/// NullReferenceException, which is caught and gives false.
	/// </summary>
	public bool	CanActivate
	{
		get
		{
			// 현재 Step이 이미 Activated 된 경우
			if (IsActivated)
				return false;
			
			if (Step == 1)
				return false;
			
			try
			{
				Constellation constellation = Config.instance.ConstellationList.Find(id => id.ConstellationId == ConstellationId);
				ConstellationStep prevStep = constellation.ConstellationStepList.Find(step => step.Step == Step - 1);

				if (prevStep.MaxCycle > 1)
					return true;

				ConstellationCycle prevCycle = prevStep.ConstellationCycleList.Find(cycle => cycle.Cycle == prevStep.MaxCycle);

				if (prevStep.MaxEntryId == 12)
					return true;
			}
			catch ( System.NullReferenceException )
			{
				return false;
			}
			

			
			return false;
		}
	}

	public ConstellationCycle GetConstellationCycle(int nCycle)
	{
		return ConstellationCycleList.Find(cycle => cycle.Cycle == nCycle);
	}


	/// <summary>
	/// Compares progress as cycle*100 + entry, so with entry ids below 100 a later cycle beats any
	/// entry of an earlier one. The pair only ever rises: from (1, 12), 112 &lt; 201 lets (2, 1)
	/// through, while a repeated or older pair is ignored.
	/// </summary>
	public void InitMaxCycleEntry(int nCycle, int nEntryId)
	{
		if (m_nMaxCycle * 100 + m_nMaxEntryId < nCycle * 100 + nEntryId)
		{
			m_nMaxCycle  = nCycle;
			m_nMaxEntryId = nEntryId;
		}
	}


	/// <summary>
	/// Returns progress to cycle 1, entry 0, keeps only step 1 activated, and clears the activated
	/// flag and current fail points of every entry in every cycle.
	/// </summary>
	public void Reset()
	{
		m_nMaxCycle = 1;
		m_nMaxEntryId = 0;
		if (Step == 1)
			m_bIsActivated = true;
		else
			m_bIsActivated = false;

		for (int i = 0; i < ConstellationCycleList.Count; i++)
		{
			ConstellationCycle cycle = ConstellationCycleList[i];
			for (int j = 0; j < cycle.ConstellationStepEntryList.Count; j++)
			{
				cycle.ConstellationStepEntryList[j].Activated = false;
				cycle.ConstellationStepEntryList[j].CurrentFailPoint = 0;
			}
		}
	}

	public ConstellationStepEntry GetConstellationStepEntry(int nCycle, int nEntryId)
	{
		ConstellationCycle constellationCycle = GetConstellationCycle(nCycle);
		if (constellationCycle != null)
			return constellationCycle.ConstellationStepEntryList.Find(a => a.EntryId == nEntryId);


		return null;
	}

	/// <summary>
	/// Finds the entry after the progress pair, with entry 12 rolling over to entry 1 of the next
	/// cycle. For example, (2, 12) looks up (3, 1) and (1, 4) looks up (1, 5). Returns null when
	/// that cycle or entry does not exist.
	/// </summary>
	public ConstellationStepEntry GetNextConstellationStepEntry()
	{
		int nCycle = MaxCycle;
		int nEntryId = MaxEntryId;

		if (MaxEntryId == 12)
		{
			nCycle++;
			nEntryId = 1;
		} else
		{
			nEntryId++;
		}

		return GetConstellationStepEntry(nCycle, nEntryId);
	}

	/// <summary>
	/// An inactive step adds nothing; otherwise the total comes from the cycle at MaxCycle,
	/// evaluated at MaxEntryId.
	/// </summary>
	public float GetBuffAttrValue(int nAttrId)
	{
		if (IsActivated == false)
			return 0f;


		return ConstellationCycleList.Find(a => a.Cycle == MaxCycle)
			.GetTotalBuffAttrValue(nAttrId, m_nMaxEntryId);
    }
    
    /// <summary>
    /// Gives the buff gain from reaching the next entry. Entry values are read rather than summed,
    /// so the entry part is the next entry's value minus the current one. At entry 11 the next
    /// entry is 12, so the gain also includes this cycle's cycle buff minus the previous cycle's.
    /// For example, (2, 11) gives (cycle 2 buff - cycle 1 buff) + (entry 12 value - entry 11
    /// value).
    /// </summary>
    public float GetIncreaseBuffAttrValue(int nAttrId)
    {
        float fPrevCycleCurrentBuffValue = 0f;
        float fPrevCycleNextBuffValue = 0f;

        float fCurrentCycleCurrentBuffValue = 0f;
        float fCurrentCycleIncreaseBuffValue = 0f;

        // Cycle 3 at entry 12 is treated as the end of the step, so there is nothing further to
        // gain.
        if (m_nMaxCycle == 3 && m_nMaxEntryId == 12)
            return 0f;

        if (m_nMaxEntryId == 11)
        {
            fCurrentCycleCurrentBuffValue = GetConstellationCycle(m_nMaxCycle).GetCycleBuffAttrValue(nAttrId);
            if (m_nMaxCycle > 1)
                fPrevCycleCurrentBuffValue = GetConstellationCycle(m_nMaxCycle - 1).GetCycleBuffAttrValue(nAttrId);
        }

        if (m_nMaxEntryId > 0)
        {
            fPrevCycleNextBuffValue = GetConstellationStepEntry(m_nMaxCycle, m_nMaxEntryId).GetBuffAttrValue(nAttrId);
        }
        

        if (m_nMaxEntryId < 12)
            fCurrentCycleIncreaseBuffValue = GetConstellationStepEntry(m_nMaxCycle, m_nMaxEntryId + 1).GetBuffAttrValue(nAttrId);
        else if (m_nMaxCycle < 3)
            fCurrentCycleIncreaseBuffValue = GetConstellationStepEntry(m_nMaxCycle + 1, 1).GetBuffAttrValue(nAttrId);
      

        return (fCurrentCycleCurrentBuffValue - fPrevCycleCurrentBuffValue) + (fCurrentCycleIncreaseBuffValue - fPrevCycleNextBuffValue);

    }
    
}
