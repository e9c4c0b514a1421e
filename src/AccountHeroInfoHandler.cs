/*
 * Handles the account hero info reply. Return code 0 deserializes the CommandBodyData bytes into a
 * hero info body for the UI controller, code 101 tells the controller the character was not found,
 * and any other code is only logged.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Body = ClientCommon.Body;

public class AccountHeroInfoHandler: PhotonOperationHandler
{
    private GameUIController _controller;

    public AccountHeroInfoHandler( GameUIController controller ) : base( null )
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse( OperationResponse response )
    {
        Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {   
            AccountHeroInfoResponseBody body = Body.DeserializeRaw<AccountHeroInfoResponseBody>( (byte[])response.Parameters[ (byte)ParameterKey.CommandBodyData ] );
            _controller.ResponseAccountHeroInfo( body );
        }
        else if (response.ReturnCode == 101)
        {
            _controller.NotFoundCharacter();
        }
    }
}
