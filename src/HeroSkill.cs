/*
 * Holds one hero skill's settings: required level, MP cost, cooldown, targeting shape, damage
 * factors, hit timing, projectile, effect and sound asset names, and an abnormal state. Every
 * property has a private setter, so values are fixed once the constructor runs. The display name
 * and description are resolved from localized text at construction rather than on each read.
 */
using System;

public class HeroSkill
{
	#region Properties

	public int HeroSkillId { get; private set; }

	public int HeroId { get; private set; }

	public string Name { get; private set; }

	public string NameKey { get; private set; }

	public string Description { get; private set; }

	public string DescriptionKey { get; private set; }

	public int RequiredHeroLevel { get; private set; }

	public float Range { get; private set; }

	public float CastRange { get; private set; }

	public int Mp { get; private set; }

	public int MpPerLevel { get; private set; }

	public float CoolTime { get; private set; }

	/// <summary>
	/// SkillType, AnchorType, AreaType and HitTarget are kept as raw ints; this class maps none of
	/// them to named values.
	/// </summary>
	public int SkillType { get; private set; }

	public int AnchorType { get; private set; }

	public int AreaType { get; private set; }

	public int HitTarget { get; private set; }

	public float Radius { get; private set; }

	public int Angle { get; private set; }

	public float Width { get; private set; }

	public float Height { get; private set; }

	public float Factor { get; private set; }

	public float FactorPerLevel { get; private set; }

	public float Duration { get; private set; }

	public int HitCount { get; private set; }

	public float HitDelay { get; private set; }

	public string ProjectileEffect { get; private set; }

	public float ProjectileRange { get; private set; }

	public float ProjectileSpeed { get; private set; }

	public string CastEffect { get; private set; }

	public string SkillEffect { get; private set; }

	public string HitEffect { get; private set; }

	public int HitEffectHeight { get; private set; }

	public string CastSound { get; private set; }

	public string HitSound { get; private set; }

	public bool Damaged { get; private set; }

	public AbnormalState AbnormalState { get; private set; }

	public float AreaDistance { get; private set; }

	public float Value1 { get; private set; }

	#endregion

	#region Constructors

	/// <summary>
	/// Most arguments are copied straight to the property of the same name. Many share a type (int,
	/// float or string), so a swapped pair compiles without error, and callers must keep the
	/// declared order.
	/// </summary>
	public HeroSkill(int nHeroSkillId, int nHeroId, string sName, string sNameKey, string sDescription, string sDescriptionKey, int nRequiredHeroLevel, 
		float fRange, float fCastRange, int nMp, int nMpPerLevel, float fCoolTime, int nSkillType, int nAnchorType, int nAreaType, 
		int nHitTarget, float fRadius, int nAngle, float fWidth, float fHeight, float fFactor, float fFactorPerLevel,
		float fDuration, int nHitCount, float fHitDelay, string sProjectileEffect, float fProjectileRange, float fProjectileSpeed,
		string sCastEffect, string sSkillEffect, string sHitEffect, int nHitEffectHeight, string sCastSound, string sHitSound, bool bDamaged, AbnormalState abnormalState, 
		float fAreaDistance, float fValue1)
	{
		HeroSkillId = nHeroSkillId;
		HeroId = nHeroId;
		NameKey = sNameKey;
		// Name and Description are looked up in Config.instance.Dic through their keys, so the
		// keys decide the text the skill shows.
		Name = Config.instance.Dic[sNameKey];
		DescriptionKey = sDescriptionKey;
		Description = Config.instance.Dic[sDescriptionKey];
		RequiredHeroLevel = nRequiredHeroLevel;
		Range = fRange;
		CastRange = fCastRange;
		Mp = nMp;
		MpPerLevel = nMpPerLevel;
		CoolTime = fCoolTime;
		SkillType = nSkillType;
		AnchorType = nAnchorType;
		AreaType = nAreaType;
		HitTarget = nHitTarget;
		Radius = fRadius;
		Angle = nAngle;
		Width = fWidth;
		Height = fHeight;
		Factor = fFactor;
		FactorPerLevel = fFactorPerLevel;
		Duration = fDuration;
		HitCount = nHitCount;
		HitDelay = fHitDelay;
		ProjectileEffect = sProjectileEffect;
		ProjectileRange = fProjectileRange;
		ProjectileSpeed = fProjectileSpeed;
		CastEffect = sCastEffect;
		SkillEffect = sSkillEffect;
		HitEffect = sHitEffect;
		HitEffectHeight = nHitEffectHeight;
		CastSound = sCastSound;
		HitSound = sHitSound;
		Damaged = bDamaged;
		AbnormalState = abnormalState;
		AreaDistance = fAreaDistance;
		Value1 = fValue1;
	}

	#endregion
}
