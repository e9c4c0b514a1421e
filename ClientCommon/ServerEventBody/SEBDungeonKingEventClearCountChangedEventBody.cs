/*
 * Holds the current clear count as a single int.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBDungeonKingEventClearCountChangedEventBody : Body
	{
		public int clearCount;
	}
}
