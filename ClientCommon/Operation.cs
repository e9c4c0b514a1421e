namespace ClientCommon
{
	/// <summary>The Photon operation code of a command request, as some handlers give it as their code.</summary>
	public enum Operation : byte
	{
		SendCommand = (byte)OperationCode.CommandRequest,
	}
}
