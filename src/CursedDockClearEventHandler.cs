/*
 * Handles the cursed dock clear event. It keeps the per-day dungeon counters current, adds one
 * cursed dock play, and then passes the clear body to the controller.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;
using System;

public class CursedDockClearEventHandler : PhotonEventHandler
{
    public CursedDockClearEventHandler(CursedDockController controller) : base(controller)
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
        // Estimates the server's current time as the synced server time plus the real seconds
        // elapsed since that sync. For example, a sync at 23:59:50 taken at 100 s, read again at
        // 115 s, gives 00:00:05 on the next day.
        DateTime curTime = Config.instance.GameConfig.ServerTime + TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        var controller = Controller as CursedDockController;
        if (controller != null)
        {
            var body = Body.DeserializeRaw<ServerEventBody.SEBCursedDockClearEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
            // When the clear is dated to a different day than the estimated server day, the daily
            // counts are reset before this play is added.
            if (body.date != curTime.Date)
            {
                Config.instance.ResetDungeonCounts();
            }
            Config.instance.CursedDock.AddCursedDockPlayCount();
            controller.ReceiveCursedDockClearEvent(body);
        }
    }
}
