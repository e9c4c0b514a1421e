/*
 * Turns Photon server replies and pushed server events into calls on a shared GameUIController,
 * one small handler class per operation or event. Operation handlers match a reply by
 * OperationCode, read the raw bytes under ParameterCode.Body into the operation's response type
 * and pass it to the controller. Event handlers all share EventCode.SEB and are told apart by an
 * EBGame SubCode, reading their bytes under ParameterCode.EventBody instead. Failed replies are
 * handled per handler: some are dropped, some show a toast or alert through the controller's
 * _view, some pass null to the controller, and party handlers turn return codes into
 * PartyException numbers. Each handler's only state is the controller given to its constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using DG.Tweening;
using CommonLitJson = global::LitJson;

// LevelUpPackageEvent

/*
 LevelUpPackageEvent – 레벨업 패키지 이벤트 관련
*/
public class LevelUpPackageEventRewardReceiveHandler : PhotonOperationHandler
{
	/// <summary>
	/// Controller that every handler in this file reports to; it is set once in the constructor,
	/// and its _view is also used directly for popups, toasts and the loading indicator.
	/// </summary>
	private GameUIController _controller;
	/// <summary>
	/// The base constructor receives null; the handler relies only on the controller passed here.
	/// </summary>
	public LevelUpPackageEventRewardReceiveHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	/// <summary>
	/// Pairs this handler with replies to the LevelUpPackageEventRewardReceive operation; each
	/// operation handler below pairs one OperationCode with one controller method in the same way.
	/// </summary>
	public override byte Code { get { return (byte)OperationCode.LevelUpPackageEventRewardReceive; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		// Every reply is logged with its return code and debug message before any branching, so
		// failed calls also leave a trace.
		Debug.Log("LevelUpPackageEventRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			// The Body parameter arrives as raw bytes, so it is cast to byte[] and deserialized
			// into the response type; this only happens on success, so failed replies never touch
			// Body here.
			LevelUpPackageEventRewardReceiveResponseBody body = Body.DeserializeRaw<LevelUpPackageEventRewardReceiveResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			_controller.ReceiveLevelUpPackageEventRewardReceive(body);
		}
        else
        {
            // Each listed failure closes the special event popup; PackageNotFound and the two
            // package-full or not-found cases also show an alert with a confirm button, and any
            // unlisted return code skips the switch entirely.
            switch (response.ReturnCode)
            {
                case (int)ReturnCode.PackageDateOut:
                    // A PackageDateOut reply closes the popup without showing any message.
                    _controller._view.CloseSpecialEventPopup();
                    break;
                case (int)ReturnCode.PackageNotFound:                   // 해당 패키지가 존재하지 않거나 비활성화 상태입니다.
                    _controller._view.Alert(Config.instance.Dic["A35_TXT_051"], Config.instance.Dic["A03_BTN_011"], null);
                    _controller._view.CloseSpecialEventPopup();
                    break;
                case (int)ReturnCode.EventPackageFull:                  // 보상을 받을 수 있는 갯수가 부족합니다. Package.EventParticipationNotifyFull;
                    // EventPackageFull and EventPackageNotFound show the same text key, so the
                    // player cannot tell these two failures apart.
                    _controller._view.Alert(Config.instance.Dic["A35_TXT_050"], Config.instance.Dic["A03_BTN_011"], null);
                    _controller._view.CloseSpecialEventPopup();
                    break;
                case (int)ReturnCode.EventPackageNotFound:              // 참여한 이벤트 보상을 찾지못한 경우 Package.EventParticipationNotFoundReward;
                    _controller._view.Alert(Config.instance.Dic["A35_TXT_050"], Config.instance.Dic["A03_BTN_011"], null);
                    _controller._view.CloseSpecialEventPopup();
                    break;
            }
            // Runs for every non-success code, listed or not, so the controller always learns the
            // request ended; null is its signal that no reward body exists.
            _controller.ReceiveLevelUpPackageEventRewardReceive(null);
        }
        // Reached on both success and failure, so the loading indicator is cleared whatever the
        // server answered.
        _controller._view.SetLoading(false, true);
	}
}
// LevelUpPet

/*
 LevelUpPet – 펫 레벨 업 요청
*/
public class LevelUpPetHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public LevelUpPetHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.LevelUpPet; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("LevelUpPetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Only success reaches the controller; a failed pet level-up is logged and otherwise
		// ignored, with no message and no null callback.
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			LevelUpPetResponseBody body = Body.DeserializeRaw<LevelUpPetResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			_controller.ResponseLevelUpPet(body);
		}
	}
}
// LevelUpSkill

