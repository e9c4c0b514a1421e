/*
 * Registers a response handler for the EQUIP_MOUNT command code. Its response callback has an
 * empty body, so a reply changes no client state and is not logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EquipMountHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EquipMountHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.EQUIP_MOUNT; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
    }
}
