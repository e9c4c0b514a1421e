/*
 * Processes a region's reply to a portal-entry operation. A payload under response parameter key 2
 * supplies the local hero, other heroes, monsters and drop objects to the region controller.
 * Without one, the controller receives only the local hero taken from the selected character in
 * Config.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class EnterRegionPortalHandler : PhotonOperationHandler
{
    public EnterRegionPortalHandler(RegionController controller) : base(controller) { }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EnterPortalHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        RegionController controller = Controller as RegionController;
        if ((byte[])response.Parameters[(byte)2] != null)
        {

            if(controller != null)
            {
                CommandBody.EnterPortalResponseBody responseBody = Body.DeserializeRaw<CommandBody.EnterPortalResponseBody>((byte[])response.Parameters[(byte)2]);
                // Unlike the town handler, monsters and drop objects are passed along with the
                // heroes.
                controller.ReceiveEnterPlayer(responseBody.myAccountHero, responseBody.accountHeroes, responseBody.monsters, responseBody.dropObjects);
            }   
        }
        else
        {
            controller.ReceiveEnterPlayer(Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero());
        }
    }
}
