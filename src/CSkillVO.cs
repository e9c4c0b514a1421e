/*
 * Holds one skill level's data taken from constructor arguments: cooldown, MP cost, range, factor
 * values, hit area shape, projectile settings, and effect and sound names. Two string codes are
 * turned into booleans at construction. Level, cooldown, MP cost, range and AbleTime stay writable
 * after creation, while the remaining values are fixed.
 */
using UnityEngine;

public class CSkillVO
{
    public CSkillVO(int nSkillNo, int nSkillAttributeNo, int nSkillLevel, float fCoolTime, int nMpCunsume, int nRange, 
        string sAttribute, string sFactorAttribute, float fFactor, int nIncrease, int nCount, float fTerm, float fDelay, float fDuration,
        string sTargetType, string sRangeType, float fRadius, float fWidth, float fHeight, int nDegree, 
        string sProjectie, float fProjectileSpeed, string sPenetration, float fProjectileDuration, 
        string sProjectileEffectName, string sSkillEffectName, string sHitEffectName, string sSkillSoundName, string sHitSoundName)
    {
        SkillNo = nSkillNo;
        SkillAttributeNo = nSkillAttributeNo;
        SkillLevel = nSkillLevel;
        CoolTime = fCoolTime;
        MpCunsume = nMpCunsume;
        Range = nRange;
        Attribute = sAttribute;
        FactorAttribute = sFactorAttribute;
        Factor = fFactor;
        Increase = nIncrease;
        Count = nCount;
        Term = fTerm;
        Delay = fDelay;
        Duration = fDuration;
        TargetType = sTargetType;
        RangeType = sRangeType;
        Radius = fRadius;
        Width = fWidth;
        Height = fHeight;
        Degree = nDegree;
        // Projectie is true only for the exact, case-sensitive string "M"; any other value,
        // including null or "m", gives false.
        Projectie = sProjectie == "M" ? true : false;
        ProjectileSpeed = fProjectileSpeed;
        // Penetration likewise is true only when sPenetration is exactly "P".
        Penetration = sPenetration == "P" ? true : false;
        ProjectileDuration = fProjectileDuration;
        ProjectileEffectName = sProjectileEffectName;
        SkillEffectName = sSkillEffectName;
        HitEffectName = sHitEffectName;
        SkillSoundName = sSkillSoundName;
        HitSoundName = sHitSoundName;
    }

    /// <summary>
    /// NameKey and Name are not set by the constructor, so they stay null until a caller assigns
    /// them.
    /// </summary>
    public string NameKey { get; set; }

    public string Name { get; set; }

    public int SkillNo { get; private set; }

    public int SkillAttributeNo { get; private set; }

    /// <summary>
    /// SkillLevel, CoolTime, MpCunsume and Range have public setters, unlike the neighbouring
    /// values, so they can be changed after construction.
    /// </summary>
    public int SkillLevel { get; set; }

    public float CoolTime { get; set; }

    public int MpCunsume { get; set; }

    public int Range { get; set; }

    public string Attribute { get; private set; }

    public string FactorAttribute { get; private set; }

    public float Factor { get; private set; }

    public int Increase { get; private set; }

    public int Count { get; private set; }

    public float Term { get; private set; }

    public float Delay { get; private set; }

    public float Duration { get; private set; }

    public string TargetType { get; private set; }

    public string RangeType { get; private set; }

    public float Radius { get; private set; }

    public float Width { get; private set; }

    public float Height { get; private set; }

    public int Degree { get; private set; }

    public bool Projectie { get; private set; }

    public float ProjectileSpeed { get; private set; }

    public bool Penetration { get; private set; }

    public float ProjectileDuration { get; private set; }

    public string ProjectileEffectName { get; private set; }

    private Transform trnfProjectileEffect { get; set; }

    public string SkillCastingEffectName { get; private set; }

    private Transform trnfSkillCastingEffect { get; set; }

    public string SkillEffectName { get; private set; }

    private Transform trnfSkillEffect { get; set; }

    public string HitEffectName { get; private set; }

    private Transform trnfHitEffect { get; set; }

    public string SkillSoundName { get; private set; }

    public string HitSoundName { get; private set; }

    /// <summary>
    /// Public field with no initializer, so it starts at 0f; the constructor never sets it.
    /// </summary>
    public float AbleTime;
}
