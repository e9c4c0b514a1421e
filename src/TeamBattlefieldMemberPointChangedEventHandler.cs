/*
 * Photon event handler for team battlefield member point changes. It logs the event, deserializes
 * the DATA parameter's bytes and passes the body to ReceiveTeamBattlefieldMemberPointChanged. When
 * Controller is not a TeamBattlefieldController, the event is neither logged nor forwarded.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class TeamBattlefieldMemberPointChangedEventHandler : PhotonEventHandler
{
	public TeamBattlefieldMemberPointChangedEventHandler(TeamBattlefieldController controller)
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
			Debug.Log("TeamBattlefieldMemberPointChangedEvent");
			SEBTeamBattlefieldMemberPointChangedEventBody body = (SEBTeamBattlefieldMemberPointChangedEventBody)Body.DeserializeRaw<SEBTeamBattlefieldMemberPointChangedEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);

			controller.ReceiveTeamBattlefieldMemberPointChanged(body);
		}
	}
}
