namespace ClientCommon.PacketData
{
	public class PDGuildBattlefieldCamp
	{
		public string name;
		public int id;
	}
}
