/*
 * Holds a pet's instance id and level, with an attribute list that starts empty and is filled
 * through the list itself.
 */
using System.Collections.Generic;

/// <summary>
/// A pet a reward gives.
/// </summary>
public class PetInstance
{
	public PetInstance(int nPetInstanceId, int nLevel)
	{
		PetInstanceId = nPetInstanceId;
		Level = nLevel;
		PetInstanceAttrList = new List<PetInstanceAttr>();
	}

	public int PetInstanceId { get; private set; }
	public int Level { get; private set; }
	public List<PetInstanceAttr> PetInstanceAttrList { get; private set; }
}
