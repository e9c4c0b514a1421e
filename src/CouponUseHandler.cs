/// <summary>
/// Turns a coupon use reply into a toast. Code 0 shows one localized message, codes 101 to 103
/// share another, and any other code shows nothing.
/// </summary>
public class CouponUseHandler : PhotonOperationHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CouponUseHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CouponUseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// No response body is read for any code.
		switch (response.ReturnCode)
		{
		case 0:
			_controller.DisplayToastMessage(Config.instance.Dic["A33_TXT_003"]);
			break;
		case 101:
		case 102:
		case 103:
			_controller.DisplayToastMessage(Config.instance.Dic["A33_TXT_002"]);
			break;
		}
	}
}
