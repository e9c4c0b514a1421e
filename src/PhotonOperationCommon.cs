/// <summary>
/// Codes shared by the client's Photon side. Handlers report these as their Code; replies and
/// events are routed by command and event name, not by these codes.
/// </summary>
public static class PhotonOperationCommon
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
}
