/// <summary>
/// Monster animation callbacks; the attack casting, hit and projectile events and the death effect
/// take no argument, while the attack effect and skill events take an int index.
/// </summary>
public interface IMonsterAnimationEvent
{
	void AttackCastingEvent();

	void AttackEvent();

	void AttackProjectileEvent();

	void AttackEffectEvent( int nIdx );

	void DeadEffectEvent();

	void SkillCastingEffectEvent( int nIdx );

	void SkillEffectEvent( int nIdx );

	void SkillTargetEffectEvent( int nIdx );

	void SkillHitEvent( int nIdx );

	void SkillProjectileEvent( int nIdx );
}
