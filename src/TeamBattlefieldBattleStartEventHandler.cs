/*
 * Photon event handler that turns a team battlefield battle-start event into a call on
 * TeamBattlefieldController. It deserializes the bytes in the DATA parameter into the event body
 * and forwards it. If Controller is not a TeamBattlefieldController, the event is dropped without
 * deserializing.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TeamBattlefieldBattleStartEventHandler : PhotonEventHandler
{
	public TeamBattlefieldBattleStartEventHandler(TeamBattlefieldController controller)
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
			SEBTeamBattlefieldBattleStartEventBody body = (SEBTeamBattlefieldBattleStartEventBody)Body.DeserializeRaw<SEBTeamBattlefieldBattleStartEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			controller.ReceiveTeamBattlefieldBattleStart(body);
		}
	}
}
