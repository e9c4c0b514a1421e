// Stand-in for the Photon client library (ExitGames.Client.Photon): the messages and the value types they carry.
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

	public class Hashtable : Dictionary<object, object>
	{
	}
}
