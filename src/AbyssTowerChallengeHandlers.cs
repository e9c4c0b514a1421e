/*
 * Routes the abyss tower's server traffic into AbyssTowerController. One operation handler covers
 * the challenge response, and three event handlers cover the clear, fail and start events. Each
 * handler reads the DETAIL_DATA parameter as a raw byte array, deserializes it into the matching
 * body type and passes the body to a single controller method. The controller registers all four
 * in its constructor, before it sends the challenge request.
 */
using ClientCommon;
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class AbyssTowerChallengeHandler : PhotonOperationHandler
{
    public AbyssTowerChallengeHandler(AbyssTowerController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("AbyssTowerChallengeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Only an OK return code is deserialized and forwarded. Any other code is only logged
        // above, so the controller never hears about a failed challenge.
        if (response.ReturnCode == ErrorCode.OK) 
        {
            // This is a direct cast, so a handler bound to a controller of another type throws
            // here instead of being skipped.
            AbyssTowerController controller = (AbyssTowerController)this._controller;
            AbyssTowerChallengeResponseBody body = Body.DeserializeRaw<AbyssTowerChallengeResponseBody> ((byte[])response.Parameters [Parameter.DETAIL_DATA]);
            controller.ReceiveAbyssTowerChallenge (body);
        }
    }
}

public class AbyssTowerClearEventHandler : PhotonEventHandler
{
    public AbyssTowerClearEventHandler(AbyssTowerController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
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
        // With the as-cast and the null check below, the event does nothing when the handler is
        // bound to a different controller type, instead of throwing.
        AbyssTowerController controller = this._controller as AbyssTowerController;

        if (controller != null)
        {
            // The parameter code is cast to byte to index the event parameters, while the
            // operation response above indexes with Parameter.DETAIL_DATA directly.
            SEBAbyssTowerClearEventBody body = Body.DeserializeRaw<SEBAbyssTowerClearEventBody> ((byte[])eventData.Parameters [(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
            controller.ReceiveAbyssTowerClearEvent(body);
        }
    }
}


public class AbyssTowerFailEventHandler : PhotonEventHandler
{
    public AbyssTowerFailEventHandler(AbyssTowerController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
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
        // Same as-cast guard as the clear handler: a mismatched controller makes the event a
        // no-op.
        AbyssTowerController controller = this._controller as AbyssTowerController;

        if (controller != null)
        {
            SEBAbyssTowerFailEventBody body = Body.DeserializeRaw<SEBAbyssTowerFailEventBody> ((byte[])eventData.Parameters [(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
            controller.ReceiveAbyssTowerFailEvent(body);
        }
    }
}



public class AbyssTowerStartEventHandler : PhotonEventHandler
{
    public AbyssTowerStartEventHandler(AbyssTowerController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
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
        // Same as-cast guard: a mismatched controller makes the event a no-op.
        AbyssTowerController controller = this._controller as AbyssTowerController;

        if (controller != null)
        {
            SEBAbyssTowerStartEventBody body = Body.DeserializeRaw<SEBAbyssTowerStartEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
            controller.ReceiveAbyssTowerStartEvent(body);
        }
    }
}
