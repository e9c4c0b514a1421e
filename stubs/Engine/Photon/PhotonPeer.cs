// Stand-in for the Photon client library (ExitGames.Client.Photon).
// A shell so that the parts written side by side can start; the Photon part fills it in.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class OperationRequest
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters;
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public short ReturnCode;
		public string DebugMessage;
		public Dictionary<byte, object> Parameters;
	}

	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters;
	}
}
