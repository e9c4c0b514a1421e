/*
 * Stores one attribute bonus granted by a constellation cycle, identified by constellation, step
 * and cycle. ConstellationCycle.GetCycleBuffAttrValue finds it by AttrId and returns Value. All
 * fields are set in the constructor and exposed read-only.
 */
using UnityEngine;

public class ConstellationCycleBuff 
{
	private int		m_nConstellationId;
	private int		m_nStep;
	private int		m_nCycle;
	private int		m_nAttrId;
	private float	m_flValue;

	public ConstellationCycleBuff(int nConstellationId, int nStep, int nCycle, int nAttrId, float	flValue)
	{	
		m_nConstellationId = nConstellationId;
		m_nStep = nStep;
		m_nCycle = nCycle;
		m_nAttrId = nAttrId;
		m_flValue = flValue;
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

	public int AttrId
	{
		get
		{
			return m_nAttrId;
		}
	}

	public float Value
	{
		get
		{
			return m_flValue;
		}
	}

	
}
