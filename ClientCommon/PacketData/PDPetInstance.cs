namespace ClientCommon.PacketData
{
	public class PDPetInstance
	{
	}
}
