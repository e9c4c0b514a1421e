/*
 * Handles the Secret Chamber clear event. It compares the clear's date with an estimate of the
 * current server date, resets the dungeon counts when the two differ, records one more Secret
 * Chamber play and then forwards the body to the controller.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;
using ClientCommon;

public class SecretChamberClearEventHandler : PhotonEventHandler
{

    public SecretChamberClearEventHandler(SecretChamberController controller)
        : base(controller)
    {

    }

    public override byte Code
    {
        get
        {
            return (byte)EventCode.ServerEvent;
        }
    }
    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
		// Stored server time plus the realtime elapsed since it was stored; if 45 s have elapsed,
		// 45 s are added.
		DateTime newServerTime = Config.instance.GameConfig.ServerTime 
			+ TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);

        SecretChamberController controller = _controller as SecretChamberController;

        if (controller != null)
        {
			ClientCommon.ServerEventBody.SEBSecretChamberClearEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberClearEventBody>((byte[])eventData.Parameters[(byte)1]);
			if(body.date != newServerTime.Date)
			{
				// The reset runs before AddPlayCount, so this clear is counted after the reset
				// rather than being wiped by it.
				Config.instance.ResetDungeonCounts();
			}
			Config.instance.SecretChamber.AddPlayCount();
			controller.ReceiveSecretChamberClearEvent(body);
        }
    }
}
