/*
 * Handles the mount-enchant reply and passes the deserialized body to the controller on success.
 * The failure branch tests return code 102, not 101 as the gear handlers do, and shows a toast;
 * any other code is only logged.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EnchantMountHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EnchantMountHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.ENCHANT_MOUNT; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EnchantMountHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        // On success the BODY parameter must be a byte array, since it is indexed and cast without
        // a check.
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)

        {
            var body = Body.DeserializeRaw<CommandBody.EnchantMountResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEnchantMount(body);
        }
        else if (response.ReturnCode == 102)
        {
            _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
        }
    }
}
