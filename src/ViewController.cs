using System;
using System.Collections.Generic;

using ClientCommon;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// Base of the view controllers. A new controller becomes the one PhotonEngine hands responses and
/// events to. A response goes to the handler registered under its command name (parameter 0), an
/// event to the handler registered under its server event name (parameter 0).
/// </summary>
public class ViewController : IViewController
{
    private View m_controlledView;

    private HandlerTable<PhotonOperationHandler> m_operationHandlers = new HandlerTable<PhotonOperationHandler>();

    private HandlerTable<PhotonEventHandler> m_eventSubCodeHandlers = new HandlerTable<PhotonEventHandler>();

    public ViewController(View controlledView, byte subOperationCode)
    {
        m_controlledView = controlledView;

        if (PhotonEngine.Instance != null)
            PhotonEngine.Instance.Controller = this;
    }

    public View ControlledView
    {
        get { return m_controlledView; }
    }

    /// <summary>
    /// Operation handlers by command name.
    /// </summary>
    protected HandlerTable<PhotonOperationHandler> OperationHandlers
    {
        get { return m_operationHandlers; }
    }

    /// <summary>
    /// Event handlers by server event name.
    /// </summary>
    protected HandlerTable<PhotonEventHandler> EventSubCodeHandlers
    {
        get { return m_eventSubCodeHandlers; }
    }

    /// <summary>
    /// The engine's Instantiate and Destroy, which the controllers call as their own.
    /// </summary>
    protected static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation) { return UnityEngine.Object.Instantiate(original, position, rotation); }

    protected static T Instantiate<T>(T original) where T : UnityEngine.Object { return UnityEngine.Object.Instantiate(original); }

    protected static void Destroy(UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }

    public void AddOperationHandler(ClientCommandName name, PhotonOperationHandler handler)
    {
        m_operationHandlers[(short)name] = handler;
    }

    public void AddEventSubCodeHandler(ClientEventName name, PhotonEventHandler handler)
    {
        m_eventSubCodeHandlers[(short)name] = handler;
    }

    public void SendOperation(OperationRequest request, bool sendReliable, byte channelId, bool encrypt)
    {
        PhotonEngine.Instance.SendOp(request, sendReliable, (Channel)channelId, encrypt);
    }

    public void OnOperationResponse(OperationResponse response)
    {
        int nName = Convert.ToInt32(response.Parameters[0]);

        PhotonOperationHandler handler;
        if (m_operationHandlers.TryGetValue(nName, out handler))
            handler.OnHandleResponse(response);
        else
            Debug.LogWarning("[" + GetType().Name + "] no handler for command " + nName + " (return code " + response.ReturnCode + ")");
    }

    public void OnEvent(EventData eventData)
    {
        int nName = Convert.ToInt32(eventData.Parameters[0]);

        PhotonEventHandler handler;
        if (m_eventSubCodeHandlers.TryGetValue(nName, out handler))
            handler.OnHandleEvent(eventData);
        else
            Debug.LogWarning("[" + GetType().Name + "] no handler for event " + nName);
    }

    /// <summary>
    /// Handlers keyed by name. Names are added as numbers or as the name enums themselves.
    /// </summary>
    public class HandlerTable<THandler> : Dictionary<int, THandler>
    {
        public void Add(Enum name, THandler handler)
        {
            Add(Convert.ToInt32(name), handler);
        }
    }
}
