/*
 * Receives the reply to an abyss tower rankings request. Each reply's return code and debug
 * message are logged, and only code 0 goes further. In that case the CommandBodyData byte array is
 * deserialized into a rankings body, which the UI controller receives through its rankings
 * callback.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Body = ClientCommon.Body;

public class AbyssTowerRankingsHandler: PhotonOperationHandler
{
    private GameUIController _controller;

    public AbyssTowerRankingsHandler( GameUIController controller ) : base( null )
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse( OperationResponse response )
    {
        Debug.Log("AbyssTowerRankingsHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {   
            AbyssTowerRankingsResponseBody body = Body.DeserializeRaw<AbyssTowerRankingsResponseBody>( (byte[])response.Parameters[ (byte)ParameterKey.CommandBodyData ] );
            _controller.ResponseAbyssTowerRankings( body );
        }
        else
        {
        }
    }
}
