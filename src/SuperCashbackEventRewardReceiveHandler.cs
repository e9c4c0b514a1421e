/*
 * Handles the reply to the super cashback reward claim. On Success the Body bytes are deserialized
 * and passed to ReceiveSuperCashbackEventRewardReceive. On failure, four return codes each show a
 * centred toast whose text is looked up by key in Config.instance.Dic. Each toast is then followed
 * either by closing the new-server popup or by calling SendLevelUpMasterEventInfo. After these
 * checks the same receive method is called with null, so the controller hears about every failure
 * code, whether it is listed or not.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class SuperCashbackEventRewardReceiveHandler : PhotonOperationHandler
{
    private GameUIController _controller;

    // 생성자
    public SuperCashbackEventRewardReceiveHandler(GameUIController controller) : base(null)
    {
        _controller = controller;
    }

    // Override
    // Code
    public override byte Code
    {
        get
        {
            return (byte)ProtocolCode.OperationCode.SuperCashbackEventRewardReceive;
        }
    }

    // OnHandleResponse
    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("SuperCashbackEventRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

        if (response.ReturnCode == (short)ProtocolCode.ReturnCode.Success)
        {
            SuperCashbackEventRewardReceiveResponseBody body = Body.DeserializeRaw<SuperCashbackEventRewardReceiveResponseBody>((byte[])response.Parameters[(byte)ParameterKey.ParameterCode.Body]);

            _controller.ReceiveSuperCashbackEventRewardReceive(body);
        }
        else
        {
            // RewardAlreadyReceive and ServerNotOpenedYet both close the new-server popup after
            // their toast; only the text key differs.
            if (response.ReturnCode == (short)ProtocolCode.ReturnCode.RewardAlreadyReceive)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_025"], 0, ToastPosition.Center);
                _controller._view.CloseNewServerPopup();
            } 
			else if (response.ReturnCode == (short)ProtocolCode.ReturnCode.ServerNotOpenedYet)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
                _controller._view.CloseNewServerPopup();
            }
			else if (response.ReturnCode == (short)ProtocolCode.ReturnCode.NotOwnDia)
			{
				_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_024"], 0, ToastPosition.Center);
				// For NotOwnDia, a level-up master event info request is sent instead of closing
				// the popup.
				_controller.SendLevelUpMasterEventInfo();
			}
				else if (response.ReturnCode == (short)ProtocolCode.ReturnCode.InventoryIsFull)
				{
					// Only the InventoryIsFull branch records its outcome in
					// Config.instance.LastestReturnValue, and it does so before the toast.
					Config.instance.LastestReturnValue = ReturnValue.Error_InventoryIsFull;
					_controller._view.DisplayToastMessage(Config.instance.Dic["A34_TXT_023"], 0, ToastPosition.Center);
					_controller.SendLevelUpMasterEventInfo();
				}

            // Runs for every non-Success code, so ReceiveSuperCashbackEventRewardReceive has to
            // accept a null body.
            _controller.ReceiveSuperCashbackEventRewardReceive(null);
        }
    }
}