/*
 LevelUpSkill – 스킬 레벨 업 요청
*/
public class LevelUpSkillHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public LevelUpSkillHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.LevelUpSkill; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("LevelUpSkillHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// The body is deserialized before the return code is checked, so this runs for every
		// reply, but the body is only handed on when the call succeeded.
		LevelUpSkillResponseBody body = Body.DeserializeRaw<LevelUpSkillResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			_controller.ResponseLevelUpSkill(body);
		}
        else if (response.ReturnCode == (int)ReturnCode.NotLearned)
        {
            // A NotLearned reply shows a centred toast; other failure codes produce only the log
            // line above.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
	}
}
// LimitedProductMasterInfo

/*
 LimitedProductMasterInfo – 한정 판매 마스터 정보 요청
*/
public class LimitedProductMasterInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public LimitedProductMasterInfoHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.LimitedProductMasterInfo; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("LimitedProductMasterInfo::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// As with skills, the body is read for every reply but reaches the controller only on
		// success; failures give no callback.
		LimitedProductMasterInfoResponseBody body = Body.DeserializeRaw<LimitedProductMasterInfoResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			_controller.ResponseLimitedProductMasterInfo(body);
		}
	}
}
// LoginUiReady

/*
 LoginUiReady - 초기화 완료
*/
public class LoginUIHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public LoginUIHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.LoginUIReady; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("LoginUIHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Success lets the controller carry on; any other return code ends the session by
		// disconnecting the Photon engine, so a failed LoginUIReady cannot leave the client
		// half-initialised.
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			_controller.ResponseLoginUIHandler();
		}
		else
		{
			PhotonEngine.Instance.Disconnect();
		}
	}
}
// LootingBattleSetting

/*
 LootingBattleSetting – 약탈전 설정 요청
*/
public class LootingBattleSettingHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public LootingBattleSettingHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.LootingBattleSetting; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("LootingBattleSettingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			// The reply carries no body that this handler reads; the controller is only told that
			// the setting call succeeded.
			_controller.ResponseLootingBattleSetting();
		}
	}
}

// LuckyBagAcquiredEvent

/*
 LuckyBagAcquiredEvent – 럭키백 획득 이벤트
*/
public class LuckyBagAcquiredEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	public LuckyBagAcquiredEventHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	/// <summary>
	/// Every server event in this file shares the SEB event code, so this value alone cannot pick a
	/// handler.
	/// </summary>
	public override byte Code { get { return (byte)EventCode.SEB; } }
	/// <summary>
	/// The EBGame sub code tells this event apart from the other SEB events; the byte value is
	/// widened to int? to match the property type.
	/// </summary>
	public override int? SubCode { get { return (byte?)EBGame.LuckyBagAcquiredEvent; } }

	public override void OnHandleEvent(EventData eventData)
	{
		// Event payloads sit under ParameterCode.EventBody rather than ParameterCode.Body used by
		// operation replies.
		SEBLuckyBagAcquiredEventBody body = Body.DeserializeRaw<SEBLuckyBagAcquiredEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
        // No return code exists for pushed events, so the body is forwarded unconditionally.
        _controller.ReceiveLuckyBagAcquired(body);
	}
}
// LuckyBagEventRewardReceive

