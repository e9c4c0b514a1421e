/*
 * Handles the reply to assigning stat points and, on return code 0, pushes the new stat values
 * into the controller. The else branch is empty, so failures leave the stats as they were.
 */
using UnityEngine;
using DG.Tweening;

public class SetStatHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SetStatHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /**
     * 응답을 받으면 실행 된다.
     * */
    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("SetStatHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == 0)
        {
            var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.SetStatResponseBody>((byte[])response.Parameters[(byte)2]);
            // The four stat values and the remaining stat points are passed field by field, with a
            // fixed -1 as the last argument.
            _controller.UpdateCharacterStats(data.statStrength, data.statAgility, data.statStamina, data.statIntelligence, data.statPoint, -1);
        }
        else
        {

        }
    }
}
