namespace ClientCommon.PacketData
{
	public class PDMonsterDamage
	{
		public int accountHeroId;
		public string name;
		public int damage;
		public System.DateTime updateTime;
	}
}
