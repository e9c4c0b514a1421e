/*
 * Connects the training controller to the network layer with four handlers. Two take the operation
 * responses to enter and exit requests, and two take events the server pushes. Each reads the
 * DETAIL_DATA parameter as raw bytes, deserializes it with Body.DeserializeRaw into the matching
 * body type, and passes it to one ActualTrainingController method, which does the real work.
 * Response handlers log every reply and act only when ReturnCode is ErrorCode.OK. Event handlers
 * skip the event when the stored controller is not an ActualTrainingController.
 */
using ClientCommon;
using UnityEngine;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

/// <summary>
/// Handles the training enter response; a code other than OK is only logged.
/// </summary>
public class ActualTrainingEnterHandler : PhotonOperationHandler
{
    public ActualTrainingEnterHandler(ActualTrainingController controller) : base(controller)
    {
    }

    public override byte Code
    {
        // All four handlers report code 0.
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ActualTrainingEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == ErrorCode.OK)
        {
            ActualTrainingController controller = this._controller as ActualTrainingController;
            // The body bytes sit under Parameter.DETAIL_DATA, and the cast to byte[] throws if the
            // parameter holds another type.
            ActualTrainingEnterResponseBody body = Body.DeserializeRaw<ActualTrainingEnterResponseBody>((byte[])response.Parameters[Parameter.DETAIL_DATA]);
            controller.ReceiveAcutalTrainingEnter(body);
        }
    }
}

/// <summary>
/// Handles the training exit response; the scene is left only on OK.
/// </summary>
public class ActualTrainingExitHandler : PhotonOperationHandler
{
    public ActualTrainingExitHandler(ActualTrainingController controller) : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ActualTrainingExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == ErrorCode.OK)
        {
            ActualTrainingController controller = this._controller as ActualTrainingController;
            // Same decoding as the enter response, with the exit body type.
            ActualTrainingExitResponseBody body = Body.DeserializeRaw<ActualTrainingExitResponseBody>((byte[])response.Parameters[Parameter.DETAIL_DATA]);
            controller.ReceiveActualTrainingExit(body);
        }
    }
}

/// <summary>
/// Handles the date-change event, which refreshes the remaining time, turn and date shown in the
/// UI.
/// </summary>
public class ActualTrainingDateChange : PhotonEventHandler
{
    public ActualTrainingDateChange(ActualTrainingController controller)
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
            // Passes the base sub-code through unchanged; the override adds no filtering of its
            // own.
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        ActualTrainingController controller = this._controller as ActualTrainingController;

        // With a missing controller or one of another type, the event is dropped instead of
        // throwing.
        if (controller != null)
        {
            // Events key the payload by ClientCommon.ParameterCode.DETAIL_DATA cast to byte, while
            // the responses above use Parameter.DETAIL_DATA.
            SEBActualTrainingDateChangeEventBody body = Body.DeserializeRaw<SEBActualTrainingDateChangeEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
            controller.ReceiveActualTrainingDateChangeEvent(body);
        }
    }
}

/// <summary>
/// Handles the server-sent training exit, which ends the run without a client request.
/// </summary>
public class ActualTrainingExitEventHandler : PhotonEventHandler
{
    public ActualTrainingExitEventHandler(ActualTrainingController controller)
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
            // Passes the base sub-code through unchanged, as in the date-change handler.
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        ActualTrainingController controller = this._controller as ActualTrainingController;

        if (controller != null)
        {
            // Same decoding as the date-change event, with the exit body type.
            SEBActualTrainingExitEventBody body = Body.DeserializeRaw<SEBActualTrainingExitEventBody>((byte[])eventData.Parameters[(byte)ClientCommon.ParameterCode.DETAIL_DATA]);
            controller.ReceiveActualTrainingExitEvent(body);
        }
    }
}
