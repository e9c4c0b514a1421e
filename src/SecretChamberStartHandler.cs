/*
 * Handles the reply to the Secret Chamber start command. On an OK code it may mark the main quest
 * objective complete and, with auto battle enabled, flags the character as teleporting. The reply
 * body is not read, and no scene is loaded here.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;
using System;

public class SecretChamberStartHandler : PhotonOperationHandler
{
    private SecretChamberController _controller = null;

    public SecretChamberStartHandler(SecretChamberController controller)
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
        Debug.Log("SecretChamberStartResponseBody :: " + response.ReturnCode + " :: " + response.DebugMessage);
        // Non-OK replies stop after the log line, and nothing else changes.
        if (response.ReturnCode == (short)ReturnCode.OK)
        {
			DateTime newServerTime = Config.instance.GameConfig.ServerTime 
				+ TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
			
			if (_controller != null)
            {
				// A main quest whose TargetContinentId is -10 is marked complete by this reply.
				if(Config.instance.SelectedPlayCharacter.MainQuest != null
				   && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -10)
				{
					Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
				}

				// Teleport is flagged only while the auto battle base setting is on.
				if(Config.instance.GameConfig.AutoBattleBaseSetting)
				{
					Config.instance.SelectedPlayCharacter.IsTeleport = true;
				}                   
            }
        }
    }
}
