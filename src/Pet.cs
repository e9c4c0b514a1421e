using System.Collections.Generic;

/// <summary>
/// A pet of the game data: its phase, hero, level table and size.
/// </summary>
public class Pet
{
	public Pet(int nPetId, string sName, string sNameKey, int nPhaseId, int nHeroId, int nRequiredHeroLevel, bool bRidable, float fViewScale)
	{
		PetId = nPetId;
		Name = Config.instance.Dic[sNameKey];
		PhaseId = nPhaseId;
		RequiredHeroLevel = nRequiredHeroLevel;
		Ridable = bRidable;
		ViewScale = fViewScale;
		PetLevelList = new List<PetLevel>();
	}

	public int PetId { get; private set; }
	public string Name { get; private set; }
	public int PhaseId { get; private set; }
	public int RequiredHeroLevel { get; private set; }
	public bool Ridable { get; private set; }
	public float ViewScale { get; private set; }
	public List<PetLevel> PetLevelList { get; private set; }

	public PetPhase PetPhase { get { return Config.instance.PetPhaseList.Find(a => a.PhaseId == PhaseId); } }

	/// <summary>
	/// The pet's phase, named as the grade of that number.
	/// </summary>
	public string TypeName { get { return Config.instance.GetGradeName(PhaseId); } }
}
