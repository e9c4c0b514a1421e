/*
 * Processes the reply carrying an account hero's cheer count. The response is always logged first.
 * On return code 0, the CommandBodyData parameter is cast to a byte array, deserialized into the
 * cheer count body and given to the UI controller; on any other code the controller is left
 * untouched.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Body = ClientCommon.Body;

public class AccountHeroCheerCountHandler: PhotonOperationHandler
{
    private GameUIController _controller;

    public AccountHeroCheerCountHandler( GameUIController controller ) : base( null )
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse( OperationResponse response )
    {
        Debug.Log("AccountHeroCheerCountHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {   
            AccountHeroCheerCountResponseBody body = Body.DeserializeRaw<AccountHeroCheerCountResponseBody>( (byte[])response.Parameters[ (byte)ParameterKey.CommandBodyData ] );
            _controller.ResponseAccountHeroCheerCount( body );
        }
        else
        {
        }
    }
}