/*
 LuckyBagEventRewardReceive – 럭키백 이벤트 보상 수령
*/
public class LuckyBagEventRewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public LuckyBagEventRewardReceiveHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.LuckyBagEventRewardReceive; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("LuckyBagEventRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			// On success the decoded reward body goes to the same controller method that also
			// receives null on failure below.
			LuckyBagEventRewardReceiveResponseBody body = Body.DeserializeRaw<LuckyBagEventRewardReceiveResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			_controller.ReceiveLuckyBagEventRewardReceive(body);
		}
		else
		{
            // Failure codes are checked in turn; PackageDateOut only closes the popup, the two
            // notify cases close it and add a toast, NotifyAlready does nothing visible, and
            // NotifyFull shows a toast but leaves the popup open.
            switch (response.ReturnCode)
            {
                case (int)ReturnCode.PackageDateOut:                    // 해당 이벤트가 진행중에 있지 않습니다. Package.PackageDateOut
                     _controller._view.CloseSpecialEventPopup();
                    break;
                case (int)ReturnCode.EventParticipationNotify:          // 이벤트 참여 상태이지만 보상 메일을 받지 못한 경우 Package.EventParticipationNotify;
                     _controller._view.CloseSpecialEventPopup();
                    // This case reuses the A22_TXT_039 toast key that the skill, magic powder and
                    // mail handlers also show.
                    _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
                    break;
                case (int)ReturnCode.EventParticipationLessNotify:      // 이벤트 참여시 조건 레벨이 낮은 경우 Package.EventParticipationLessNotify;
                     _controller._view.CloseSpecialEventPopup();
                    _controller._view.DisplayToastMessage(Config.instance.Dic["A35_TXT_009"], 0, ToastPosition.Center);
                    break;
                // Deliberately silent: no popup change and no toast, though the null callback
                // below still runs.
                case (int)ReturnCode.EventParticipationNotifyAlready:   // 이벤트에 참여한 적이 없는 사용자 Package.EventParticipationNotifyAlready;
                    // 이벤트에 참여한 적이 없는 사용자 이므로 보상을 받을 수 없다. 
                    break;
                case (int)ReturnCode.EventParticipationNotifyFull:      // 보상을 받을 수 있는 갯수가 부족합니다. Package.EventParticipationNotifyFull;
                    // Unlike the other toast cases, the special event popup stays open here.
                    _controller._view.DisplayToastMessage(Config.instance.Dic["A35_TXT_008"], 0, ToastPosition.Center);
                    break;
            }
            // Runs for every non-success code, including ones not listed, so the controller always
            // gets a null result after a failure.
            _controller.ReceiveLuckyBagEventRewardReceive(null);
		}
        // Placed after both branches so the loading indicator is cleared on success and on
        // failure.
        _controller._view.SetLoading(false, true);
	}
}
// LuckybagEventInfo

/*
 LuckybagEventInfo – 럭키백 이벤트 정보
*/
public class LuckybagEventInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public LuckybagEventInfoHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.LuckybagEventInfo; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("LuckybagEventInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			LuckyBagEventInfoResponseBody body = Body.DeserializeRaw<LuckyBagEventInfoResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// The controller receives the decoded event info on success.
			_controller.ResponseLuckybagEventInfo(body);
		}
		else
		{
			// A failed info request still calls the controller, with null, so it can handle the
			// missing data instead of waiting for a reply.
			_controller.ResponseLuckybagEventInfo(null);
		}
	}
}
// MagicPowderExchangeProductBuyCountList

/*
 MagicPowderExchangeProductBuyCountList – 마법의 가루 교환 상품 구매 수량 조회 요청
*/
public class MagicPowderExchangeProductBuyCountListHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MagicPowderExchangeProductBuyCountListHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MagicPowderExchangeProductBuyCountList; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MagicPowderExchangeProductBuyCountList::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			MagicPowderExchangeProductBuyCountListResponseBody body = Body.DeserializeRaw<MagicPowderExchangeProductBuyCountListResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// Only successful replies are forwarded; a failure gives no callback.
			_controller.ResponseMagicPowderMagicPowderExchangeProductBuyCountList(body);
		}
	}
}
// MagicPowderExchangeProductBuy

