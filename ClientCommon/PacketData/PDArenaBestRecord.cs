/*
 * Arena best record holding only a name and a point score.
 */
namespace ClientCommon.PacketData
{
	public class PDArenaBestRecord
	{
		public string name;
		public int point;
	}
}
