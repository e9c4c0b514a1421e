/*
 * Handles the gear-enchant reply. On success the controller gets the body, and if the enchant
 * itself succeeded, the daily-active entry with ObjectType 10 has its current count raised by one.
 * Return code 101 is routed to the controller's trade exception message with the argument 99.
 */
using ExitGames.Client.Photon;
using ClientCommon;
using UnityEngine;

public class EnchantGearHandler : PhotonOperationHandler
{
    private GameUIController _controller;
    public EnchantGearHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)CommandCode.ENCHANT_GEAR; }
    }

    public override void OnHandleResponse(OperationResponse response)
    {
        Debug.Log("EnchantGearHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode == (short)ClientCommon.ReturnCode.SUCCESS)

        {
            var body = Body.DeserializeRaw<CommandBody.EnchantGearResponseBody>((byte[])response.Parameters[(byte)ParameterCode.BODY]);
            _controller.ResponseEnchantGear(body);

            // The controller sees the body before the counter moves. Example: a count of 3 becomes
            // 4 after one successful enchant, while a reply whose success flag is false leaves it
            // at 3.
            if (body.success)
            {
                // List.Find returns null when no entry has ObjectType 10, so such an entry must
                // exist before an enchant succeeds.
                Config.instance.DailyActiveEntryList.Find(entry => entry.ObjectType == 10).CurrentObjectCount++;
            }
        }
        else if (response.ReturnCode == 101)
        {
            _controller.TradeExceptionMessage(99);
        }
    }
}
