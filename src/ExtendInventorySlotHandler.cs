/*
 * Handles the inventory slot extension reply. Success forwards the body to the controller, return
 * code 101 shows a centred toast, and every other code is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class ExtendInventorySlotHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public ExtendInventorySlotHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.EXTEND_INVENTORY_SLOT; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ExtendInventorySlotHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // A success reply must carry BODY as a byte array; nothing checks for its absence.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.ExtendInventorySlotResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseExtendInventorySlot(body);
        }
        else if (response.ReturnCode == 101)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}
