/*
 * Photon handlers for town operation responses and server events. Each handler casts its
 * controller to TownController and does nothing when the cast fails. Handlers that carry data
 * deserialize a byte array from the response or event parameters into a body type and pass it to
 * the matching TownController method. The exit handler resets the town's objects, the revival
 * handler rebuilds both statues and the player list, and the story dungeon handler only logs the
 * result.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

public class ExitTownHandler : PhotonOperationHandler
{
    public ExitTownHandler(TownController controller) : base(controller) { }

    /// <summary>
    /// The operation code the controller's handler table uses to route this response.
    /// </summary>
    public override byte Code { get { return (byte)ClientCommon.OperationCode.ExitTown; } }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("ExitTownHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        TownController handler = controller as TownController;
        if(handler != null)
        {
            // ExitTownEvent logs and resets the town's objects.
            handler.ExitTownEvent();
        }
    }
}

public class GuildBattlefieldStatueChangeEventHandler : PhotonEventHandler
{
    public GuildBattlefieldStatueChangeEventHandler(TownController controller) : base(controller){ }

    public override byte Code { get { return (byte)ClientCommon.EventCode.ServerEvent; } }

    /// <summary>
    /// Every server event shares the ServerEvent code; the subcode comes from the base class, and
    /// the controller registers this handler under ArenaStatue's sibling name
    /// GuildBattlefieldStatueChangeEvent.
    /// </summary>
    public override int? SubCode { get { return base.SubCode; } }

    public override void OnHandleEvent(EventData eventData)
    {
        TownController handler = controller as TownController;
        if(handler != null)
        {
            // The event body is a raw serialized byte array stored under ReturnParam.
            SEBGuildBattlefieldStatueChangeEventBody data = ClientCommon.Body.DeserializeRaw<SEBGuildBattlefieldStatueChangeEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.ReturnParam]);
            handler.ReceiveGuildBattlefieldStatueChange(data);
        }
    }
}

public class StoryDungeonExitGameHandler : PhotonOperationHandler
{
    public StoryDungeonExitGameHandler(TownController controller) : base(controller) { }

    public override byte Code { get { return (byte)ClientCommon.OperationCode.StoryDungeonExitGame; } }

    public override void OnHandleResponse(OperationResponse response)
    {
        // Only logs the return code and message; nothing else is done with this response.
        Debug.Log("StoryDungeonExitGameHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
    }
}

public class TownRevivalHandler : PhotonOperationHandler
{
    public TownRevivalHandler(TownController controller) : base(controller) { }

    public override byte Code { get { return (byte)ClientCommon.OperationCode.TownRevival; } }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("TownRevivalHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        TownController handler = controller as TownController;

        // The body is deserialized only when the serialized response body parameter is non-null.
        if(response.Parameters[(byte)ParameterCode.SerializedResponseBody] != null)
        {
            if (handler != null)
            {
                TownRevivalResponseBody data = Body.DeserializeRaw<TownRevivalResponseBody>((byte[])response.Parameters[(byte)ParameterCode.SerializedResponseBody]);
                // Both statues are rebuilt before the players enter; a null statue in the body
                // makes its Create call return early.
                handler.CreateArenaStatue(data.arenaStatue);
                handler.CreateGuildBattlefieldStatue(data.guildBattlefieldStatue);
                // The revived hero and the other heroes are passed on, with null for the last two
                // arguments.
                handler.ReceiveEnterPlayer(data.myAccountHero, data.accountHeroes, null, null);
            }
        }
    }
}
