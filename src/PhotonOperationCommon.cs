/// <summary>
/// Codes shared by the client's Photon side. The event handlers derive from this class, so they
/// name its codes directly. Handlers report these as their Code; replies and events are routed
/// by command and event name, not by these codes.
/// </summary>
public abstract class PhotonOperationCommon
{
    /// <summary>
    /// Which server a view's controller is made for, passed as its sub-operation code.
    /// </summary>
    public static class PhotonConnectType
    {
        public const byte TestServer = 1;
    }

    public enum PhotonOperationCode : byte
    {
        SetMonsterOwnership,
        StartTakeOffMotion,
        StartTakeOff,
        StartLanding,
        UnRidePet,
    }

    public enum PhotonEventCode : byte
    {
        /// <summary>
        /// Events that carry a body, which is every server event.
        /// </summary>
        BodyTypeEvent = 0,

        INVALIDVALUE = 255,
    }

    /// <summary>
    /// Parameter keys of a server event.
    /// </summary>
    public enum PhotonParameterCode : byte
    {
        /// <summary>
        /// The serialized event body.
        /// </summary>
        Data = 1,
    }
}
