namespace ClientCommon
{
	/// <summary>How a hero holds a monster, sent with a monster ownership command and its change event.</summary>
	public enum MonsterOwnerType
	{
		None = 0,
		ControllerReturnSpot = 1,
		TargetAttack = 2,
		TargetPlayer = 3,
		Controlled = 4,
		PlayerHero = 5,
	}
}
