/// <summary>
/// Animation callbacks for attack and skill moments, each given an int index.
/// </summary>
public interface IAnimationEventControl
{
	void AttackEvent( int nIdx );

	void SkillEvent( int nIdx );
}
