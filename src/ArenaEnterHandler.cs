/*
 * Handles the reply to the enter request that ArenaController sends from its constructor. On
 * return code 0, parameter 2 is decoded and passed to ReceiveArenaEnter, and the character is
 * flagged IsTeleport when AutoBattleBaseSetting is on. Any other code sends the player back
 * through MovePrevScene.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;

public class ArenaEnterHandler : PhotonOperationHandler
{
    public ArenaEnterHandler(ArenaController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ArenaEnterHandler::OnHandleResponse : " + response.ReturnCode.ToString() + ":" +
                  response.DebugMessage);

        ArenaController controller = _controller as ArenaController;
        if (response.ReturnCode == 0)
        {
        ArenaEnterResponseBody body =
                ClientCommon.Body.DeserializeRaw<ArenaEnterResponseBody>(
                    (byte[])response.Parameters[2]);

            controller.ReceiveArenaEnter(body);

            if (Config.instance.GameConfig.AutoBattleBaseSetting)
            {
                Config.instance.SelectedPlayCharacter.IsTeleport = true;
            }
        }
        else
        {
            controller.MovePrevScene();
        }
    }
}
