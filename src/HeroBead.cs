/// <summary>
/// Holds one bead owned by a hero, identified by a string id, with its exp, level, bead id and
/// rank. BeadLevel is looked up in the config bead level list from three values, BeadId, Level and
/// BeadRankId. SetExp and SetLevel are the only ways to change the bead after construction.
/// </summary>
public class HeroBead
{
    public HeroBead(string sAccountHeroBeadId, int nExp, int nLevel, int nBeadId, int nBeadRankId)
    {
        AccountHeroBeadId   = sAccountHeroBeadId;
        Exp                 = nExp;
        Level               = nLevel;
        BeadId              = nBeadId;
        BeadRankId          = nBeadRankId;
    }

    public string AccountHeroBeadId
    {
        get;
        private set;
    }

    public int Exp
    {
        get;
        private set;
    }

    public int Level
    {
        get;
        private set;
    }

    public int BeadId
    {
        get;
        private set;
    }

    public int BeadRankId
    {
        get;
        private set;
    }
    public BeadLevel BeadLevel
    {
        // The lookup runs on every read and is not cached, so after SetLevel the next read finds
        // the row for the new level.
        get { return Config.instance.BeadLevelList.Find(bl =>
                                               bl.BeadId    == BeadId
                                            && bl.Level     == Level
                                            && bl.BeadRankId == BeadRankId); }
    }

    public void SetExp(int nValue)
    {
        Exp = nValue;
    }

    public void SetLevel(int nValue)
    {
        Level = nValue;
    }
}
