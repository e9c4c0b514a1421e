/*
 * Handles the reply to an account hero gear info request by mapping return codes to UI controller
 * calls. The two not-found codes each get their own callback, success deserializes the gear body
 * and forwards it, and every other code stops after logging.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Body = ClientCommon.Body;

public class AccountHeroGearInfoHandler: PhotonOperationHandler
{
    private GameUIController _controller;

    public AccountHeroGearInfoHandler( GameUIController controller ) : base( null )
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

        // Code 101 reports a missing character and 102 a missing gear item; both return early, so
        // no body is read from the parameters.
        if (response.ReturnCode == 101)
        {
            _controller.NotFoundCharacter();
            return;
        }
        else if (response.ReturnCode == 102)
        {
            _controller.NotFoundGear();
            return;
        }

        // Only code 0 falls through to deserialization; any other code returns without reading a body.
        if (response.ReturnCode != 0)
        {
            return;
        }
        AccountHeroGearInfoResponseBody body = Body.DeserializeRaw<AccountHeroGearInfoResponseBody>( (byte[])response.Parameters[ (byte)ParameterKey.CommandBodyData ] );
        _controller.ResponseAccountHeroGearInfo( body );
    }
}
