/*
 * Passes summoned monsters to the controller. The Data parameter is decoded into a summoned body,
 * whose monsters are spawned one by one through CreateMonster. The event is logged before the
 * controller check, so it is logged even when the bound controller is not a
 * BossAnnihilationController.
 */
using ClientCommon.ServerEventBody;

/// <summary>
/// BossAnnihilationSummonedEvent 클래스
/// 보스 섬멸전 지정 소환
/// </summary>
public class BossAnnihilationSummonedEventHandler : PhotonEventHandler
{
    public BossAnnihilationSummonedEventHandler(BossAnnihilationController controller)
        : base(controller) {}

    public override byte Code
    {
        get { return (byte)PhotonEventCode.BodyTypeEvent; }
    }

    public override int? SubCode
    {
        get { return base.SubCode; }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        BossAnnihilationController controller = mController as BossAnnihilationController;

        UnityEngine.Debug.Log("BossAnnihilationSummonedEventHandler :: " + eventData.Code);
        if (controller != null)
        {
            SEBBossAnnihilationSummonedEventBody body = ClientCommon.Body.DeserializeRaw<SEBBossAnnihilationSummonedEventBody>((byte[])eventData.Parameters[(byte)PhotonParameterCode.Data]);

            controller.ReceiveBossAnnihilationSummonedEvent(body);
        }
    }
}
