/*
 * Handles the fallen city clear event. It resets the per-day dungeon counts when the clear falls
 * on another day than the estimated server day, adds one fallen city play, then passes the clear
 * body to the controller.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;
using System;

public class FallenCityClearEventHandler : PhotonEventHandler
{
    public FallenCityClearEventHandler(FallenCityController controller) : base(controller)
	{
	}

	public override byte Code {
		get {
			return (byte) ClientEvent.CLIENT_EVENT_SERVER_EVENT;
		}
	}

    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

	public override void OnHandleEvent (EventData eventData)
	{
        // Server "now" is the synced server time plus the real seconds since that sync. For
        // example, synced at 23:59:50 at 100 s and read at 115 s gives 00:00:05 of the next day.
        DateTime curTime = Config.instance.GameConfig.ServerTime + TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        var controller = Controller as FallenCityController;
        if (controller != null)
        {
            var body = Body.DeserializeRaw<ServerEventBody.SEBFallenCityClearEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
            // The reset must come before AddPlayCount, so the play just finished is counted in the
            // new day.
            if (body.date != curTime.Date)
            {
                Config.instance.ResetDungeonCounts();
            }
            Config.instance.FallenCity.AddPlayCount();
            controller.ReceiveFallenCityClearEvent(body);
        }
    }
}
