/*
 * Handles the server event that ends a Secret Chamber visit: the exit body is read from event
 * parameter 1, and the game UI of the InGame view loads the scene of the continent being returned
 * to.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;

public class SecretChamberExitEventHandler : PhotonEventHandler
{
	public SecretChamberExitEventHandler(SecretChamberController controller) : base(controller) 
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
		SecretChamberController controller = _controller as SecretChamberController;
        
		if (controller != null) 
		{
            ClientCommon.ServerEventBody.SEBSecretChamberExitEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberExitEventBody>((byte[])eventData.Parameters[(byte)1]);
			// Continent 0 loads Town; other ids are padded to two digits by "0#", so 7 gives
			// Region_07.
			string levelName = (body.continentId == 0) ? "Town" : ("Region_" + body.continentId.ToString("0#"));
            string lastLocation = (body.continentId == 0) ? "Town" : "Region";
            (controller.ControlledView as InGame).gameUI.StartCoroutine("LoadScene", levelName);
		}
	}
}
