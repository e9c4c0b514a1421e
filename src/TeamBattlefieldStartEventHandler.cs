/*
 * Photon event handler for the team battlefield start event. It deserializes the DATA parameter's
 * bytes and hands the body to ReceiveTeamBattlefieldStart, which sets up the teams and member
 * list. Events reaching a handler whose Controller is not a TeamBattlefieldController are ignored.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TeamBattlefieldStartEventHandler : PhotonEventHandler
{
	public TeamBattlefieldStartEventHandler(TeamBattlefieldController controller)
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
			SEBTeamBattlefieldStartEventBody body = (SEBTeamBattlefieldStartEventBody)Body.DeserializeRaw<SEBTeamBattlefieldStartEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			controller.ReceiveTeamBattlefieldStart(body);
		}
	}
}
