/*
 * One system message argument: a type int and a string value.
 */
namespace ClientCommon.PacketData
{
	public class PDSystemMessageValue
	{
		public int type;
		public string value;
	}
}
