/*
 * Handles the reply to the DISASSEMBLE_PET command. On success it passes the deserialized body,
 * unchanged, to the controller; every other return code is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class DisassemblePetHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public DisassemblePetHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.DISASSEMBLE_PET; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("DisassemblePetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // The BODY lookup and byte-array cast run only on success, so a failure reply may omit the
        // body.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.DisassemblePetResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseDisassemblePet(body);
        }
        else
        {
        }
    }
}
