using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

/// <summary>
/// Passes a warehouse slot extension on; unlike the inventory extension, failures show no notice.
/// </summary>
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
        // Deserialized before the code check, so every reply must carry a body.
        var body = Body.DeserializeRaw<CommandBody.ExtendWarehouseSlotResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            _controller.ResponseExtendWarehouseSlot(body);
        }
    }
}
