/*
 * Handles the failure event of a boss annihilation run. After decoding the Data parameter, it
 * raises Config.instance.BossAnnihilation.PlayCount, as the clear handler does. The controller
 * then revives dead heroes, adds fame and gold, and shows the fail window.
 */
using ClientCommon.ServerEventBody;

/// <summary>
/// BossAnnihilationFailEvent 클래스
/// 보스 섬멸전 실패
/// </summary>
public class BossAnnihilationFailEventHandler : PhotonEventHandler
{
    public BossAnnihilationFailEventHandler(BossAnnihilationController controller)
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
        UnityEngine.Debug.Log("BossAnnihilationFailEventHandler :: " + eventData.Code);
        BossAnnihilationController controller = mController as BossAnnihilationController;
        if (controller != null)
        {
            SEBBossAnnihilationFailEventBody body = ClientCommon.Body.DeserializeRaw<SEBBossAnnihilationFailEventBody>((byte[])eventData.Parameters[(byte)PhotonParameterCode.Data]);

            Config.instance.BossAnnihilation.PlayCount++;
            controller.ReceiveBossAnnihilationFailEvent(body);
        }
    }
}
