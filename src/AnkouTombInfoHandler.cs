/*
 * Forwards the AnkouTombInfo reply to the UI controller after deserializing it, but only when the
 * code is Success and the body is present. Failures are only logged.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombInfoHandler : PhotonOperationHandler
{
    private GameUIController _controller;
	
	public AnkouTombInfoHandler(GameUIController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AnkouTombInfo;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AnkouTombInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnCodes.Success)
        {
            // The key is read directly here; the check below skips deserializing when the stored
            // value is null.
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            if (rawBody != null)
            {
                AnkouTombInfoResponseBody body = Body.DeserializeRaw<AnkouTombInfoResponseBody>(rawBody);
                _controller.ResponseAnkouTombInfo(body);
            }
		}
	}
}
