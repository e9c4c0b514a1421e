namespace ClientCommon.PacketData
{
	public class PDDungeonBestRecord
	{
		public int tradition;
		public string name;
		public float bestPlayTime;
	}
}
