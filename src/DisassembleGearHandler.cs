/*
 * Turns the server's reply to the gear-disassembly command into UI updates: success hands the
 * magic powder result, the resulting items and the changed inventory slots to the controller, and
 * return code 101 shows a toast. The body is read before the return code is checked, so a reply
 * without a body reaches neither path.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class DisassembleGearHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public DisassembleGearHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.DISASSEMBLE_GEAR; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        // Logs the return code and the server's debug message for each reply, before any
        // branching.
        Debug.Log("DisassembleGearHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // Both checks must pass before anything else runs. A reply whose BODY key is absent or
        // holds null ends here silently, even when its return code is 101.
        if (response.Parameters.ContainsKey((byte)ParameterCode.BODY) && (byte[])response.Parameters[(byte)ParameterCode.BODY] != null)
        {
            var body = Body.DeserializeRaw<CommandBody.DisassembleGearResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            // Any return code other than success or 101 is deserialized and then dropped.
            if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
            {
                _controller.ResponseDisassembleGear(body.resultMagicPowder, body.resultItems, body.changedInventorySlots);
            }
            else if (response.ReturnCode == 101)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
            }
        }
    }
}
