/*
 * Handles the warehouse slot extension reply. On success the deserialized body goes to the
 * controller; failure codes show nothing and are only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class ExtendWarehouseSlotHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public ExtendWarehouseSlotHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.EXTEND_WAREHOUSE_SLOT; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ExtendWarehouseSlotHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // The BODY parameter is required on success, since it is indexed and cast without a check.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.ExtendWarehouseSlotResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseExtendWarehouseSlot(body);
        }
    }
}
