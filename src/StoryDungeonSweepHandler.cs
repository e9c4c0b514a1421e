using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the dungeon sweep reply. On success it updates the local daily counters before notifying
/// the controller.
/// </summary>
public class StoryDungeonSweepHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public StoryDungeonSweepHandler(GameUIController controller) : base(null)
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
        Debug.Log("StoryDungeonSweepHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.StoryDungeonSweepResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            // Server time is used instead of device time, so the day rollover matches the server's
            // day.
            System.DateTime now = Config.instance.GameConfig.GetCurrentServerTime();

            // If the reply's date differs from the server's current date, the counts are reset
            // first. The increment below then starts from the reset values.
            if (data.date != now.Date)
            {
                Config.instance.ResetDungeonCounts();
            }

            // Only daily-activity entries with object type 4 are counted. Each one gains exactly
            // one per sweep reply.
            var dungeonEntries = Config.instance.DailyActiveEntryList.FindAll(entry => entry.ObjectType == 4);

            for (int i = 0; i < dungeonEntries.Count; i++)
            {
                dungeonEntries[i].CurrentObjectCount = dungeonEntries[i].CurrentObjectCount + 1;
            }

            // The controller is called after the counters change, so it sees the updated values.
            _controller.ResponseStoryDungeonSweep(data);
        }
        else if (1 == response.ReturnCode)
        {
            // Return code 1, not 101, shows this handler's toast. Other failures are only logged.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A07_TXT_127"], 0, ToastPosition.Center);
        }
    }
}
