/*
 * Checks the client's two network paths without the game's servers. An auth command is posted over
 * HTTP to a local `HttpListener` that answers once, and its reply is read. Photon replies and
 * events fed straight into the engine's listener are routed to the handlers registered on the most
 * recently created `ViewController`. `RunToEnd` pumps `EngineHost.Step` until the command raises
 * `Finished`, and `ServeOnce` answers a single request and returns its body.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using ClientCommon;
using ExitGames.Client.Photon;
using LitJson;
using UnityEngine;
using Xunit;

public class SpineTests
{
    [Fact]
    public async Task AuthCommandPostsItsContentAndItsResponseReadsTheReply()
    {
        int nPort;
        // Binding to port 0 lets the system pick a free port, which is released so the HTTP
        // listener can take it.
        using (TcpListener probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
        listener.Start();
        try
        {
            Config.instance.authServerApiUrl = "http://127.0.0.1:" + nPort + "/";
            PhotonEngine.UseExistingOrCreateNewPhotonEngine(string.Empty, string.Empty);
            // Serving is started before the command runs so that its single request finds a
            // waiting reply.
            Task<string> served = ServeOnce(listener, "{\"result\":0,\"userId\":\"u-7\",\"userSecret\":\"s-7\"}");
            CreateGoogleUserASCommand command = RunToEnd("g-1");
            // The request body is JSON, whose "cmd" names the command and which carries the Google
            // user id that was set.
            JsonData request = JsonMapper.ToObject(await served);
            Assert.Equal("CreateGoogleUser", (string)request["cmd"]);
            Assert.Equal("g-1", (string)request["googleUserId"]);
            Assert.True(command.isAllOK);
            Assert.Equal("u-7", ((CreateGoogleUserASResponse)command.response).userId);
            Assert.Equal("s-7", ((CreateGoogleUserASResponse)command.response).userSecret);
            // A refusal still arrives as a reply: the command ran, the response is not OK, and the
            // command's error carries the reply's message for the retry popup.
            served = ServeOnce(listener, "{\"result\":3,\"errMsg\":\"blocked\"}");
            command = RunToEnd("g-2");
            await served;
            // A `result` of 0 shows that the command itself completed.
            Assert.Equal(0, command.result);
            Assert.False(command.isAllOK);
            Assert.Equal(3, command.response.result);
            Assert.Equal("blocked", command.error.Message);
        }
        finally { listener.Close(); }
    }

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
        // Called through `IPhotonPeerListener`, as the Photon peer would call it.
        engine.OnOperationResponse(response);
        engine.OnEvent(eventData);
        // A reply to a command no handler of this scene is registered for is passed over.
        engine.OnOperationResponse(new OperationResponse
        {
            OperationCode = 0,
            Parameters = new Dictionary<byte, object> { { 0, (short)ClientCommandName.MailList }, { 1, 0L }, { 2, new byte[0] } },
        });

        Assert.Same(response, info.Received);
        // The exit handler is keyed to a different command name, so the guild info reply must not
        // reach it.
        Assert.Null(exit.Received);
        Assert.Null(previousInfo.Received);
        Assert.Same(eventData, chat.Received);
    }

    private static CreateGoogleUserASCommand RunToEnd(string sGoogleUserId)
    {
        CreateGoogleUserASCommand command = new CreateGoogleUserASCommand();
        command.googleUserId = sGoogleUserId;
        bool bFinished = false;
        command.Finished += (sender, e) => bFinished = true;
        command.Run();
        Stopwatch clock = Stopwatch.StartNew();
        // Steps the engine every 5 ms for up to 20 seconds; a timeout then fails on the assertion
        // below, not by hanging.
        while (!bFinished && clock.Elapsed < TimeSpan.FromSeconds(20)) { EngineHost.Step(); Thread.Sleep(5); }
        Assert.True(bFinished);
        return command;
    }

    private static async Task<string> ServeOnce(HttpListener listener, string sReply)
    {
        HttpListenerContext context = await listener.GetContextAsync();
        string sRequest;
        // The whole body is read before replying, and it is returned so the test can check what
        // was posted.
        using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) sRequest = reader.ReadToEnd();
        byte[] reply = Encoding.UTF8.GetBytes(sReply);
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(reply, 0, reply.Length);
        // Closing the response sends it and frees the listener for the next `ServeOnce`.
        context.Response.Close();
        return sRequest;
    }

    /// <summary>
    /// Stores the last response it is given so the test can compare it by reference.
    /// </summary>
    private sealed class RecordingOperationHandler : PhotonOperationHandler
    {
        public OperationResponse Received;

        public RecordingOperationHandler() : base(null) { }

        public override byte Code { get { return 0; } }

        public override void OnHandleResponse(OperationResponse response) { Received = response; }
    }

    /// <summary>
    /// Stores the last event it is given so the test can compare it by reference.
    /// </summary>
    private sealed class RecordingEventHandler : PhotonEventHandler
    {
        public EventData Received;

        public RecordingEventHandler() : base(null) { }

        public override byte Code { get { return 0; } }

        public override void OnHandleEvent(EventData eventData) { Received = eventData; }
    }
}
