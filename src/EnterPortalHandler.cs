/*
 * Processes the town's reply to a portal-entry operation. When response parameter key 2 holds a
 * payload, it is deserialized and the arena statue, the guild battlefield statue and all heroes
 * are created through the town controller. Without a payload, only the local hero, built from the
 * selected character in Config, is entered.
 */
using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

public class EnterPortalHandler : PhotonOperationHandler
{
    public EnterPortalHandler(TownController controller) : base(controller) {}

    public override byte Code
    {
        get { return 0; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EnterPortalHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        TownController controller = Controller as TownController;
        if ((byte[])response.Parameters[(byte)2] != null)
        {
            if(controller != null)
            {
                CommandBody.EnterPortalResponseBody responseBody = Body.DeserializeRaw<CommandBody.EnterPortalResponseBody>((byte[])response.Parameters[(byte)2]);

                // Statues are created before heroes are entered.
                controller.CreateArenaStatue(responseBody.arenaStatue);
                controller.CreateGuildBattlefieldStatue(responseBody.guildBattlefieldStatue);
                controller.ReceiveEnterPlayer(responseBody.myAccountHero, responseBody.accountHeroes);
            }   
        }
        else
        {
            if(controller != null)
            {
                // No other heroes or statues are known in this branch, so only the local hero
                // appears.
                controller.ReceiveEnterPlayer(Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero());
            }   
        }
    }
}
