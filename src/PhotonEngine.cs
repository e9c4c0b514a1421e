using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// Owns the Photon peer for the whole run. It connects to ServerAddress, services the peer every
/// frame, and hands each operation response and event to the current view's controller.
/// </summary>
public class PhotonEngine : MonoBehaviour, IPhotonPeerListener
{
    public static PhotonEngine Instance { get; private set; }

    /// <summary>
    /// The game server's Photon address, "host:port".
    /// </summary>
    public string ServerAddress { get; set; }

    public string ApplicationName { get; set; }

    public PhotonPeer Peer { get; private set; }

    public PeerStateValue State
    {
        get { return Peer.PeerState; }
    }

    /// <summary>
    /// The controller that receives responses and events; each new ViewController sets itself here.
    /// </summary>
    public IViewController Controller { get; set; }

    /// <summary>
    /// Creates the engine on its own object, kept across scene loads, unless it exists already; an
    /// existing engine keeps its settings.
    /// </summary>
    public static void UseExistingOrCreateNewPhotonEngine(string sServerAddress, string sApplicationName)
    {
        if (Instance != null)
            return;

        GameObject go = new GameObject("PhotonEngine");
        DontDestroyOnLoad(go);

        Instance = go.AddComponent<PhotonEngine>();
        Instance.ServerAddress = sServerAddress;
        Instance.ApplicationName = sApplicationName;
        Instance.Peer = new PhotonPeer(Instance, ConnectionProtocol.Tcp);
    }

    /// <summary>
    /// Connects to ServerAddress, unless the peer is connected or connecting already.
    /// </summary>
    public void Initialize()
    {
        if (Peer.PeerState == PeerStateValue.Disconnected)
            Peer.Connect(ServerAddress, ApplicationName);
    }

    public void SendOp(OperationRequest request, bool sendReliable, Channel channel, bool encrypt)
    {
        Peer.OpCustom(request, sendReliable, (byte)channel, encrypt);
    }

    public void Disconnect()
    {
        Peer.Disconnect();
    }

    private void Update()
    {
        Peer.Service();
    }

    public void DebugReturn(DebugLevel level, string message)
    {
        Debug.Log("[PhotonEngine] " + level + ": " + message);
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        Debug.Log("[PhotonEngine] status: " + statusCode);
    }

    public void OnOperationResponse(OperationResponse operationResponse)
    {
        if (Controller != null)
            Controller.OnOperationResponse(operationResponse);
    }

    public void OnEvent(EventData eventData)
    {
        if (Controller != null)
            Controller.OnEvent(eventData);
    }
}
