using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the potion auto-rate setting reply. The controller is notified whatever the return code,
/// and no body is read.
/// </summary>
public class PotionAutoRateBattleSettingHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public PotionAutoRateBattleSettingHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /**
     * 응답을 받으면 실행 된다.
     * */
    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Debug.Log("PotionAutoRateBattleSetting::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        _controller.ResponsePotionAutoRateBattleSetting();
    }
}