/*
 MagicPowderExchangeProductBuy – 마법의 가루 교환 상품 구매 요청
*/
public class MagicPowderExchangeProductBuyHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MagicPowderExchangeProductBuyHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MagicPowderExchangeProductBuy; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("magicPowderExchangeProductBuy::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			MagicPowderExchangeProductBuyResponseBody body = Body.DeserializeRaw<MagicPowderExchangeProductBuyResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
            // The return code is passed along with the body, so the controller gets the same
            // two-argument call on success and on the generic failure path.
            _controller.ResponseMagicPowderExchangeProductBuy(body, response.ReturnCode);
		}
        else if (response.ReturnCode == (int)ReturnCode.NotInsertedInventory)
        {
            // A NotInsertedInventory reply only shows a toast; the controller is not called for
            // this code.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
        else
        {
            // Every other failure reaches the controller with a null body and the raw return code,
            // leaving it to decide what to show.
            _controller.ResponseMagicPowderExchangeProductBuy(null, response.ReturnCode);
        }
	}
}
// MailDelete

/*
 MailDelete – 메일 삭제 요청
*/
public class MailDeleteHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MailDeleteHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MailDelete; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MailDeleteHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			// Deletion gives the controller no body; it is only told that the delete succeeded,
			// and failures are dropped.
			_controller.ResponseDeleteMail();
		}
	}
}
// MailInfo

/*
 MailInfo – 메일 정보 요청
*/
public class MailInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MailInfoHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MailInfo; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MailInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// The body is deserialized for every reply before the success check, but only passed on
		// when the call succeeded.
		MailInfoResponseBody body = Body.DeserializeRaw<MailInfoResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			_controller.ResponseMailInfo(body);
		}
	}
}
// MailList

/*
 MailList – 메일 목록 요청
*/
public class MailListHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MailListHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MailList; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MailListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Same order as the mail info handler: decode first, forward only on success.
		MailListResponseBody body = Body.DeserializeRaw<MailListResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			_controller.ResponseMailList(body);
		}
	}
}
// MailReceive

/*
 MailReceive – 메일 수령 요청
*/
public class MailReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MailReceiveHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MailReceive; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MailReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// The body is read for every reply; it reaches the controller only on success.
		MailReceiveResponseBody body = Body.DeserializeRaw<MailReceiveResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			_controller.ResponseReceiveMail(body);
		}
        else if (response.ReturnCode == (int)ReturnCode.NotInsertedInventory)
        {
            // A NotInsertedInventory reply shows a centred toast instead of the receive result;
            // other failures are only logged.
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
	}
}

// MainQuestObjectiveCompletedEvent

/*
 MainQuestObjectiveCompletedEvent
*/
public class MainQuestObjectiveCompletedHandler : PhotonEventHandler
{
	private GameUIController _controller;
	public MainQuestObjectiveCompletedHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)EventCode.SEB; } }
	public override int? SubCode { get { return (byte?)EBGame.MainQuestObjectiveCompleted; } }

	public override void OnHandleEvent(EventData eventData)
	{
		UnityEngine.Debug.Log("MainQuestObjectiveCompletedHandler::OnHandleEvent : " + eventData.Code);
		// The event body is decoded in full, but only its mainQuestId field is passed on.
		SEBMainQuestObjectiveCompletedEventBody body = Body.DeserializeRaw<SEBMainQuestObjectiveCompletedEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
		// The controller is handed a quest id rather than the body object.
		_controller.EventMainQuestObjectiveCompleted(body.mainQuestId);
	}
}
// MarketProduct

/*
 MarketProduct – 마켓 상품 상세 정보 조회
*/
public class MarketProductHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MarketProductHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MarketProduct; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MarketProductHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			// Only successful replies are decoded and forwarded; failures give no callback.
			MarketProductResponseBody body = Body.DeserializeRaw<MarketProductResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			_controller.ResponseMarketProduct(body);
		}
	}
}
// 마켓상품로그 요청

