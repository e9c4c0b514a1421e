using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles the small-potion preference setting reply. It does nothing beyond logging, on success or
/// failure.
/// </summary>
public class SmallPotionPreferenceBattleSettingHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    public SmallPotionPreferenceBattleSettingHandler(GameUIController controller) : base(null)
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
        Debug.Log("SmallPotionPreferenceBattleSettingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == 0)
        {
            
        }
    }
}
