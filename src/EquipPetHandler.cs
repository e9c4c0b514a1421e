/*
 * Handles the EQUIP_PET reply. It passes the deserialized body to the controller on success and
 * ignores every other return code apart from the log line.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EquipPetHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EquipPetHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.EQUIP_PET; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EquipPetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // A success reply must carry BODY as a byte array; the lookup is unguarded.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.EquipPetResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEquipPet(body);
        }
        else
        {

        }
    }
}
