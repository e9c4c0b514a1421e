/*
 * Forwards the outcome of an exit request to a GouthanMineController rather than a
 * GameUIController. On return code 0 it decodes the body from response parameter key 2, but only
 * when that parameter is not null, and passes on just its continentId and hp; failures are only
 * logged.
 */
using UnityEngine;

using ClientCommon;

public class GouthanMineExitHandler : PhotonOperationHandler
{
	private GouthanMineController _controller = null;

	public GouthanMineExitHandler(GouthanMineController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GouthanMineExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (byte)0)
		{
			if ((byte[])response.Parameters[2] != null)
			{
				ClientCommon.CommandBody.GouthanMineExitResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GouthanMineExitResponseBody>((byte[])response.Parameters[2]);
				_controller.HandleGouthanMineExit(body.continentId, body.hp);
			}
		}
		else
		{
		}
	}
}
