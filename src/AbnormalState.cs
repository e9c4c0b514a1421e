/*
 * Holds one fixed definition of an abnormal state, set once through the constructor and read
 * elsewhere. AccountHeroSkill reads its Duration, Factor and FactorPerLevel to build skill
 * descriptions and to start its duration timer.
 */
using ClientCommon.PacketData;
using System;
using UnityEngine;

public class AbnormalState
{
    public int AbnormalStateId { get; private set; }      
    public int Type { get; private set; }                 
    public bool IsCasterOverlap { get; private set; }     
    public bool IsOtherOverlap { get; private set; }      

    public int BuffType { get; private set; }
    /// <summary>
    /// Factor is the base magnitude. AccountHeroSkill adds FactorPerLevel once for each skill level
    /// above 1 and multiplies by 100 for display, so Factor 0.2 with FactorPerLevel 0.05 shows 30
    /// at level 3.
    /// </summary>
    public float Factor { get; private set; }
    public float FactorPerLevel { get; private set; }
    public float Duration { get; private set; }
    public int HitCount { get; private set; }
    public string Effect { get; private set; }
    public int EffectHeight { get; private set; }
    public string Sound { get; private set; }
    public bool ResetEnabled { get; private set; }
    public int Value1 { get; private set; }



    public AbnormalState(int nAbnormalStateId, int nType, bool bCasterOverlap, bool bOtherOverlap, int nBuffType, float fFactor, float fFactorPerLevel, float fDuration, int nHitCount, string sEffect, int nEffectHeight, string sSound, bool bResetEnabled, int nValue1)
    {
        AbnormalStateId = nAbnormalStateId;
        Type = nType;
        IsCasterOverlap = bCasterOverlap;
        IsOtherOverlap = bOtherOverlap;
        BuffType = nBuffType;
        Factor = fFactor;
        FactorPerLevel = fFactorPerLevel;
        Duration = fDuration;
        HitCount = nHitCount;
        Effect = sEffect;
        EffectHeight = nEffectHeight;
        Sound = sSound;
        ResetEnabled = bResetEnabled;
        Value1 = nValue1;
    }
}
