/*
 * Handles the server event that takes the player out of the sky dungeon. It picks a scene name
 * from the event's continent id and starts the game UI's LoadScene coroutine with it.
 */
using ClientCommon;
using ExitGames.Client.Photon;

public class SkyDungeonExitEventHandler : PhotonEventHandler
{
    public SkyDungeonExitEventHandler(SkyDungeonController controller) :
        base(controller)
    {
    }

    public override byte Code
    {
        get
        {
            return 0;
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
        var sc = _controller as SkyDungeonController;

        if (sc != null)
        {
            var sebBody = Body.DeserializeRaw<ServerEventBody.SEBSkyDungeonExitEventBody>((byte[])eventData.Parameters[(byte)BodyKeys.EventData]);
            // Continent 0 maps to "Town", and other ids are padded to at least two digits, so 3
            // gives "Region_03" and 12 gives "Region_12".
            var levelName = sebBody.continentId == 0 ? "Town" : "Region_" + sebBody.continentId.ToString("0#");
            (sc.ControlledView as InGame).gameUI.StartCoroutine("LoadScene", levelName);
        }
    }
}
