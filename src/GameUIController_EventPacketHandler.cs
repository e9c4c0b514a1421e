/*
 * Turns server replies and pushed events into calls on a GameUIController. Each handler stores the
 * controller passed to its constructor and forwards work to it. Operation handlers log the return
 * code and debug message, decode the byte array at response parameter key 2 with
 * Body.DeserializeRaw into the matching ClientCommon.CommandBody type, and hand the result on when
 * the return code is 0. Event handlers decode event parameter key 1 into a ServerEventBody type
 * and forward it with no return-code test. Failure handling differs by handler: most drop nonzero
 * codes, while a few map specific codes to toasts, alerts, popup closing or dedicated controller
 * calls.
 */
using UnityEngine;

using ClientCommon;
using ClientCommon.ServerEventBody;


public class FriendRecommendListHandler : PhotonOperationHandler
{
	/// <summary>
	/// Set once in the constructor and used with no null test anywhere in this file, so every
	/// handler here must be built with a live controller.
	/// </summary>
	private GameUIController _controller = null;
	
	public FriendRecommendListHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	/// <summary>
	/// Like every handler in this file, it reports 0.
	/// </summary>
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	/// <summary>
	/// Runs once per server response and logs the return code and debug message for every outcome,
	/// success or failure, before acting.
	/// </summary>
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FriendRecommendList::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Only return code 0 decodes the body; any other code is logged above and then dropped, so
		// the controller hears nothing on failure.
		if (response.ReturnCode == (byte)0)
		{
			// Parameter key 2 holds the serialized response body as a byte array; the cast and
			// DeserializeRaw turn it into the typed body the controller expects.
			ClientCommon.CommandBody.FriendRecommendListResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FriendRecommendListResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFriendRecommendList(body);
		}
	}
}

public class FriendAddRecommendHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public FriendAddRecommendHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FriendAddRecommend::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Same pattern as the recommend-list handler: decode and forward only on code 0, silent on
		// every other code.
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FriendAddRecommendResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FriendAddRecommendResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFriendAddRecommend(body);
		}
	}
}


/// <summary>
/// Handles a pushed event rather than an operation response, so it overrides OnHandleEvent and
/// SubCode instead of OnHandleResponse and has no return code to test.
/// </summary>
public class GearSkillDegreeChangedEventHandler : PhotonEventHandler
{
	private GameUIController _controller = null;
	
	public GearSkillDegreeChangedEventHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get { return (byte)0; }
	}
	
	/// <summary>
	/// Passes through whatever sub-code the base class supplies; the override changes nothing.
	/// </summary>
	public override int? SubCode 
	{
		get { return base.SubCode; }
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		// Events carry their body under parameter key 1, where responses use key 2; every event
		// received is decoded and forwarded, and nothing is logged first.
		ClientCommon.ServerEventBody.SEBGearSkillDegreeChangedEventBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGearSkillDegreeChangedEventBody>((byte[])eventData.Parameters[(byte)1]);
		_controller.EventGearSkillDegreeChangedEvent(body);
	}
}


public class GetTimeHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public GetTimeHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GetTimeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Decoded before the return code is checked, so decoding runs on failed responses too;
		// only code 0 passes the body on, and the empty else discards it.
		ClientCommon.CommandBody.GetTimeResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GetTimeResponseBody>((byte[])response.Parameters[2]);
		
		if (response.ReturnCode == (byte)0)
		{
			_controller.ResponseGetTime(body);
		}
		else
		{
		}
	}
}


public class GoldDungeonInfoHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public GoldDungeonInfoHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GoldDungeonInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// As in GetTimeHandler, the body is decoded on every response but only forwarded on code
		// 0.
		ClientCommon.CommandBody.GoldDungeonInfoResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GoldDungeonInfoResponseBody>((byte[])response.Parameters[2]);

		if (response.ReturnCode == (byte)0)
		{
			_controller.ResponseGoldDungeonInfo(body);
		}
		else
		{
		}
	}
}

