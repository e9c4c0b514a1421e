/*
 * Handles the gear-equip reply. Success forwards the placed inventory slots to the controller,
 * return code 101 shows a centred toast, and other codes are only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EquipGearHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EquipGearHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.EQUIP_GEAR; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EquipGearHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.EquipGearResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            // Only placedInventorySlots reaches the controller; no other field of the response
            // body is passed on.
            _controller.ResponseEquipGear(body.placedInventorySlots);
        }
        else if (response.ReturnCode == 101)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}
