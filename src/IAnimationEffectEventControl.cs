/// <summary>
/// Animation callbacks for effects, sounds and projectiles; skill effect and projectile events take
/// string indices, the others an int or nothing.
/// </summary>
public interface IAnimationEffectEventControl
{
	void AttackEffectEvent( int nIdx );

	void AttackSoundEvent( int nIdx );

	void AttackProjectileEvent( int nIdx );

	void SkillProjectileEvent( string sIdx );

	void SkillCastingEffectEvent( string sIdx );

	void SkillEffectEvent( string sIdx );

	void SkillSoundEvent( int nIdx );	

	void RunSoundEvent();
}