/// <summary>
/// Relays gold dungeon rankings.
/// </summary>
public class GoldRankingsHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public GoldRankingsHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GoldRankingsHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		if (response.ReturnCode == (byte)0)
		{
			// Unlike the two handlers above, decoding happens only inside the success branch.
			ClientCommon.CommandBody.GoldRankingsResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GoldRankingsResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGoldRankings(body);
		}
		else
		{
		}
	}
}



public class FriendAddToNameHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public FriendAddToNameHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FriendAddToName::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Success forwards the decoded body; on failure only code 101 reaches the controller, and
		// any other nonzero code is logged and ignored.
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FriendAddToNameResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FriendAddToNameResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFriendAddToName(body);
		}
		else
		{
			if (response.ReturnCode == (byte)101)
			{
				//not found.
				_controller.NotFoundFriendName();
			}
			else
			{
			}
		}
	}
}

public class FriendAddHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public FriendAddHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FriendAdd::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Failures produce no controller call, so whatever started the request gets no failure
		// signal from here.
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FriendAddResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FriendAddResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFriendAdd(body);
		}
		else
		{
		}
	}
}

public class FriendDeleteHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public FriendDeleteHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FriendDelete::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		// Decode and forward only on code 0; every other code is logged and dropped.
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FriendDeleteResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FriendDeleteResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFriendDelete(body);
		}
		else
		{
		}
	}
}

public class FriendListHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public FriendListHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FriendList::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FriendListResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FriendListResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFriendList(body);
		}
	}
}



public class FirstChargeEventRewardReceiveHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public FirstChargeEventRewardReceiveHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	/// <summary>
	/// Both branches fall through to SetLoading at the end, so the loading indicator is cleared
	/// whether the claim succeeded or failed.
	/// </summary>
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FirstChargeEventRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
			
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FirstChargeEventRewardReceiveResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FirstChargeEventRewardReceiveResponseBody>((byte[])response.Parameters[2]);
			_controller.ReceiveFirstChargeEventRewardReceive(body);
		}
		else
		{
			// Each listed code picks its own UI reaction: 101 only closes the special-event popup;
			// 102, 103 and 107 close it and then show a centered toast; 104 and 105 show a
			// one-button alert first and then close the popup; 106 shows a toast and leaves the
			// popup open. Unlisted codes change no UI here.
			switch (response.ReturnCode) 
			{
				case (byte)101 :
					_controller._view.CloseSpecialEventPopup();
					break;
				case (byte)102 :
					_controller._view.CloseSpecialEventPopup();
					// Text is looked up in Config.instance.Dic by key; the same key is used for
					// the code 101 toast in the two gear enchant handlers below.
					_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
					break;
				case (byte)103 :
					_controller._view.CloseSpecialEventPopup();
					_controller._view.DisplayToastMessage(Config.instance.Dic["A35_TXT_063"], 0, ToastPosition.Center);
					break;
				case (byte)104 :
					// Here the alert is raised before the popup closes, the reverse of the toast
					// cases, which close first.
					_controller._view.Alert(Config.instance.Dic["A35_TXT_062"], Config.instance.Dic["A03_BTN_011"], null);
					_controller._view.CloseSpecialEventPopup();
					break;
				case (byte)105 :
					_controller._view.Alert(Config.instance.Dic["A35_TXT_062"], Config.instance.Dic["A03_BTN_011"], null);
					_controller._view.CloseSpecialEventPopup();
					break;
				case (byte)106 :
					_controller._view.DisplayToastMessage(Config.instance.Dic["A35_TXT_064"], 0, ToastPosition.Center); // 진행할 첫결재 이벤트가 없습니다.
					break;
				case (byte)107 :
					_controller._view.CloseSpecialEventPopup();
					_controller._view.DisplayToastMessage(Config.instance.Dic["A35_TXT_065"], 0, ToastPosition.Center); // 이벤트증적 없습니다
					break;
				default :
					break;
			}
			
			// Every failure, listed or not, also notifies the controller with a null body, so
			// ReceiveFirstChargeEventRewardReceive must accept null as the failure signal.
			_controller.ReceiveFirstChargeEventRewardReceive(null);
		}
		
		// Runs after either branch; for example, return code 106 shows its toast, sends null to
		// the controller, then hides loading here.
		_controller._view.SetLoading(false, true);
	}
}

