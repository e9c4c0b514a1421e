/*
 * Handles the EQUIP_SKILL reply. The deserialized body goes to the controller on success, and any
 * other return code is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EquipSkillHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EquipSkillHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.EQUIP_SKILL; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EquipSkillHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // The BODY parameter is read only on success and must then be a byte array.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.EquipSkillResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEquipSkill(body);
        }
    }
}
