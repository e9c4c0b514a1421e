/*
 * Handles the cursed dock exit event for a party dungeon controller. It deserializes the exit
 * body, picks the destination scene from the continent id and starts the game UI's LoadScene
 * coroutine.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class CursedDockExitEventHandler : PhotonEventHandler
{
    public CursedDockExitEventHandler(PartyDungeonController controller) : base(controller)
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
		Debug.Log("SEBPartyDungeonExitEventBody");
		// The controlled view must be a PartyDungeon, or the cast before the scene load throws.
		var controller = Controller as PartyDungeonController;
		if (controller != null)
		{
			var body = Body.DeserializeRaw<ServerEventBody.SEBCursedDockExitEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBodyData]);
			// Continent 0 leads back to Town. Any other id is padded to at least two digits by
			// "0#", so 3 gives Region_03 and 12 gives Region_12.
			string sceneName = body.continentId == 0 ? "Town" : ("Region_" + body.continentId.ToString("0#"));
			string zoneType = body.continentId == 0 ? "Town" : "Region";

		    
			((PartyDungeon)controller.ControlledView).gameUI.StartCoroutine("LoadScene", (System.Object) sceneName);
		}
	}
}
