/*
 * Groups the steps of one constellation and sums their buffs. Steps are found by their Step
 * number, not by list position. GetNextStep walks forward from step 1 through activated steps. The
 * buff getters return 0 until the selected character's TotalLevel reaches RequiredHeroLevel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constellation 
{
	public Constellation(int nConstellationId, string sName, string sNameKey, int nRequiredHeroLevel, int nMaxStep, int nMaxEntryId)
	{
		ConstellationId = nConstellationId;
		Name = sName;
		NameKey = sNameKey;
        Name = Config.instance.Dic[sNameKey];
        RequiredHeroLevel = nRequiredHeroLevel;

        ConstellationStepList = new List<ConstellationStep>();

	}

	public int ConstellationId
	{
		get;
		private set;
	}
	
	public string Name
	{
		get;
		private set;
	}
	
	public string NameKey
	{
		get;
		private set;
	}

	public int RequiredHeroLevel
	{
		get;
		private set;
	}


	public List<ConstellationStep> ConstellationStepList
	{
		get;
		private set;
	}

	/// <summary>
	/// Needs a step numbered 1. It follows Step+1 while the current step is activated and returns
	/// the first one not yet activated, or null when the chain of activated steps runs out. For
	/// example, if steps 1 and 2 are activated and step 3 is not, it returns step 3.
	/// </summary>
	public ConstellationStep GetNextStep()
	{
		ConstellationStep currentStep = ConstellationStepList.Find(a => a.Step == 1);
		while (currentStep.IsActivated)
		{
			ConstellationStep findStep = ConstellationStepList.Find(a => a.Step == currentStep.Step + 1);
			if(findStep != null)
				currentStep = findStep;
			else
			{
				currentStep = null;
				break;
			}
		}

		return currentStep;
	}

	public ConstellationStep GetConstellationStep(int nStep)
	{
		return ConstellationStepList.Find(a => a.Step == nStep);
	}

	/// <summary>
	/// Each step's Reset leaves step 1 activated and the others not, so GetNextStep afterward
	/// returns step 2.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < ConstellationStepList.Count; i++)
		{
			ConstellationStepList[i].Reset();
		}
	}

	/// <summary>
	/// Returns 0 while the selected character's TotalLevel is below RequiredHeroLevel. Otherwise it
	/// sums every step's GetBuffAttrValue, where inactive steps add 0.
	/// </summary>
	public float GetAllStepBuffAttrValue(int nAttrId)
	{
        if (RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
            return 0f;
        
        float attributeValue = 0f;

		for (int i = 0; i < ConstellationStepList.Count; i++)
		{
			attributeValue += ConstellationStepList[i].GetBuffAttrValue(nAttrId);
		}

		return attributeValue;
	}


    /// <summary>
    /// Uses the same level gate, but reads only step nStep; a step number with no match adds
    /// nothing and yields 0.
    /// </summary>
    public float GetStepNextBuffAttrValue(int nAttrId, int nStep)
    {
        if (RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
            return 0f;
        
        float attributeValue = 0f;

        ConstellationStep step = GetConstellationStep(nStep);
        if (step != null)
        {
            attributeValue += step.GetBuffAttrValue(nAttrId);
        }

        
        return attributeValue;
    }
}