/// <summary>
/// Event handler with the same shape as the gear skill one, except that it logs the event code
/// before decoding.
/// </summary>
public class GameNoticeEventHandler : PhotonEventHandler
{
	private GameUIController _controller = null;
	
	public GameNoticeEventHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}

	public override byte Code 
	{
		get {return (byte)0;}
	}
	
	public override int? SubCode 
	{
		get {return base.SubCode;}
	}
	
	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		Debug.Log("GameNoticeEventHandler::OnHandleEvent : " + eventData.Code);
		
		// Body read from event parameter key 1 and forwarded with no filtering.
		ClientCommon.ServerEventBody.SEBGameNoticeEventBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGameNoticeEventBody>((byte[])eventData.Parameters[(byte)1]);
		_controller.EventGameNotice(body);
	}
}


public class GearAttributeEnchantHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public GearAttributeEnchantHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GearAttributeEnchantHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Decoded on every response before the code test, though only code 0 uses the body.
		ClientCommon.CommandBody.GearAttributeEnchantResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GearAttributeEnchantResponseBody>((byte[])response.Parameters[2]);
		// Code 0 forwards the body; 101 shows the localized A22_TXT_039 toast; any other nonzero
		// code shows the literal text ERROR.
		if (response.ReturnCode == 0)
		{
			_controller.ResponseGearAttributeEnchant(body);
		}
		else if(response.ReturnCode == 101)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
		else
		{
			_controller._view.DisplayToastMessage("ERROR", 0, ToastPosition.Center);
		}
	}
}

public class GearRuneEnchantHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public GearRuneEnchantHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GearRuneEnchantHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Same flow as the attribute enchant handler: always decode, forward on 0, localized toast
		// on 101, literal ERROR toast on anything else.
		ClientCommon.CommandBody.GearRuneEnchantResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GearRuneEnchantResponseBody>((byte[])response.Parameters[2]);
		if (response.ReturnCode == 0)
		{
			_controller.ResponseGearRuneEnchant(body);
		}
		else if(response.ReturnCode == 101)
		{
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
		else
		{
			_controller._view.DisplayToastMessage("ERROR", 0, ToastPosition.Center);
		}
	}
}


public class GamePreferencesSettingHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public GamePreferencesSettingHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GamePreferencesSettingHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// No body is read at all; success is signalled only by calling the controller with no
		// arguments, and failures are dropped.
		if (response.ReturnCode == (byte)0)
		{
			_controller.ResponseGamePreferencesSetting();
		}
		else
		{
		}
	}
}


public class GearDetailMarketProductHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;
	
	public GearDetailMarketProductHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}
	
	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("GearDetailMarketProductHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Decoded only on success; failed responses stay silent apart from the log line.
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.GearDetailMarketProductResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GearDetailMarketProductResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseGearDetailMarketProduct(body);
		}
		else
		{
		}
	}
}


// 혼돈의 전장 취소
public class FieldOfHonorWaitingTimeRemoveHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public FieldOfHonorWaitingTimeRemoveHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FieldOfHonorWaitingTimeRemoveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Decode and forward only on code 0; other codes produce no controller call.
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FieldOfHonorWaitingTimeRemoveResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FieldOfHonorWaitingTimeRemoveResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFieldOfHonorWaitingTimeRemove(body);
		}
		else
		{
		}
	}
}


// 혼돈의 전장 TOP100 
public class FieldOfHonorTopRankerListHandler : PhotonOperationHandler
{
	private GameUIController _controller = null;

	public FieldOfHonorTopRankerListHandler(GameUIController controller) : base(null) 
	{
		_controller = controller;
	}
	
	public override byte Code 
	{
		get 
		{
			return (byte)0;
		}
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		Debug.Log("FieldOfHonorTopRankerListHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
		
		// Same success-only pattern; there is no else branch, so failures end after the log line.
		if (response.ReturnCode == (byte)0)
		{
			ClientCommon.CommandBody.FieldOfHonorTopRankerListResponseBody body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.FieldOfHonorTopRankerListResponseBody>((byte[])response.Parameters[2]);
			_controller.ResponseFieldOfHonorTopRankerList(body);
		}
	}
}
