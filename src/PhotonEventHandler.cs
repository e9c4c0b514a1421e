using ExitGames.Client.Photon;

/// <summary>
/// Base of the handlers for server events. A handler is made with its controller, or with null
/// when it keeps its own reference to what it updates.
/// </summary>
public abstract class PhotonEventHandler : PhotonOperationCommon
{
    protected ViewController _controller;

    protected PhotonEventHandler(ViewController controller)
    {
        _controller = controller;
    }

    /// <summary>
    /// The controller the handler was made with; the handlers read it under these names as well.
    /// </summary>
    protected ViewController Controller
    {
        get { return _controller; }
    }

    protected ViewController controller
    {
        get { return _controller; }
    }

    protected ViewController Listener
    {
        get { return _controller; }
    }

    protected ViewController mController
    {
        get { return _controller; }
    }

    /// <summary>
    /// The Photon event code of the events this handler takes.
    /// </summary>
    public abstract byte Code { get; }

    /// <summary>
    /// The event name within the event code, where a handler names one; the base names none.
    /// </summary>
    public virtual int? SubCode
    {
        get { return null; }
    }

    public abstract void OnHandleEvent(EventData eventData);
}
