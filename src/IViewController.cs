using ExitGames.Client.Photon;

/// <summary>
/// A view's controller, as PhotonEngine sees it: it takes each operation response and event.
/// </summary>
public interface IViewController
{
    void OnOperationResponse(OperationResponse response);

    void OnEvent(EventData eventData);
}
