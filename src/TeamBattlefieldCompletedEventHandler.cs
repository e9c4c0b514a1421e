/*
 * Photon event handler for the team battlefield completed event. It deserializes the DATA
 * parameter's bytes and passes the body to ReceiveTeamBattlefieldCompleted. When Controller is not
 * a TeamBattlefieldController, nothing is deserialized or forwarded.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TeamBattlefieldCompletedEventHandler : PhotonEventHandler
{
	public TeamBattlefieldCompletedEventHandler(TeamBattlefieldController controller)
		: base(controller)
	{
	}

	public override byte Code
	{
		get { return (byte)ServerEventCode.GENERIC_EVENT; }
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
		TeamBattlefieldController controller = (Controller as TeamBattlefieldController);

		if (controller != null)
		{
			SEBTeamBattlefieldCompletedEventBody body = (SEBTeamBattlefieldCompletedEventBody)Body.DeserializeRaw<SEBTeamBattlefieldCompletedEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			controller.ReceiveTeamBattlefieldCompleted(body);
		}
	}
}
