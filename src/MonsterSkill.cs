/// <summary>
/// A skill of a monster: its range, area, timing, effects and sounds.
/// </summary>
public class MonsterSkill
{
	/// <summary>
	/// Copies the skill's table values into read-only properties. RemainCooltime is not set here,
	/// so a new skill starts at 0, which means usable now, until ResetMonsterSkill starts a
	/// cooldown.
	/// </summary>
	public MonsterSkill(int nMonsterSkillId, string sDescription, float fRange, float fCastRange, float fCoolTime, int nSkillType, int nAnchorType, int nAreaType, int nHitTarget, float fRadius, int nAngle, float fWidth, float fHeight, float fFactor, float fDuration, int nHitCount, float fHitDelay, string sProjectileEffect, float fProjectileRange, float fProjectileSpeed, string sCastEffect, string sSkillEffect, string sHitEffect, int nHitEffectHeight, string sCastSound, string sHitSound, float fAreaDistance)
	{
		MonsterSkillId = nMonsterSkillId;
		Description = sDescription;
		Range = fRange;
		CoolTime = fCoolTime;
		SkillType = nSkillType;
		AnchorType = nAnchorType;
		AreaType = nAreaType;
		HitTarget = nHitTarget;
		Radius = fRadius;
		Angle = nAngle;
		Width = fWidth;
		Height = fHeight;
		Duration = fDuration;
		HitCount = nHitCount;
		HitDelay = fHitDelay;
		ProjectileRange = fProjectileRange;
		AreaDistance = fAreaDistance;
	}

	public int MonsterSkillId { get; private set; }
	public string Description { get; private set; }
	public float Range { get; private set; }
	public float CoolTime { get; private set; }
	public int SkillType { get; private set; }
	public int AnchorType { get; private set; }
	public int AreaType { get; private set; }
	public int HitTarget { get; private set; }
	public float Radius { get; private set; }
	public int Angle { get; private set; }
	public float Width { get; private set; }
	public float Height { get; private set; }
	public float Duration { get; private set; }
	public int HitCount { get; private set; }
	public float HitDelay { get; private set; }
	public float ProjectileRange { get; private set; }
	public float AreaDistance { get; private set; }

	/// <summary>
	/// Seconds until the skill may be used again.
	/// </summary>
	public float RemainCooltime { get; private set; }

	/// <summary>
	/// Starts a full cooldown.
	/// </summary>
	public void ResetMonsterSkill()
	{
		// Sets the remaining time back to the full CoolTime. Calling it while a cooldown is
		// running restarts the cooldown rather than adding to it.
		RemainCooltime = CoolTime;
	}

	/// <summary>
	/// Counts the cooldown down by fSec elapsed seconds and never goes below zero. For example, 3
	/// remaining with fSec 0.5 gives 2.5, and 1.5 remaining with fSec 2 gives 0, not -0.5.
	/// </summary>
	public void UpdateRemainColTime(float fSec)
	{
		// When RemainCooltime equals fSec, the else branch is taken and the result is exactly 0f.
		RemainCooltime = RemainCooltime > fSec ? RemainCooltime - fSec : 0f;
	}
}
