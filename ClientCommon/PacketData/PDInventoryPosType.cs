namespace ClientCommon.PacketData
{
	/// <summary>Equipped gear slots the client tells apart by number.</summary>
	public enum PDInventoryPosType
	{
		vehicle = 12,
	}
}
