/// <summary>
/// The flight missions the map opens: the tomb and the cargo ship.
/// </summary>
public enum MissionType
{
	ANKOU = 1,
	CARGO = 2,
}
