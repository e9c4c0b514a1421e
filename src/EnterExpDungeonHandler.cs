/*
 * Processes the server's reply to the enter-dungeon command. A non-null payload in parameter 2
 * updates the entry counts, marks the main quest in the UI and spawns the local hero through
 * ReceiveEnterPlayer; a null payload returns to the previous scene.
 */
using UnityEngine;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using System;

public class EnterExpDungeonHandler : PhotonOperationHandler
{
    public EnterExpDungeonHandler(ExpDungeonController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EnterExpDungeonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        ExpDungeonController expDungeonController = _controller as ExpDungeonController;

        if ((byte[])response.Parameters[2] != null)
        {
            // Estimates server time as the last synced ServerTime plus the real seconds since that
            // sync; synced at 100 s and now at 160 s, one minute is added.
            TimeSpan timeSpanDiff = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
            DateTime pvpTime = Config.instance.GameConfig.ServerTime + timeSpanDiff;

            if (expDungeonController != null)
            {
                ExpDungeonPlayResponseBody body = ClientCommon.Body.DeserializeRaw<ExpDungeonPlayResponseBody>((byte[])response.Parameters[2]);

                // If the play date matches the estimated server date the count is increased;
                // otherwise all dungeon counts are reset.
                if (body.date == pvpTime.Date)
                {
                    Config.instance.ExpDungeonList[0].UpdateExpDungeonCount();
                }
                else
                {
                    Config.instance.ResetDungeonCounts();
                }

                ((InGame)expDungeonController.ControlledView).gameUI.SetMainQuestComplete(-6);
                // Null is passed for the other heroes, so only the local hero's data goes to the
                // base controller.
                expDungeonController.ReceiveEnterPlayer(body.myAccountHero, null);

                // With auto battle enabled, the selected character is flagged to teleport.
                if (Config.instance.GameConfig.AutoBattleBaseSetting == true)
                    Config.instance.SelectedPlayCharacter.IsTeleport = true;
            }
        }
        else
        {
            expDungeonController.MovePrevScene();
        }
    }
}
