/*
 * Processes the reply to the dungeon king event reward claim. Success hands the body to the
 * controller. Failure codes 101 to 106 each choose their own mix of closing the special event
 * popup, an alert, or a toast, and then the controller is still called with null in place of a
 * body. The loading indicator is switched off on both paths.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class DungeonKingEventRewardReceiveHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public DungeonKingEventRewardReceiveHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.DUNGEONKING_EVENT_REWARD_RECEIVE; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("DungeonKingEventRewardReceiveHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ReturnCode.SUCCESS)
        {
            var body = Body.DeserializeRaw<CommandBody.DungeonKingEventRewardReceiveResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ReceiveDungeonKingEventRewardReceive(body);
        }
        else
        {
            // Code 101 only closes the popup and shows no message.
            if (response.ReturnCode == 101)
            {
                _controller._view.CloseSpecialEventPopup();
            }
            else if (response.ReturnCode == 102)
            {
                _controller._view.CloseSpecialEventPopup();
                _controller._view.DisplayToastMessage(Config.instance.Dic["A22_TXT_039"], 0, ToastPosition.Center);
            }
            else if (response.ReturnCode == 103)
            {
                _controller._view.Alert(Config.instance.Dic["A35_TXT_031"], Config.instance.Dic["A03_BTN_011"], null);
                _controller._view.CloseSpecialEventPopup();
            }
            else if (response.ReturnCode == 104)
            {
                _controller._view.Alert(Config.instance.Dic["A35_TXT_030"], Config.instance.Dic["A03_BTN_011"], null);
                _controller._view.CloseSpecialEventPopup();
            }
            else if (response.ReturnCode == 105)
            {
                _controller._view.Alert(Config.instance.Dic["A35_TXT_030"], Config.instance.Dic["A03_BTN_011"], null);
                _controller._view.CloseSpecialEventPopup();
            }
            else if (response.ReturnCode == 106)
            {
                _controller._view.DisplayToastMessage(Config.instance.Dic["A35_TXT_008"], 0, ToastPosition.Center);
            }

            // Runs for every non-success code, including codes outside 101 to 106, so
            // ReceiveDungeonKingEventRewardReceive must accept null.
            _controller.ReceiveDungeonKingEventRewardReceive(null);
        }

        // Sits after the if/else, so the loading state is cleared on success and on every failure
        // code.
        _controller._view.SetLoading(false,true);
    }
}
