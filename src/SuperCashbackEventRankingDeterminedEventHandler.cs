/*
 * Reacts to the server's ranking-determined event for the super cashback event. The DATA parameter
 * is deserialized into an SEBSuperCashbackEventRankingDeterminedEventBody, and three of its values
 * are handed to the controller as separate arguments.
 */
using ClientCommon;
using UnityEngine;
using ExitGames.Client.Photon;

public class SuperCashbackEventRankingDeterminedEventHandler : PhotonEventHandler
{
    GameUIController _controller;

    public SuperCashbackEventRankingDeterminedEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.EventCode.SuperCashbackEventRankingDetermined;
        }
    }
    
    /// <summary>
    /// Returns the base class's SubCode unchanged.
    /// </summary>
    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("SuperCashbackEventRankingDeterminedEvent::OnHandleEvent : " + eventData.Code);

        ClientCommon.ServerEventBody.SEBSuperCashbackEventRankingDeterminedEventBody serverEventBody
                = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSuperCashbackEventRankingDeterminedEventBody>((byte[])eventData.Parameters[(byte)ParameterKey.DATA]);
        // Only entryId, ranking and cashbackBonusUnOwnDia reach the controller, in that order; the
        // body object itself is not passed on.
        _controller.EventSuperCashbackEventRankingDetermined(serverEventBody.entryId, serverEventBody.ranking, serverEventBody.cashbackBonusUnOwnDia);
    }
}
