/*
 * Acknowledges an account preferences setting request. The response is logged, and on return code
 * 0 the UI controller is notified with no arguments, since this reply carries no body to
 * deserialize; other codes produce no callback.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Body = ClientCommon.Body;

public class AccountPreferencesSettingHandler: PhotonOperationHandler
{
    private GameUIController _controller;

    public AccountPreferencesSettingHandler( GameUIController controller ) : base( null )
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse( OperationResponse response )
    {
        Debug.Log("AccountPreferencesSettingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {        
            _controller.ResponseAccountPreferencesSetting();
        }
    }
}
