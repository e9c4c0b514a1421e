/*
 * Handles the server event that ends a Fallen City run: the exit body is read from event parameter
 * 1, and the game UI of the InGame view loads the scene of the continent the player returns to.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
public class FallenCityExitEventHandler : PhotonEventHandler
{
	public FallenCityExitEventHandler(FallenCityController controller) : base(controller) 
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
        // Extract params    
		FallenCityController controller = _controller as FallenCityController;
		if (controller != null) 
		{
            ClientCommon.ServerEventBody.SEBFallenCityExitEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBFallenCityExitEventBody>((byte[])eventData.Parameters[(byte)1]);
			// Continent 0 means Town; any other id gets two-digit padding from the "0#" format, so
			// 3 gives Region_03 and 12 gives Region_12.
			string levelName = (body.continentId == 0) ? "Town" : ("Region_" + body.continentId.ToString("0#"));
            string lastLocation = (body.continentId == 0) ? "Town" : "Region";

            (controller.ControlledView as InGame).gameUI.StartCoroutine("LoadScene", levelName);
		}
	}
}
