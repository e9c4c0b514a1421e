/// <summary>
/// Steps of a dungeon's setup sent to the log, as the other dungeons number them (0 to 100).
/// </summary>
public enum LOG_STATE
{
	LOAD_START = 0,
	BEFORE_ON_OPENVIEW = 20,
	LOAD_END = 40,
	LOAD_OBJECT_OR_DATA_DONE = 60,
	BEFORE_ON_CREATE = 80,
	LOAD_DONE = 100,
}
