/*
 * A dungeon's best record: player name, tradition, difficulty and a float play time.
 */
namespace ClientCommon.PacketData
{
	public class PDDungeonBestRecord
	{
		public float bestPlayTime;
		public string name;
		public int tradition;
		public int difficulty;
	}
}
