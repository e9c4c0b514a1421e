/*
 * Empty command; the response reports a member count, opened and finished flags, and two
 * PDBossAnnihilationBestRecord values, overall and the caller's.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class BossAnnihilationInfoCommandBody : Body
	{
	}

	public class BossAnnihilationInfoResponseBody : Body
	{
		public int memberCount;
		public bool isOpened;
		public bool isFinished;
		public PDBossAnnihilationBestRecord bestRecord;
		public PDBossAnnihilationBestRecord myBestRecord;
	}
}
