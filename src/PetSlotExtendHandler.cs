/*
 * Handles the reply to extending pet slots. On OK it decodes the body and passes only its dia
 * value to ResponsePetSlotExtend; on any other code it only logs.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;

public class PetSlotExtendHandler : PhotonOperationHandler
	{
		private GameUIController _controller;

		public PetSlotExtendHandler(GameUIController controller)
			: base(null)
		{
			_controller = controller;
		}
		
		public override byte Code
		{
			get { return Operations.PetExtendSlot; }
		}
		
		public override void OnHandleResponse(OperationResponse response)
		{
			Debug.Log("PetSlotExtendHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage );
			
			if (response.ReturnCode == (short) OperationReturnCode.OK) //성공
			{
				PetSlotExtendResponseBody petSlotExtendBody = Body.DeserializeRaw<PetSlotExtendResponseBody>((byte[]) response.Parameters[GameOperationParameterKey.Body]);
				// Only dia is taken from the body; nothing else in it is read here.
				_controller.ResponsePetSlotExtend(petSlotExtendBody.dia);
			}
		}
	}
