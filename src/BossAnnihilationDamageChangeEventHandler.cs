/*
 * Receives a damage update for one hero during a boss annihilation run. It reads the raw Data
 * parameter into a damage-change body and hands it to BossAnnihilationController, which updates
 * that hero's damage and time in the participant list. Nothing happens when the bound controller
 * is not a BossAnnihilationController.
 */
using ClientCommon.ServerEventBody;

/// <summary>
/// BossAnnihilationDamageChangeEvent 클래스
/// 보스 섬멸전 데미지 갱신 이벤트
/// </summary>
public class BossAnnihilationDamageChangeEventHandler : PhotonEventHandler
{
    public BossAnnihilationDamageChangeEventHandler(BossAnnihilationController controller)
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
        UnityEngine.Debug.Log("BossAnnihilationDamageChangeEventHandler :: " + eventData.Code);

        BossAnnihilationController controller = mController as BossAnnihilationController;
        if (controller != null)
        {
            SEBBossAnnihilationDamageChangeEventBody body = ClientCommon.Body.DeserializeRaw<SEBBossAnnihilationDamageChangeEventBody>((byte[])eventData.Parameters[(byte)PhotonParameterCode.Data]);
            
            controller.ReceiveBossAnnihilationDamageChangeEvent(body);
        }
    }
}
