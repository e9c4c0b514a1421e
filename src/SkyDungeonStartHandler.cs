/*
 * Handles the reply to a sky dungeon start request. On an OK return code it stores the new fp and
 * refreshes it on the controller, may mark a main quest objective complete, and may set the
 * teleport flag. On any other code it passes the return code to the controller's error handling.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class SkyDungeonStartHandler : PhotonOperationHandler
{
    private SkyDungeonController _controller;

    public SkyDungeonStartHandler(SkyDungeonController controller) :
        base(controller)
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

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("SkyDungeonStartResponseBody :: " + response.ReturnCode + " :: " + response.DebugMessage);

        if (response.ReturnCode == (int)ReturnCodes.OK)
        {
            var body = Body.DeserializeRaw<CommandBody.SkyDungeonStartResponseBody>((byte[])response.Parameters[(byte)BodyKeys.ReturnValue]);

            // The body is deserialized even without a controller, but the character is only
            // updated when a controller was given.
            if (_controller != null)
            {
                Config.instance.SelectedPlayCharacter.Fp = body.fp;
                _controller.SetFP();

                // Only a main quest whose target continent id is -10 is marked completed, and a
                // null main quest is skipped.
                if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -10)
                {
                    Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
                }

                // IsTeleport is set only when the auto-battle base setting is on; otherwise it
                // keeps its current value.
                if (Config.instance.GameConfig.AutoBattleBaseSetting)
                {
                    Config.instance.SelectedPlayCharacter.IsTeleport = true;
                }
            }
        }
        else
        {
            _controller.ResponseError(response.ReturnCode);
        }
    }
}
