/*
 * Turns Photon operation replies and server-pushed guild events into calls on one shared
 * GameUIController. Each operation handler reads ReturnCode. On ResultCode.OK it takes the byte
 * array stored under ParameterCode.RESPONSE_DATA, deserializes it with Body.DeserializeRaw into
 * the matching response body, and passes that body to the controller. Failures are routed
 * differently per class: dropped, sent to a generic guild exception method, passed with the code
 * to a fail method, or shown as a toast. Event handlers do the same with ParameterCode.EVENT_DATA,
 * but they first check that the controller is not null. Every handler passes null to its base
 * constructor and keeps only the controller it was given.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;

/// <summary>
/// Handles the reply to a guild battlefield gold praise. Only a successful result reaches the
/// controller. Any other return code ends after the log line with no callback, so the controller is
/// never told about a failure here.
/// </summary>
public class GuildBattlefieldGoldPraiseHandler : PhotonOperationHandler
{
    #region 멤버 변수
	/// <summary>
	/// Set once by the constructor and never null-checked in this class. A handler built with a
	/// null controller therefore throws on the callback of its first successful reply.
	/// </summary>
	private GameUIController _controller;
    #endregion

    /// <summary>
    /// Gives null to the base constructor. The controller stored here is the only object this
    /// handler calls.
    /// </summary>
    public GuildBattlefieldGoldPraiseHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        // Logging comes before the result check, so every reply is recorded with its code and the
        // server's debug text, whether it succeeded or failed.
        Debug.Log("GuildBattlefieldGoldPraiseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        // ReturnCode is compared with the ResultCode.OK value cast to int. Any non-OK value skips
        // deserialization, so a failed reply's parameters are never read.
        if (response.ReturnCode == (int)ResultCode.OK)
        {
            // The parameter is cast straight to byte[]. A value of another type stored under
            // RESPONSE_DATA makes the cast throw before the controller is reached.
            GuildBattlefieldGoldPraiseResponseBody body = Body.DeserializeRaw<GuildBattlefieldGoldPraiseResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildBattlefieldGoldPraise(body);
        }
    }
    #endregion
}

/// <summary>
/// Delivers guild battlefield info to the controller on success. The empty else branch means every
/// non-OK code produces only the log entry.
/// </summary>
public class GuildBattlefieldInfoHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildBattlefieldInfoHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        // The log prefix is this class name, so log output can be searched by handler.
        Debug.Log("GuildBattlefieldInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildBattlefieldInfoResponseBody body = Body.DeserializeRaw<GuildBattlefieldInfoResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Receives the fully deserialized body. The handler keeps no copy and does no
			// processing of its own.
			_controller.ResponseGuildBattlefieldInfo(body);
        }
        else
        {
        }
    }
    #endregion
}

/// <summary>
/// Has the same success-only shape as the gold praise handler. It deserializes the UnOwnDia praise
/// body and calls the controller method for that body, and failures are not forwarded.
/// </summary>
public class GuildBattlefieldUnOwnDiaPraiseHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildBattlefieldUnOwnDiaPraiseHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildBattlefieldUnOwnDiaPraiseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildBattlefieldUnOwnDiaPraiseResponseBody body = Body.DeserializeRaw<GuildBattlefieldUnOwnDiaPraiseResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Runs only after a successful deserialization. A reply with a non-OK code never
			// reaches this call.
			_controller.ResponseGuildBattlefieldUnOwnDiaPraise(body);
        }
    }
    #endregion
}

/// <summary>
/// Adds one failure path to the success-only pattern. A return code exactly equal to
/// ResultCode.GUILD_ERROR_BASE calls GuildException, and any other non-OK code is ignored after
/// logging.
/// </summary>
public class GuildChangeAutoJoinHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildChangeAutoJoinHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildChangeAutoJoinHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			// The body type must match what the server wrote for this operation, because
			// DeserializeRaw is given the target type explicitly.
			GuildChangeAutoJoinResponseBody body = Body.DeserializeRaw<GuildChangeAutoJoinResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildChangeAutoJoin(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			// GuildException takes no arguments, so nothing from the reply is passed on. Only the
			// exact base value matches here: for example, GUILD_ERROR_BASE+1 falls through without
			// a call.
			_controller.GuildException();
		}
    }
    #endregion
}

/// <summary>
/// Handles the reply to the auto-join-refused setting change. Only OK is handled, and the empty
/// else drops every other code.
/// </summary>
public class GuildChangeAutoJoinRefusedHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildChangeAutoJoinRefusedHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildChangeAutoJoinRefusedHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildChangeAutoJoinRefusedResponseBody body = Body.DeserializeRaw<GuildChangeAutoJoinRefusedResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Receives the refused-setting body. This is a separate controller method from
			// ResponseGuildChangeAutoJoin, even though both operations deal with auto-join.
			_controller.ResponseGuildChangeAutoJoinRefused(body);
        }
        else
        {
        }
    }
    #endregion
}

/// <summary>
/// Forwards every non-OK code, unlike the handlers above. Any failure goes to
/// GuildChangeMemberGradeFail with the raw return code, so the controller decides how each error is
/// shown.
/// </summary>
public class GuildChangeMemberGradeHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildChangeMemberGradeHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildChangeMemberGradeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildChangeMemberGradeResponseBody body = Body.DeserializeRaw<GuildChangeMemberGradeResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Reached only on OK. The grade change that other members observe is delivered
			// separately by GuildMemberGradeChangedEventHandler.
			_controller.ResponseGuildChangeMemberGrade(body);
        }
        else
        {
        	// Runs for any ReturnCode other than OK, including GUILD_ERROR_BASE itself. The value
        	// is passed as received, without conversion to ResultCode.
        	_controller.GuildChangeMemberGradeFail(response.ReturnCode);
		}
    }
    #endregion
}

/// <summary>
/// Uses the same all-failures path as the member grade change. A success body goes to
/// ResponseGuildCreate, and any other code goes to GuildCreateFail.
/// </summary>
public class GuildCreateHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildCreateHandler(GameUIController controller)
		: base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildCreateHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildCreateResponseBody body = Body.DeserializeRaw<GuildCreateResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

            _controller.ResponseGuildCreate(body);
        }
        else
        {
            // Every failure reaches the controller, so a create request always yields exactly one
            // controller call per reply.
            _controller.GuildCreateFail(response.ReturnCode);
        }
    }
    #endregion
}

/// <summary>
/// Handles a server-pushed event rather than a reply to a request. There is no ReturnCode to check,
/// so the body under EVENT_DATA is always parsed when a controller is present.
/// </summary>
public class GuildDisbandCancelEventHandler : PhotonEventHandler
{
    /// <summary>
    /// Unlike the operation handlers, this field is checked for null before use in OnHandleEvent.
    /// </summary>
    private GameUIController _controller;

    public GuildDisbandCancelEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    /// <summary>
    /// 이벤트 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서브 이벤트 코드
    /// </summary>
    public override int? SubCode
    {
        get
        {
            // Returns the base class's SubCode unchanged, so this override adds no matching rule
            // of its own.
            return base.SubCode;
        }
    }

    /// <summary>
    /// 클레스 중심이벤트 처리 함수
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnHandleEvent(EventData eventData)
    {
        // The log tag names the body type, SEBGuildDisbandCancelEventBody, instead of this class,
        // and it records only the event code, not the payload.
        Debug.Log("SEBGuildDisbandCancelEventBody::OnHandleEvent : " + eventData.Code);

        // With a null controller the whole event is skipped, including deserialization. No body is
        // parsed, and the missing controller causes no call.
        if (_controller != null)
        {
            SEBGuildDisbandCancelEventBody body = Body.DeserializeRaw<SEBGuildDisbandCancelEventBody>(((byte[])eventData.Parameters[(byte)ParameterCode.EVENT_DATA]));

            _controller.ResponseGuildDisbandCancelEvent(body);
        }
    }
}

/// <summary>
/// Handles the reply to a disband-cancel request. Its success callback is
/// ResponseGuildDisbandCancellation, which is a different method from the event path's
/// ResponseGuildDisbandCancelEvent.
/// </summary>
public class GuildDisbandCancelHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildDisbandCancelHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildDisbandCancelHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildDisbandCancelResponseBody body = Body.DeserializeRaw<GuildDisbandCancelResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Called with the reply body only. Any broadcast of the cancellation arrives through
			// GuildDisbandCancelEventHandler instead.
			_controller.ResponseGuildDisbandCancellation(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			// Matches only the exact GUILD_ERROR_BASE code. Other failure codes leave the
			// controller untouched.
			_controller.GuildException();
		}
    }
    #endregion
}

/// <summary>
/// Handles the disband request reply with the same OK or GUILD_ERROR_BASE split as the auto-join
/// change. Any other code is logged only.
/// </summary>
public class GuildDisbandHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildDisbandHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildDisbandHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildDisbandResponseBody body = Body.DeserializeRaw<GuildDisbandResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Receives the disband reply body. Timing information about the disband, if any,
			// arrives through the start and disbanded events handled below.
			_controller.ResponseGuildDisband(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			_controller.GuildException();
		}
    }
    #endregion
}

/// <summary>
/// Handles the event for the start of a guild disband. It uses the same null-guarded
/// deserialize-and-forward path as the other event handlers.
/// </summary>
public class GuildDisbandStartEventHandler : PhotonEventHandler
{
    private GameUIController _controller;

    public GuildDisbandStartEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    /// <summary>
    /// 이벤트 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서브 이벤트 코드
    /// </summary>
    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    /// <summary>
    /// 클레스 중심이벤트 처리 함수
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnHandleEvent(EventData eventData)
    {
        // The prefix is the body type name, so log searches must use SEBGuildDisbandStartEventBody
        // and not the handler name.
        Debug.Log("SEBGuildDisbandStartEventBody::OnHandleEvent : " + eventData.Code);

        if (_controller != null)
        {
            SEBGuildDisbandStartEventBody body = Body.DeserializeRaw<SEBGuildDisbandStartEventBody>(((byte[])eventData.Parameters[(byte)ParameterCode.EVENT_DATA]));

            _controller.ResponseGuildDisbandStartEvent(body);
        }
    }
}

/// <summary>
/// Handles the event for a completed disband. The payload is typed as SEBGuildDisbandedEventBody
/// and passed to ResponseGuildDisbandedEvent.
/// </summary>
public class GuildDisbandedEventHandler : PhotonEventHandler
{
    private GameUIController _controller;

    public GuildDisbandedEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    /// <summary>
    /// 이벤트 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서브 이벤트 코드
    /// </summary>
    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    /// <summary>
    /// 클레스 중심이벤트 처리 함수
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("SEBGuildDisbandedEventBody::OnHandleEvent : " + eventData.Code);

        // A null controller silently drops this event. Nothing is queued for later delivery.
        if (_controller != null)
        {
            SEBGuildDisbandedEventBody body = Body.DeserializeRaw<SEBGuildDisbandedEventBody>(((byte[])eventData.Parameters[(byte)ParameterCode.EVENT_DATA]));

            _controller.ResponseGuildDisbandedEvent(body);
        }
    }
}

/// <summary>
/// Handles the donation info reply. GUILD_ERROR_BASE maps to GuildException, and other failures are
/// logged only.
/// </summary>
public class GuildDonationInfoHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildDonationInfoHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildDonationInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildDonationInfoResponseBody body = Body.DeserializeRaw<GuildDonationInfoResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Reached only on OK. The info body goes straight to the controller.
			_controller.ResponseGuildDonationInfo(body);
        }
        else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			_controller.GuildException();
		}
    }
    #endregion
}

/// <summary>
/// Handles the gold donation reply, and it separates two failure codes. For example,
/// GUILD_ERROR_BASE calls GuildException, GUILD_ERROR_BASE+1 shows a toast, and GUILD_ERROR_BASE+2
/// or any other value does nothing beyond the log line.
/// </summary>
public class GuildDonationUnOwnGoldHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildDonationUnOwnGoldHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildDonationUnOwnGoldHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildDonationUnOwnGoldResponseBody body = Body.DeserializeRaw<GuildDonationUnOwnGoldResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildDonationUnOwnGold(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			// Checked before the +1 case. Because the two values differ, the order of these
			// branches does not change which one runs.
			_controller.GuildException();
		}
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE+1)
		{
			// Bypasses the controller's own methods. It calls the controller's _view directly,
			// with text looked up under the key A22_TXT_039 in Config.instance.Dic, and shows it
			// at ToastPosition.Center.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
    }
    #endregion
}

/// <summary>
/// Handles the water-of-life donation reply and mirrors the gold donation handler branch for
/// branch. GUILD_ERROR_BASE+1 shows the same dictionary text as a centred toast.
/// </summary>
public class GuildDonationWaterOfLifeHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildDonationWaterOfLifeHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildDonationWaterOfLifeHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildDonationWaterOfLifeResponseBody body = Body.DeserializeRaw<GuildDonationWaterOfLifeResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Receives the water-of-life body. This is a separate controller entry from the gold
			// donation callback, even though the failure handling is identical.
			_controller.ResponseGuildDonationWaterOfLife(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			_controller.GuildException();
		}
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE+1)
		{
			// Uses the same key and position as the gold donation toast, so changing the message
			// for one changes it for both.
			_controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
		}
    }
    #endregion
}
/// <summary>
/// Handles the guild dungeon info reply and has no log line. It calls ResponseGuildDungeonInfo
/// exactly once per reply in both branches, so the controller always learns the outcome.
/// </summary>
public class GuildDungeonInfoHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildDungeonInfoHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        if (response.ReturnCode == (int)ResultCode.OK)
        {
            // Reached only on OK, so a null body never comes from this branch.
            GuildDungeonInfoResponseBody body = Body.DeserializeRaw<GuildDungeonInfoResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Passes the return code even on success. The controller can therefore use one method
			// for both cases by checking the code.
			_controller.ResponseGuildDungeonInfo(body, response.ReturnCode);
        }
        else
        {
			// On failure the body argument is null, so ResponseGuildDungeonInfo must accept a null
			// body whenever the code is not OK. RESPONSE_DATA is never read here.
			_controller.ResponseGuildDungeonInfo(null, response.ReturnCode);
        }
    }
    #endregion
}
/// <summary>
/// Handles the guild dungeon list reply with the same single-callback shape as the dungeon info
/// handler. A body and code are passed on success, and null with the code otherwise.
/// </summary>
public class GuildDungeonListHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildDungeonListHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildDungeonListResponseBody body = Body.DeserializeRaw<GuildDungeonListResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildDungeonList(body, response.ReturnCode);
        }
        else
        {
			// The controller receives null for every non-OK code, including GUILD_ERROR_BASE. No
			// separate exception method is called.
			_controller.ResponseGuildDungeonList(null, response.ReturnCode);
        }
    }
    #endregion
}

/// <summary>
/// Handles the reply to leaving the guild. OK passes the exit body on, GUILD_ERROR_BASE triggers
/// GuildException, and other codes are logged only.
/// </summary>
public class GuildExitHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildExitHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildExitResponseBody body = Body.DeserializeRaw<GuildExitResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

            // Receives the exit body. Any change to guild membership shown in the UI follows from
            // this controller call, not from this handler.
            _controller.ResponseGuildExit(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			_controller.GuildException();
		}
    }
    #endregion
}

/// <summary>
/// Handles the reply for the player's own guild info, with the OK or GUILD_ERROR_BASE split used by
/// most guild handlers here.
/// </summary>
public class GuildInfoHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildInfoHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildInfoResponseBody body = Body.DeserializeRaw<GuildInfoResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildInfo(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			// Uses the generic GuildException. The other-guild lookup below uses
			// GuildTargetException for the same code instead.
			_controller.GuildException();
		}
    }
    #endregion
}

/// <summary>
/// Handles info about another guild. On GUILD_ERROR_BASE it calls GuildTargetException instead of
/// GuildException, so the controller can treat a failed lookup of someone else's guild differently.
/// </summary>
public class GuildInfoOtherHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildInfoOtherHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildInfoOtherHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildInfoOtherResponseBody body = Body.DeserializeRaw<GuildInfoOtherResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildInfoOther(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			// Takes no arguments. Only the exact base code reaches here, and other failure codes
			// are dropped after logging.
			_controller.GuildTargetException();
		}
    }
    #endregion
}

/// <summary>
/// Handles the reply to accepting a guild invitation. Every non-OK code goes to
/// GuildInviteAcceptFail with the raw code.
/// </summary>
public class GuildInviteAcceptHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildInviteAcceptHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildInviteAcceptHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildInviteAcceptResponseBody body = Body.DeserializeRaw<GuildInviteAcceptResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildInviteAccept(body);
        }
        else
        {
            // Passes any failure code unchanged, including values the other handlers treat
            // specially, such as GUILD_ERROR_BASE.
            _controller.GuildInviteAcceptFail(response.ReturnCode);
        }
    }
    #endregion
}

/// <summary>
/// Handles the reply to inviting a player by name. Its failures go to GuildInviteFail, the same
/// method used by GuildInviteHandler, so both invite paths share one error display.
/// </summary>
public class GuildInviteByNameHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildInviteByNameHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildInviteByNameHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildInviteByNameResponseBody body = Body.DeserializeRaw<GuildInviteByNameResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildInviteByName(body);
        }
        else
        {
			// The controller gets only the code, so it cannot tell a by-name invite failure from a
			// direct invite failure.
			_controller.GuildInviteFail(response.ReturnCode);
        }
    }
    #endregion
}

/// <summary>
/// Handles the direct invite reply. Success calls ResponseGuildInvite, and every failure goes to
/// GuildInviteFail with its code.
/// </summary>
public class GuildInviteHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildInviteHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildInviteHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
            GuildInviteResponseBody body = Body.DeserializeRaw<GuildInviteResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildInvite(body);
        }
        else
        {
			// Shares this callback with the by-name invite handler. Changing GuildInviteFail
			// affects both operations.
			_controller.GuildInviteFail(response.ReturnCode);
        }
    }
    #endregion
}


/// <summary>
/// Handles the reply to refusing all pending guild invitations. Only a successful result is
/// forwarded.
/// </summary>
public class GuildInviteRefuseAllHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildInviteRefuseAllHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildInviteRefuseAllHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildInviteRefuseAllResponseBody body = Body.DeserializeRaw<GuildInviteRefuseAllResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Receives the refuse-all body. A failed request leaves the controller's invitation
			// state as it was, because nothing is called.
			_controller.ResponseGuildInviteRefuseAll(body);
        }
        else
        {
        }
    }
    #endregion
}

/// <summary>
/// Handles the reply to refusing a single invitation. The shape is the same as refuse-all, but the
/// body type and callback are separate.
/// </summary>
public class GuildInviteRefuseHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildInviteRefuseHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildInviteRefuseHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildInviteRefuseResponseBody body = Body.DeserializeRaw<GuildInviteRefuseResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildInviteRefuse(body);
        }
        else
        {
        }
    }
    #endregion
}

/// <summary>
/// Handles the event sent when this player receives a guild invitation. The payload under
/// EVENT_DATA becomes an SEBGuildInvitedEventBody.
/// </summary>
public class GuildInvitedEventHandler : PhotonEventHandler
{
    private GameUIController _controller;

    public GuildInvitedEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    /// <summary>
    /// 이벤트 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서브 이벤트 코드
    /// </summary>
    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    /// <summary>
    /// 클레스 중심이벤트 처리 함수
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnHandleEvent(EventData eventData)
    {
        Debug.Log("SEBGuildInvitedEventBody::OnHandleEvent : " + eventData.Code);

        if (_controller != null)
        {
            // Deserialization happens only inside the null guard, so the event payload is never
            // read when there is no controller.
            SEBGuildInvitedEventBody body = Body.DeserializeRaw<SEBGuildInvitedEventBody>(((byte[])eventData.Parameters[(byte)ParameterCode.EVENT_DATA]));

            _controller.ResponseGuildInvitedEvent(body);
        }
    }
}

/// <summary>
/// Handles the reply to handing over guild leadership. On GUILD_ERROR_BASE it calls
/// GuildTargetCharacterException, which is a third variant alongside GuildException and
/// GuildTargetException.
/// </summary>
public class GuildMandateHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildMandateHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildMandateHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildMandateResponseBody body = Body.DeserializeRaw<GuildMandateResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildMandate(body);
        }
		else if (response.ReturnCode == (int)ResultCode.GUILD_ERROR_BASE)
		{
			// Matches only the exact base code. Any other failure is logged and dropped.
			_controller.GuildTargetCharacterException();
		}
    }
    #endregion
}

/// <summary>
/// Handles the event announcing a member's grade change. Unlike the other event handlers it writes
/// no log line, so these events leave no trace in the Unity console.
/// </summary>
public class GuildMemberGradeChangedEventHandler : PhotonEventHandler
{
    private GameUIController _controller;

    public GuildMemberGradeChangedEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    /// <summary>
    /// 이벤트 코드
    /// </summary>
    public override byte Code
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 서브 이벤트 코드
    /// </summary>
    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    /// <summary>
    /// 클레스 중심이벤트 처리 함수
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnHandleEvent(EventData eventData)
    {
        // The null check is the only guard. A payload of the wrong type under EVENT_DATA still
        // makes the byte[] cast throw.
        if (_controller != null)
        {
            SEBGuildMemberGradeChangedEventBody body = Body.DeserializeRaw<SEBGuildMemberGradeChangedEventBody>(((byte[])eventData.Parameters[(byte)ParameterCode.EVENT_DATA]));

            _controller.ResponseGuildMemberGradeChangedEvent(body);
        }
    }
}

/// <summary>
/// Handles the reply to registering a guild message. Success forwards the body, and every failure
/// is logged only.
/// </summary>
public class GuildMessageRegisterHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildMessageRegisterHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildMessageRegisterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildMessageRegisterResponseBody body = Body.DeserializeRaw<GuildMessageRegisterResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildMessageRegister(body);
        }
        else
        {
        }
    }
    #endregion
}

/// <summary>
/// Handles the reply for guild-owned buff info. Only OK is forwarded, and the empty else drops
/// other codes.
/// </summary>
public class GuildOwnBuffInfoHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildOwnBuffInfoHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildOwnBuffInfoHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildOwnBuffInfoResponseBody body = Body.DeserializeRaw<GuildOwnBuffInfoResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			_controller.ResponseGuildOwnBuffInfo(body);
        }
        else
        {
        }
    }
    #endregion
}

/// <summary>
/// Handles the reply to levelling up a guild-owned buff. Success passes the level-up body to the
/// controller, and failures produce only the log entry.
/// </summary>
public class GuildOwnBuffLevelUpHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildOwnBuffLevelUpHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildOwnBuffLevelUpHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildOwnBuffLevelUpResponseBody body = Body.DeserializeRaw<GuildOwnBuffLevelUpResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Called only on OK. If a level-up fails, the controller is not told, so any pending
			// UI state it holds stays unchanged.
			_controller.ResponseGuildOwnBuffLevelUp(body);
        }
        else
        {
        }
    }
    #endregion
}

/// <summary>
/// Handles the reply to receiving a guild-owned buff. It follows the same success-only pattern as
/// the other buff handlers.
/// </summary>
public class GuildOwnBuffReceiveHandler : PhotonOperationHandler
{
    #region 멤버 변수
	private GameUIController _controller;
    #endregion

    public GuildOwnBuffReceiveHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    #region IPhotonOperation 멤버
    /// <summary>
    /// 데이터 전송에 사용되는 핸들러 코드
    /// </summary>
    public override byte Code
    {
        get
        {
			return 0;
        }
    }

    /// <summary>
    /// 서버로 부터 받은 응답 데이터를 처리합니다.
    /// </summary>
    /// <param name="response"></param>
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("GuildOwnBuffReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (int)ResultCode.OK)
        {
			GuildOwnBuffReceiveResponseBody body = Body.DeserializeRaw<GuildOwnBuffReceiveResponseBody>(((byte[])response.Parameters[(byte)ParameterCode.RESPONSE_DATA]));

			// Receives the body for a successful buff receipt. Other codes end after the log line
			// written earlier in this method.
			_controller.ResponseGuildOwnBuffReceive(body);
        }
        else
        {
        }
    }
    #endregion
}
