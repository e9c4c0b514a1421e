/// <summary>
/// Three actor states; Idle is declared first, so it is the default value.
/// </summary>
public enum ActorState
{
	Idle,
	Move,
	Attack,
}
