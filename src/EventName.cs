/// <summary>
/// The new server events by their tab in the new server popup; the cashback event is the last.
/// </summary>
public enum EventName
{
	LEVELUP_MASTER_EVENT = 0,
	BOSS_SLAYER_EVENT = 1,
	CHARGE_MASTER_EVENT = 2,
	CONSUME_MASTER_EVENT = 3,
	SUPER_CASHBACK_EVENT = 4,
}
