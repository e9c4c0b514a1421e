/*
 * Handles the reply to the Fallen City start command. It refills the shared monster list from the
 * reply body, may mark the main quest objective complete and, with auto battle enabled, flags the
 * character as teleporting. It loads no scene itself.
 */
using UnityEngine;
using System;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class FallenCityStartHandler : PhotonOperationHandler
{
    FallenCityController _controller = null;

    public FallenCityStartHandler(FallenCityController controller)
        : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)Operation.SendCommand; }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("FallenCityStartHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// The gate is whether the reply carries a body, not its return code.
		if (response.Parameters[(byte)ParameterCode.Body] != null) {
			DateTime newServerTime = Config.instance.GameConfig.ServerTime 
				+ TimeSpan.FromSeconds (Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);

			if (_controller != null) {
				FallenCityStartResponseBody body = Body.DeserializeRaw<FallenCityStartResponseBody>((byte[])response.Parameters [(byte)ParameterCode.Body]);

				// The list is cleared before it is filled, so monsters from an earlier run never
				// remain in it.
				Config.instance.FallenCity.MonsterList.Clear();

				// A main quest whose TargetContinentId is -10 counts as done once this reply
				// arrives.
				if(Config.instance.SelectedPlayCharacter.MainQuest != null 
					&& Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -10)						
				{
					Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
				}

				// Copies the monsters one by one in reply order.
				for (int i = 0; i < body.monsters.Length; ++i)
					Config.instance.FallenCity.MonsterList.Add (body.monsters [i]);

				if(Config.instance.GameConfig.AutoBattleBaseSetting)
				{
					Config.instance.SelectedPlayCharacter.IsTeleport = true;
				}
			}
        }
    }
}
