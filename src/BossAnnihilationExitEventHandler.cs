/*
 * Handles the server event that removes the player from a boss annihilation map. It decodes the
 * Data parameter into an exit body. It then calls HandleBossAnnihilationExit on the static Inst
 * rather than on the bound controller, passing only continentId so the character's hp stays
 * unchanged.
 */
using ClientCommon.ServerEventBody;

/// <summary>
/// BossAnnihilationExitEvent 클래스
/// 보스 섬멸전 맵 나가기 이벤트
/// </summary>
public class BossAnnihilationExitEventHandler : PhotonEventHandler
{
    public BossAnnihilationExitEventHandler(BossAnnihilationController controller)
        : base(controller) {  }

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
        UnityEngine.Debug.Log("BossAnnihilationExitEventHandler :: " + eventData.Code);
        BossAnnihilationController controller = mController as BossAnnihilationController;
        if (controller != null)
        {
            SEBBossAnnihilationExitEventBody body = ClientCommon.Body.DeserializeRaw<SEBBossAnnihilationExitEventBody>((byte[])eventData.Parameters[(byte)PhotonParameterCode.Data]);

            // Inst is the last controller constructed; when it is null, the event is only logged
            // and no scene is loaded.
            if(BossAnnihilationController.Inst != null)
            {
                BossAnnihilationController.Inst.HandleBossAnnihilationExit(body.continentId);
            }
            else
            {
                UnityEngine.Debug.Log("Receive Failed : BossAnnihilationController is NULL");
            }            
        }
    }
}
