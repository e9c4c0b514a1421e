/*
 * Handles the reply to entering a trade ship. On success with a body, it first estimates the
 * current server time from the stored sync point. If the body's date matches today's server date,
 * it adds one to the local trade ship play count; otherwise it resets dungeon counts. It then
 * passes the body to the controller. A failure code or a missing body sends the controller back to
 * the previous scene.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;
using System;

public class TradeShipEnterHandler : PhotonOperationHandler
{
    private TradeShipController _controller;

    /// <summary>
    /// The controller is given to the base constructor as well as being stored for the callbacks.
    /// </summary>
    public TradeShipEnterHandler(TradeShipController controller) : base(controller)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ClientCommon.OperationCode.TradeShipEnter;
        }
    }

    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("TradeShipEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)Result.Success)
        {
            if ((byte[])response.Parameters[2] != null)
            {
                CommandBody.TradeShipEnterResponseBody body_deserialized_data = ClientCommon.Body.DeserializeRaw<CommandBody.TradeShipEnterResponseBody>((byte[])response.Parameters[2]);
                // This is the real time elapsed since the stored sync; a sync at 100 s with the
                // clock now at 160 s gives a 60 s span.
                TimeSpan timespan = TimeSpan.FromSeconds( Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup );
                // Adding that span to the server time recorded at sync gives an estimate of the
                // server's current time.
                DateTime current_server_time = Config.instance.GameConfig.ServerTime + timespan;
                // Counts are adjusted only when there is no main quest, or when its target
                // continent is not ContinentId.MainQuest.
                if (Config.instance.SelectedPlayCharacter.MainQuest == null || Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId != (int)ContinentId.MainQuest)
                {
                    // The body date is compared with the date part of the estimated server time: a
                    // match increments the play count, and a mismatch resets dungeon counts.
                    if (body_deserialized_data.date == current_server_time.Date)
                    {
                        Config.instance.TradeShip.AddTradeShipPlayCount();
                    }
                    else
                    {
                        Config.instance.ResetDungeonCounts();
                    }
                }

                // The controller receives the body only after the local counts have been adjusted.
                _controller.ReceiveTradeShipEnter(body_deserialized_data);
            }
            else
            {
                // A success with no body parameter is treated like a failure and leaves the trade
                // ship scene.
                _controller.MovePrevScene();
            }    
        }
        else
        {
            _controller.MovePrevScene();
        }
    }
}
