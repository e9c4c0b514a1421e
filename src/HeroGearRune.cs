/*
 * Holds one rune attached to a hero gear: the gear and rune ids, a value that can be changed
 * later, and the attribute id copied from the matching rune config.
 */
using UnityEngine;

public class HeroGearRune
{
	#region Properties

	public string AccountHeroGearId { get; private set; }

	public int RuneId { get; private set; }

	public float Value { get; set; }

	public int AttrId { get; private set; }

	#endregion

	#region Constructors

	public HeroGearRune(string sAccountHeroGearId, int nRuneId, float fValue)
	{
		AccountHeroGearId = sAccountHeroGearId;
		RuneId = nRuneId;
		Value = fValue;

		GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == RuneId);

		// AttrId stays 0 when no entry in GearRuneList has this RuneId.
		if(gearRune != null) {
			AttrId = gearRune.AttrId;
		}
	}

	#endregion
}
