using ExitGames.Client.Photon;

/// <summary>
/// Base of the handlers for command replies. A handler is made with its controller, or with null
/// when it keeps its own reference to what it updates.
/// (PhotonOperationHandler.cs holds handlers of the guild commands, so the base has this file.)
/// </summary>
public abstract class PhotonOperationHandler
{
    protected ViewController _controller;

    protected PhotonOperationHandler(ViewController controller)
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

    protected ViewController protocolProxy
    {
        get { return _controller; }
    }

    /// <summary>
    /// The Photon operation code of the replies this handler takes.
    /// </summary>
    public abstract byte Code { get; }

    public abstract void OnHandleResponse(OperationResponse response);
}
