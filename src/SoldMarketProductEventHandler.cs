using UnityEngine;
using Core.Data;
using DG.Tweening;

/// <summary>
/// Handles a server-pushed event rather than an operation reply. It notifies the controller that a
/// market product sold.
/// </summary>
public class SoldMarketProductEventHandler : PhotonEventHandler
{
    private GameUIController _controller;

    public SoldMarketProductEventHandler(GameUIController controller) : base(null)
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

    public override int? SubCode
    {
        get
        {
            // The sub-code comes from the base class unchanged.
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
        Debug.Log("SoldMarketProductEventHandler::OnHandleEvent : " + eventData.Code);

        // No event payload is read. The controller is only told that a sale happened.
        _controller.EventSoldMarketProduct();
    }
}
