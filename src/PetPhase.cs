/// <summary>
/// A pet phase.
/// </summary>
public class PetPhase
{
	public PetPhase(int nPhaseId)
	{
		PhaseId = nPhaseId;
	}

	public int PhaseId { get; private set; }
}