/*
 MarketProductLogs – 마켓 상품 로그
*/
public class MarketProductLogsHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MarketProductLogsHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MarketProductLogs; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		// The log tag names GameUIController rather than this handler, so these lines are found
		// under that name when searching logs.
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			MarketProductLogsResponseBody body = Body.DeserializeRaw<MarketProductLogsResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// The decoded log list goes to the controller only on success.
			_controller.ResponseMarketProductLogs(body);
		}
	}
}
// MarketProducts

/*
 MarketProducts – 마켓 상품 목록 조회
*/
public class MarketProductsHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MarketProductsHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MarketProducts; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MarketProductsHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			MarketProductsResponseBody body = Body.DeserializeRaw<MarketProductsResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// Successful product lists are forwarded; failures give no callback.
			_controller.ResponseMarketProducts(body);
		}
	}
}
// MoneyBuffUse

/*
 MoneyBuffUse – 금전버프 사용 요청
*/
public class MoneyBuffUseHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MoneyBuffUseHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MoneyBuffUse; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MoneyBuffUseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// The body is decoded before the return code is checked, but only a successful reply is
		// passed to the controller.
		MoneyBuffUseResponseBody body = Body.DeserializeRaw<MoneyBuffUseResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			_controller.ResponseMoneyBuffUse(body);
		}
	}
}
// MountFPAutoRecoveryEvent

/*
 MountFPAutoRecoveryEvent – 탈것 공격력 자동 회복
*/
public class MountFPAutoRecoveryEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	public MountFPAutoRecoveryEventHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)EventCode.SEB; } }
	public override int? SubCode { get { return (byte?)EBGame.MountFPAutoRecoveryEvent; } }

	public override void OnHandleEvent(EventData eventData)
	{
		SEBMountFPAutoRecoveryEventBody body = Body.DeserializeRaw<SEBMountFPAutoRecoveryEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
		// Pushed under the shared SEB code, so the decoded body is forwarded with no success
		// check.
		_controller.EventMountFPAutoRecovery(body);
	}
}
// MyAccountHeroInfoUI

/*
 MyAccountHeroInfoUI – 계정의 캐릭터 목록과 캐릭터별 정보
*/
public class MyAccountHeroInfoUIHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public MyAccountHeroInfoUIHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.MyAccountHeroInfo; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("MyAccountHeroInfoUIHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{
		// The continent id in the body decides which scene is reloaded.
		var body = Body.DeserializeRaw<MyAccountHeroInfoResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// Continent 0 maps to the Town scene; any other id is written with the "0#" format, so
			// continentId 3 gives "Region_03" and continentId 12 gives "Region_12".
			string sceneName = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
			string sceneType = body.continentId == 0 ? "Town" : "Region";
			Debug.Log(sceneName);

        // The coroutine is started by name with the scene name as its one argument, so the view
        // must have a coroutine method called ReloadScene that takes that value; it runs on the
        // view's MonoBehaviour.
        _controller._view.StartCoroutine("ReloadScene", sceneName);
		}
	}
}
// NewMailEvent

/*
 NewMailEvent – 메일 발신 완료 이벤트
*/
public class NewMailEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	public NewMailEventHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)EventCode.SEB; } }
	public override int? SubCode { get { return (byte?)EBGame.NewMailEvent; } }

	public override void OnHandleEvent(EventData eventData)
	{
		// No event body is read; the log line prints the event code and the numeric value of
		// ParameterCode.Body, not any payload.
		Debug.Log("NewMailEventHandler::OnHandleEvent : " + eventData.Code + " ParameterCode.Body :: " + (byte)ParameterCode.Body); 
		// The controller is only told that new mail exists and must fetch details itself.
		_controller.EventNewMail();
	}
}
// PackageProductList(복사)

