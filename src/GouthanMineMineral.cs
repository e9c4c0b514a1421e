/*
 * Read-only description of one mineral: its type and size codes, its gold, magic powder and dia
 * amounts, its mining and regeneration durations, and the range that mining uses. Every value is
 * set once in the constructor.
 */
using System;

public class GouthanMineMineral
{
    public int MineralId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; } 
    public int Type { get; private set; }
    public int Size { get; private set; }
    public int OwnGold { get; private set; }
    public int MagicPowder { get; private set; }
    public int OwnDia { get; private set; }
    public int MiningDuration { get; private set; }
    public int RegenDuration { get; private set; }
    public float MiningRange { get; private set; }
    
    public GouthanMineMineral(int nMineralId, string sName, string sNameKey, int nType, int nSize, int nOwnGold, int nMagicPowder, int nOwnDia, int nMiningDuration, int nRegenDuration, float fMiningRange)
    {
        MineralId = nMineralId;
        Name = sName;
        NameKey = sNameKey;
        // Overwrites the sName assigned two lines above with the text stored under sNameKey in
        // Config.instance.Dic, so the passed name is never kept.
        Name = Config.instance.Dic[sNameKey];
        Type = nType;
        Size = nSize;
        OwnGold = nOwnGold;
        MagicPowder = nMagicPowder;
        OwnDia = nOwnDia;
        MiningDuration = nMiningDuration;
        RegenDuration = nRegenDuration;
        MiningRange = fMiningRange;
    }
}
