/*
 * Request gives the slot number to extend; the reply returns dia.
 */
namespace ClientCommon.CommandBody
{
	public class ExtendInventorySlotCommandBody : Body
	{
		public int extendInventorySlotNo;
	}

	public class ExtendInventorySlotResponseBody : Body
	{
		public int dia;
	}
}
