namespace ClientCommon.PacketData
{
	public class PDMonsterDamage
	{
	}
}
