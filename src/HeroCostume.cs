/// <summary>
/// Looks up its Costume once, by id, when it is built. GetCostumeLevel searches that costume's
/// levels for the level passed in, not for Level.
/// </summary>
public class HeroCostume
{
    public HeroCostume(int nCostumeId, int nLevel)
    {
        CostumeId     = nCostumeId;
        Level         = nLevel;
        // Costume is resolved only here, so a later change to the config list is not seen.
        Costume       = Config.instance.CostumeList.Find(a => a.CostumeId == CostumeId);
    }

    public int      CostumeId       { get; private set; }
    public int      Level           { get; set; }
    public Costume  Costume         { get; private set; }

    public CostumeLevel GetCostumeLevel(int nLevel)
    {
        return Costume.CostumeLevelList.Find(a => a.Level == nLevel);
    }
}
