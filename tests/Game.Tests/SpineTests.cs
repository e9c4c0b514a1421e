using System.Collections.Generic;

using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class SpineTests
{
    [Fact]
    public void PhotonRepliesAndEventsReachTheHandlersOfTheNewestController()
    {
        PhotonEngine.UseExistingOrCreateNewPhotonEngine(string.Empty, string.Empty);
        View view = new GameObject("View").AddComponent<View>();

        ViewController previous = new ViewController(view, 1);
        RecordingOperationHandler previousInfo = new RecordingOperationHandler();
        previous.AddOperationHandler(ClientCommandName.GuildInfo, previousInfo);

        ViewController controller = new ViewController(view, 1);
        RecordingOperationHandler info = new RecordingOperationHandler();
        RecordingOperationHandler exit = new RecordingOperationHandler();
        RecordingEventHandler chat = new RecordingEventHandler();
        controller.AddOperationHandler(ClientCommandName.GuildInfo, info);
        controller.AddOperationHandler(ClientCommandName.GuildExit, exit);
        controller.AddEventSubCodeHandler(ClientEventName.Chat, chat);

        IPhotonPeerListener engine = PhotonEngine.Instance;
        OperationResponse response = new OperationResponse
        {
            OperationCode = 0,
            Parameters = new Dictionary<byte, object> { { 0, (short)ClientCommandName.GuildInfo }, { 1, 0L }, { 2, new byte[0] } },
        };
        EventData eventData = new EventData
        {
            Code = 0,
            Parameters = new Dictionary<byte, object> { { 0, (short)ClientEventName.Chat }, { 1, new byte[0] } },
        };
        engine.OnOperationResponse(response);
        engine.OnEvent(eventData);

        Assert.Same(response, info.Received);
        Assert.Null(exit.Received);
        Assert.Null(previousInfo.Received);
        Assert.Same(eventData, chat.Received);
    }

    private sealed class RecordingOperationHandler : PhotonOperationHandler
    {
        public OperationResponse Received;

        public RecordingOperationHandler() : base(null) { }

        public override byte Code { get { return 0; } }

        public override void OnHandleResponse(OperationResponse response) { Received = response; }
    }

    private sealed class RecordingEventHandler : PhotonEventHandler
    {
        public EventData Received;

        public RecordingEventHandler() : base(null) { }

        public override byte Code { get { return 0; } }

        public override void OnHandleEvent(EventData eventData) { Received = eventData; }
    }
}
