using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the story dungeon info reply. Only success updates the controller.
/// </summary>
public class StoryDungeonInfoHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public StoryDungeonInfoHandler(GameUIController controller) : base(null)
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
        Debug.Log("StoryDungeonInfoResponseBody::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // Parameter 2 is deserialized before the return code is checked.
        var data = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.StoryDungeonInfoResponseBody>((byte[])response.Parameters[(byte)2]);
        if (response.ReturnCode == 0)
        {
            _controller.ResponseStoryDungeonInfo(data);
        }
    }
}
