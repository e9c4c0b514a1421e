/*
 * Forwards the start event of a boss annihilation run to the controller, which spawns the boss and
 * starts the dungeon UI. Unlike the other handlers, it keeps the controller in its own typed
 * field, so no cast is done and nothing is logged.
 */
using ClientCommon.ServerEventBody;

/// <summary>
/// BossAnnihilationStartEvent 클래스
/// 보스 섬멸전 시작
/// </summary>
public class BossAnnihilationStartEventHandler : PhotonEventHandler
{
    private BossAnnihilationController _controller;
    public BossAnnihilationStartEventHandler(BossAnnihilationController controller)
        : base(controller)
    {
        _controller = controller;
    }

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
        BossAnnihilationController controller = _controller;
        if (controller != null)
        {
            SEBBossAnnihilationStartEventBody body = ClientCommon.Body.DeserializeRaw<SEBBossAnnihilationStartEventBody>((byte[])eventData.Parameters[(byte)PhotonParameterCode.Data]);

            controller.ReceiveBossAnnihilationStartEvent(body);
        }
    }
}