/*
 PackageProductList(복사) – 패키지 상품 목록 조회 요청
*/
public class PackageProductListHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public PackageProductListHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.PackageProductList; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("PackageProductListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			PackageProductListResponseBody body = Body.DeserializeRaw<PackageProductListResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// Only successful package lists reach the controller; failures give no callback.
			_controller.ResponsePackageProductList(body);
		}
	}
}
// ParticipatePetEvent

/*
 ParticipatePetEvent – 펫 출전,채집 결과 발생 이벤트
*/
public class ParticipatePetEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	public ParticipatePetEventHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)EventCode.SEB; } }
	/// <summary>
	/// This is the server-pushed result under the SEB code, separate from ParticipatePetHandler
	/// below, which handles the direct reply to the participate request.
	/// </summary>
	public override int? SubCode { get { return (byte?)EBGame.ParticipatePetEvent; } }

	public override void OnHandleEvent(EventData eventData)
	{
		SEBParticipatePetEventBody body = Body.DeserializeRaw<SEBParticipatePetEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
		// The decoded event body is forwarded unconditionally.
		_controller.EventParticipatePet(body);
	}
}
// ParticipatePet

/*
 ParticipatePet – 펫 출전,채집 요청
*/
public class ParticipatePetHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public ParticipatePetHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.ParticipatePet; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("ParticipatePetHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			ParticipatePetResponseBody body = Body.DeserializeRaw<ParticipatePetResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// Only a successful participate reply is decoded and forwarded; failures give no
			// callback.
			_controller.ResponseParticipatePet(body);
		}
	}
}
// Party Accept

/*
 Party.Accept - 파티 초대에 참여
*/
public class PartyAcceptHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public PartyAcceptHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.PartyAccept; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			// A successful accept carries no body that this handler reads.
			_controller.ResponsePartyAccept();
		}
		else
		{
			// Each known failure is turned into a PartyException number; any return code not
			// listed here is logged and otherwise ignored.
			if (response.ReturnCode == (int)ReturnCode.PartyNotFound)       // PartyNotFound – 파티 정보를 찾을 수 없음
			{
				_controller.PartyException(2);
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyApplicationNotFound)       // PartyApplicationNotFound – 파티 신청 정보를 찾을 수 없음
			{
				_controller.PartyException(6);
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyIsLimit)       // PartyIsLimit – 파티가 가득 참
			{
				_controller.PartyException(7);
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyAlquired)       // PartyAlquired - 이미 파티에 소속됨
			{
				// The numbers are chosen per handler: PartyAlquired gives 11 here but 5 in
				// PartyApplyHandler, and 5 here stands for AlreadyNotLevel.
				_controller.PartyException(11);
			}
			else if (response.ReturnCode == (int)ReturnCode.AlreadyNotLevel)       // AlreadyNotLevel – 레벨이 부족하여 가입할 수 없습니다.
			{
				_controller.PartyException(5);
			}
		}
	}
}
// PartyApplicationAcceptedEvent

/*
 PartyApplicationAcceptedEvent - 파티 신청 수락
*/
public class PartyApplicationAcceptedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	public PartyApplicationAcceptedEventHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)EventCode.SEB; } }
	public override int? SubCode { get { return (byte?)EBGame.PartyApplicationAcceptedEvent; } }

	public override void OnHandleEvent(EventData eventData)
	{
		Debug.Log("SEBPartyApplicationAcceptedEventBody::OnHandleEvent : " + eventData.Code); 
		// Pushed under the SEB code with no return code, so the body is decoded and forwarded
		// without a success check.
		SEBPartyApplicationAcceptedEventBody body = Body.DeserializeRaw<SEBPartyApplicationAcceptedEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
		_controller.EventPartyApplicationAccepted(body);
	}
}
// Party ApplicationList

