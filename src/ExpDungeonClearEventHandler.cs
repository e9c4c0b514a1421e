/*
 * Handles the dungeon-clear event: it reads parameter 1, marks the selected character's main quest
 * objective complete when that quest targets continent -6, then passes the body to
 * ReceiveClearDungeonEvent for revives, camera focus and the clear sequence.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ExpDungeonClearEventHandler : PhotonEventHandler
{
    public ExpDungeonClearEventHandler(ExpDungeonController controller)
        : base(controller)
    {
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("StoryDungeonClearEventHandler :: " + eventData.Code);
        ExpDungeonController expDungeonController = _controller as ExpDungeonController;

        if (expDungeonController != null)
        {
            SEBExpDungeonClearEventBody body = ClientCommon.Body.DeserializeRaw<SEBExpDungeonClearEventBody>((byte[])eventData.Parameters[1]);

            // The null check comes first, so a character with no main quest skips the target
            // comparison.
            if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -6)
            {
                Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
            }

            expDungeonController.ReceiveClearDungeonEvent(body);
        }
    }
}
