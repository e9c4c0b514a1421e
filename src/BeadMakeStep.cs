/// <summary>
/// Fixed Make1xBeadPowder and Make10xBeadPowder values for one StepId, all set once in the
/// constructor.
/// </summary>
public class BeadMakeStep {
    public BeadMakeStep(int nStepId, int nMake1xBeadPowder, int nMake10xBeadPowder) {
        this.StepId = nStepId;
        this.Make1xBeadPowder = nMake1xBeadPowder;
        this.Make10xBeadPowder = nMake10xBeadPowder;
    }

    public int StepId { get; private set; }

    public int Make1xBeadPowder { get; private set; }

    public int Make10xBeadPowder { get; private set; }
}
