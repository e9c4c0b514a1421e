/*
 * Handles entering the AnkouTomb dungeon. A Success reply with a body updates the daily play count
 * kept in Config and passes the body to AnkouTombController; a failure code or a null body sends
 * the player back to the previous scene. Current server time is estimated from the last known
 * server time plus real time elapsed since.
 */
using UnityEngine;
using System;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AnkouTombEnterHandler : PhotonOperationHandler
{
	private AnkouTombController _controller;
	
	/// <summary>
	/// Unlike the other handlers here, this one hands its controller to the base constructor.
	/// </summary>
	public AnkouTombEnterHandler(AnkouTombController controller) : base(controller)
	{
		_controller = controller;
	}
	
	override public byte Code
	{
		get
		{
			return (byte)OperationCode.AnkouTombEnter;
		}
	}
	
	override public void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("AnkouTombEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (short)ReturnCodes.Success)
		{
            byte[] rawBody = (byte[])response.Parameters[(byte)ParameterCode.RawBody];
            if (rawBody != null)
            {
                AnkouTombEnterResponseBody body = Body.DeserializeRaw<AnkouTombEnterResponseBody>(rawBody);

                // Real seconds since the stored startup mark; stored at 100 s and now 160 s gives
                // 60 s.
                TimeSpan timePassedFromStart = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
                // Adds that span to the stored server time, so a stored 10:00:00 becomes 10:01:00
                // in that example.
                DateTime now = Config.instance.GameConfig.ServerTime + timePassedFromStart;
                // Counts change only when there is no main quest or the main quest targets another
                // continent than the AnkouTomb dungeon.
                if (Config.instance.SelectedPlayCharacter.MainQuest == null || Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId != (int)ContinentID.DUNGEON_ANKOUTOMB)
                {
                    // Same calendar day as the entry date in the body adds one play; a different
                    // day resets the dungeon counts instead.
                    if (body.date == now.Date)
                    {
                        Config.instance.AnkouTomb.AddAnkouTombPlayCount();
                    }
                    else
                    {
                        Config.instance.ResetDungeonCounts();
                    }
                }

                _controller.ReceiveAnkouTombEnter(body);
            }
            else
            {
                // 입장 불가
                _controller.MovePrevScene();
            }
		}
        else
		{
            // 입장 불가
            _controller.MovePrevScene();
        }
	}
}
