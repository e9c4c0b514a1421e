/*
 * Handles the reply to the inventory-item divide command. Success passes the deserialized body to
 * the controller, return code 101 shows a centred toast, and any other code is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class DivideInventoryItemHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public DivideInventoryItemHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.DIVIDE_INVENTORY_ITEM; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("DivideInventoryItemHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // On success the BODY parameter must be present as a byte array; the indexer and cast are
        // unguarded.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.DivideInventoryItemResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseDivideInventoryItem(body);
        }
        else if (response.ReturnCode == 101)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}