/*
 Party.ApplicationList - 파티 신청자 목록
*/
public class PartyApplicationListHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public PartyApplicationListHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.PartyApplicationList; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			PartyApplicationListResponseBody body = Body.DeserializeRaw<PartyApplicationListResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// The decoded applicant list goes to the controller only on success.
			_controller.ResponsePartyApplicationList(body);
		}
		else
		{
			// Only two failures are mapped; PartyNotInLeader gives 6 here, the same number
			// PartyAcceptHandler uses for PartyApplicationNotFound, and other codes are ignored.
			if (response.ReturnCode == (int)ReturnCode.PartyNotFound)
			{
				_controller.PartyException(2);
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyNotInLeader)
			{
				_controller.PartyException(6);
			}
		}
	}
}
// PartyApplicationReceivedEvent

/*
 PartyApplicationReceivedEvent - 파티 신청 수신
*/
public class PartyApplicationReceivedEventHandler : PhotonEventHandler
{
	private GameUIController _controller;
	public PartyApplicationReceivedEventHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)EventCode.SEB; } }
	public override int? SubCode { get { return (byte?)EBGame.PartyApplicationReceivedEvent; } }

	public override void OnHandleEvent(EventData eventData)
	{
		Debug.Log("SEBPartyApplicationReceivedEventBody::OnHandleEvent : " + eventData.Code); 
		SEBPartyApplicationReceivedEventBody body = Body.DeserializeRaw<SEBPartyApplicationReceivedEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
		// The application body is forwarded as soon as it is decoded.
		_controller.EventPartyApplicationReceived(body);
	}
}
// Party Apply

/*
 Party.Apply - 파티 신청
*/
public class PartyApplyHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public PartyApplyHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.PartyApply; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("PartyApplyHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			PartyApplyResponseBody body = Body.DeserializeRaw<PartyApplyResponseBody>((byte[])response.Parameters[(byte)ParameterCode.Body]);
			// A successful apply hands the decoded response body to the controller.
			_controller.ResponsePartyApply(body);
		}
		else
		{
			// Known failures map to PartyException 1, 3, 4 and 5; these numbers differ from the
			// ones PartyAcceptHandler uses for the same return codes, and unlisted codes are
			// ignored.
			if (response.ReturnCode == (int)ReturnCode.PartyApplicationNotFound)     // PartyApplicationNotFound – 파티 신청 정보를 찾을 수 없음
			{
				_controller.PartyException(1);     
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyNotFound)           // PartyNotFound – 파티 정보를 찾을 수 없음
			{
				_controller.PartyException(3);        

			}
			else if (response.ReturnCode == (int)ReturnCode.PartyIsLimit)            // PartyIsLimit – 파티가 가득 참
			{
				_controller.PartyException(4);     
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyAlquired)           // PartyAlquired - 이미 파티에 소속됨
			{
				_controller.PartyException(5);
			}		
		}
	}
}
// PartyBanish

/*
 PartyBanish  파티 강퇴
*/
public class PartyBanishHandler : PhotonOperationHandler
{
	private GameUIController _controller;
	public PartyBanishHandler(GameUIController controller) : base (null)
	{
		_controller = controller;
	}
	public override byte Code { get { return (byte)OperationCode.PartyBanish; } }

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GameUIController::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (int)ReturnCode.Success)
		{   
			// A successful banish gives the controller no body, only the notice that it succeeded.
			_controller.ResponsePartyBanish();
		}
		else
		{
			// PartyNotFound, PartyNotInLeader and PartyNotInUser map to 2, 6 and 9; any other
			// failure is logged and otherwise dropped.
			if (response.ReturnCode == (int)ReturnCode.PartyNotFound)     // PartyNotFound – 파티 정보를 찾을 수 없음
			{
				_controller.PartyException(2);     
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyNotInLeader)           // PartyNotInLeader – 파티 리더가 아님
			{
				_controller.PartyException(6);
			}
			else if (response.ReturnCode == (int)ReturnCode.PartyNotInUser)            // PartyNotInUser – 파티에 소속되지 않음
			{
				_controller.PartyException(9);     
			}
		}
	}
}
