/*
 * Boss annihilation best record: name, tradition and int damage.
 */
namespace ClientCommon.PacketData
{
	public class PDBossAnnihilationBestRecord
	{
		public int tradition;
		public string name;
		public int damage;
	}
}
