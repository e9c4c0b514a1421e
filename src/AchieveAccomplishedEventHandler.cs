/*
 * Reacts to a pushed server event announcing an accomplished achievement. Each event is logged by
 * its code, and the byte array at parameter key 1 is deserialized into the event body. That body
 * goes straight to the UI controller; there is no return code to check.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class AchieveAccomplishedEventHandler: PhotonEventHandler
{
    private GameUIController _controller;

    public AchieveAccomplishedEventHandler( GameUIController controller ) : base( null )
    {
        _controller = controller;
    }
    
    public override byte Code
    {
        get { return 0; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent( EventData eventData )
    {
        Debug.Log("AchieveAccomplishedEventHandler::OnHandleEvent : " + eventData.Code);
        
        SEBAchieveAccomplishedEventBody body = Body.DeserializeRaw<SEBAchieveAccomplishedEventBody>( (byte[])eventData.Parameters[ (byte)1 ] );
        _controller.EventAchieveAccomplishedEventHandler(body);
    }
}
