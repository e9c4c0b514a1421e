/*
 * Handles giving up the AnkouTomb dungeon: a successful reply refreshes the hero, leaves the
 * dungeon for the returned continent, then opens the training-fail popup with the rewards. It
 * works with AnkouTombController and reaches the in-game UI by casting the controller's view to
 * InGame.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombAbandonHandler : PhotonOperationHandler
{
	private AnkouTombController _controller;
	
	public AnkouTombAbandonHandler(AnkouTombController controller) : base(null)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AnkouTombAbandon;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AnkouTombAbandonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// A missing RawBody key yields null, so a reply without a body is ignored even when its
		// code is Success.
		byte[] rawBody = response.Parameters.ContainsKey((byte)ParameterCode.RawBody) ? (byte[])response.Parameters[(byte)ParameterCode.RawBody] : null;
		if (rawBody != null)
		{
			if (response.ReturnCode == (short)ReturnCodes.Success)
			{
				AnkouTombAbandonResponseBody body = Body.DeserializeRaw<AnkouTombAbandonResponseBody>(rawBody);

				((InGame)_controller.ControlledView).gameUI.UpdateAccountHero(body.myAccountHero);
				// The hero is refreshed first, then the exit to body.continentId runs, and the
				// popup opened last shows the exp, gold and point from the same body.
				_controller.HandleAnkouTombExit(body.continentId);
				((InGame)_controller.ControlledView).gameUI.OpenTrainingFailPopup(body.rewardExp, body.rewardOwnGold, body.point, Config.instance.Dic["A28_TXT_047"]);
			}
		}
	}
}
