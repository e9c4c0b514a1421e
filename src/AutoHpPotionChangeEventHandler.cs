/*
 * Handles a server-pushed event rather than an operation reply: when the AutoHpPotionChange event
 * arrives, its raw body is deserialized and handed to GameUIController.UpdateAutoHpPotion. There
 * is no return code to check; the only guard is a non-null controller.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

/// <summary>
/// 자동 상처 치료 이벤트
/// </summary>
public class AutoHpPotionChangeEventHandler : PhotonEventHandler
{
    /// <summary>
    /// Parameter key under which the event carries its raw body; operation replies use
    /// ParameterCode.RawBody instead.
    /// </summary>
    private const byte EventRawBodyParameterCode = 1;

    private GameUIController _controller;

    public AutoHpPotionChangeEventHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    override public byte Code
    {
        get
        {
            return (byte)EventCode.AutoHpPotionChange;
        }
    }

    /// <summary>
    /// Returns the base value unchanged.
    /// </summary>
    override public int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    override public void OnHandleEvent(EventData eventData)
    {
        Debug.Log("SEBAutoHpPotionChangeEventBody::OnHandleEvent : " + eventData.Code);
        // A handler built with a null controller ignores the event, body included.
        if (_controller != null)
        {
            byte[] rawBody = (byte[])eventData.Parameters[EventRawBodyParameterCode];
            SEBAutoHpPotionChangeEventBody body = Body.DeserializeRaw<SEBAutoHpPotionChangeEventBody>(rawBody);
            _controller.UpdateAutoHpPotion(body);
        }
    }
}
