/*
 * Handles the server event that ends a boss annihilation run in success.
 * BossAnnihilationController registers it under the BossAnnihilationClear sub-code. It decodes the
 * event's Data parameter into a clear body, updates shared Config state and passes the body on to
 * the controller.
 */
using ClientCommon.ServerEventBody;

/// <summary>
/// BossAnnihilationClearEvent 클래스
/// 보스 섬멸전 클리어
/// </summary>
public class BossAnnihilationClearEventHandler : PhotonEventHandler
{
    public BossAnnihilationClearEventHandler(BossAnnihilationController controller)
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
        UnityEngine.Debug.Log("BossAnnihilationClearEventHandler :: " + eventData.Code);
        BossAnnihilationController controller = mController as BossAnnihilationController;
        if (controller != null)
        {
            // The Data parameter is cast straight to byte[], so the payload must be the raw
            // serialized clear body.
            SEBBossAnnihilationClearEventBody body = ClientCommon.Body.DeserializeRaw<SEBBossAnnihilationClearEventBody>((byte[])eventData.Parameters[(byte)PhotonParameterCode.Data]);

            // A main quest whose TargetContinentId is -9 is marked complete here, before the
            // controller shows the clear screen; any other quest is left as it is.
            if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -9)
            {
                Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
            }

            // PlayCount is raised on clear here and on failure in the fail handler.
            Config.instance.BossAnnihilation.PlayCount++;
            controller.ReceiveBossAnnihilationClearEvent(body);
        }
    }
}
