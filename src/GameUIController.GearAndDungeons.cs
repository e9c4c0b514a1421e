/*
 * Each Send method here builds a command or event body from its arguments and hands it to
 * SendGenericCommand or SendGenericEvent. The matching Response or Event method applies the
 * server's reply to Config.instance.SelectedPlayCharacter or to other Config.instance data, then
 * refreshes _view. Some pairs pass request data through fields: m_bAuto, m_nTempSlotId,
 * m_sTempAccountHeroGearId and m_nRequiredBattlePower are written by the Send side and read back
 * by the Response side. Because of that, a response must follow its own send with no second send
 * of the same kind in between. Chat history lives in m_chatList, which is capped and can be
 * replayed into the view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ClientEventBody;
using ClientCommon.PacketData;

public partial class GameUIController {

	#region Public
	
	/// <summary>
	/// Writes the given values straight into the selected character and redraws the stat view;
	/// nothing is sent to the server here.
	/// </summary>
	public void UpdateCharacterStats(int nStrength, int nAgility, int nStemina, int nIntelligence, int nRemainStat, int nDia)
	{
		Character character = Config.instance.SelectedPlayCharacter;
		character.StatStrength = nStrength;
		character.StatAgility = nAgility;
		character.StatStamina = nStemina;
		character.StatIntelligence = nIntelligence;
		character.StatPoint = nRemainStat;
		// Any value of -1 or lower leaves Dia untouched, so callers pass -1 when the currency did
		// not change; 0 passes the test and sets Dia to zero.
		if( nDia > -1 )
		{
			Config.instance.SelectedPlayCharacter.Dia = nDia;
		}
		_view.UpdateStats();
	}

	/// <summary>
	/// The requested flag is only kept in m_bAuto here; the character's StatAutoDistribution
	/// changes later, when UpdateStatAutoDistribution copies m_bAuto across.
	/// </summary>
	public void SendSetStatAutoDistribution(bool bAuto)
	{
		Debug.Log("SetStatAutoDistribution");
		m_bAuto = bAuto;
		ClientCommon.CommandBody.SetStatAutoDistributionCommandBody reqData = new ClientCommon.CommandBody.SetStatAutoDistributionCommandBody( );
		reqData.statAutoDistribution = bAuto;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.SetStatAutoDistribution, true );
	}

	/// <summary>
	/// Applies whatever m_bAuto last held, so it should only run after SendSetStatAutoDistribution;
	/// called first, it writes the field's earlier value.
	/// </summary>
	public void UpdateStatAutoDistribution()
	{
		Config.instance.SelectedPlayCharacter.StatAutoDistribution = m_bAuto;
		_view.UpdateStatAutoDistribution();
	}

	/// <summary>
	/// The four values go into the ToAdd fields, so they are increments to spend, not new totals;
	/// no local state changes here.
	/// </summary>
	public void SendSetStat(int nStrength, int nAgility, int nStemian, int nIntelligence)
	{
		Debug.Log("SetStat");
		ClientCommon.CommandBody.SetStatCommandBody reqData = new ClientCommon.CommandBody.SetStatCommandBody( );
		reqData.strengthToAdd = nStrength;
		reqData.agilityToAdd = nAgility;
		reqData.staminaToAdd = nStemian;
		reqData.intelligenceToAdd = nIntelligence;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.SetStat, true );
	}

	/// <summary>
	/// Slot and gear id are stored before sending, because ResponseEquipGear reads them to find the
	/// gear and the target slot.
	/// </summary>
	public void SendEquipGear(int nSlotId, string sAccountHeroGearId)
	{
		m_nTempSlotId = nSlotId;
		m_sTempAccountHeroGearId = sAccountHeroGearId;
		ClientCommon.CommandBody.EquipGearCommandBody reqData = new ClientCommon.CommandBody.EquipGearCommandBody( );
		reqData.gearSlotId = nSlotId;
		// new Guid throws a FormatException on a malformed id; by then the two temp fields have
		// already been overwritten and nothing has been sent.
		reqData.accountHeroGearId = new Guid( sAccountHeroGearId );
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.EquipGear, true );
	}

	

	/// <summary>
	/// nArrInvenSlot holds the inventory slot numbers for gear that goes back to the inventory, and
	/// it is read in order. Example: a two-hand left-hand item replaces an occupied left slot while
	/// the right hand is filled. The old left gear lands in nArrInvenSlot[0], the right-hand gear
	/// in nArrInvenSlot[1], so the array needs length 2 in that case.
	/// </summary>
	public void ResponseEquipGear(int[] nArrInvenSlot)
	{
		int nSlotIndex = 0;
		bool bUnequip = false;
		Debug.Log(m_sTempAccountHeroGearId+":"+nArrInvenSlot.Length);
		// The gear must still be in the inventory under m_sTempAccountHeroGearId; if Find returns
		// null, the next line throws. The type test runs before the cast, so items that are not
		// gear are never cast.
		InventorySlot targetInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate( InventorySlot a ) {return (a.SlotItemType == (byte)InventorySlotItemType.HeroGear && (a.SlotItem as HeroGear).AccountHeroGearId == m_sTempAccountHeroGearId);});
		HeroGear targetNewGear = targetInventorySlot.SlotItem as HeroGear;

		// Null means the target equip slot is empty, which selects the add branch below; otherwise
		// the gear is swapped into the existing entry.
		EquippedHeroGear targetEquippedSlot = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate( EquippedHeroGear a ) {return (a.SlotId == m_nTempSlotId);});
		EquippedHeroGear subEquippedSlot = null;
		if( targetEquippedSlot == null )
		{
			// Empty slot: a new equipped entry is created, and the gear's inventory slot is
			// dropped without using any number from nArrInvenSlot.
			Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Add( new EquippedHeroGear(){ SlotId = m_nTempSlotId, HeroGear = targetNewGear } );
			Config.instance.SelectedPlayCharacter.InventoryList.Remove(targetInventorySlot);
		
			//양손 갑옷 입을떄 슬롯 체크
			EquippedHeroGear oldShield = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate( EquippedHeroGear a ) {return (a.SlotId == (int)EquipSlot.LEFTHAND);});
			// Left-hand gear marked TwoHand is moved out when the new gear's own slot is the right
			// hand. It goes to inventory slot nArrInvenSlot[0], and the view is told to clear the
			// left hand.
			if( oldShield != null && oldShield.HeroGear.TwoHand && targetNewGear.EquippedSlotId == (int)EquipSlot.RIGHTHAND )
			{
				HeroGear toDelGear = oldShield.HeroGear;
				Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Remove( oldShield );
				Config.instance.SelectedPlayCharacter.InventoryList.Add( new InventorySlot(){ SlotNo = nArrInvenSlot[0], SlotItemType = (byte)InventorySlotItemType.HeroGear, SlotItem = toDelGear, Count = 1 } );
				_view.UpdateUnequipGear((int)EquipSlot.LEFTHAND, nArrInvenSlot[0] );
			}
		}
		else
		{
			// Occupied slot: the same entry object is reused with the new gear, and the displaced
			// gear takes the first returned slot number, which advances nSlotIndex to 1.
			HeroGear oldGear = targetEquippedSlot.HeroGear;
			targetEquippedSlot.HeroGear = targetNewGear;
			Config.instance.SelectedPlayCharacter.InventoryList.Remove(targetInventorySlot);
			Config.instance.SelectedPlayCharacter.InventoryList.Add( new InventorySlot(){ SlotNo = nArrInvenSlot[nSlotIndex++], SlotItemType = (byte)InventorySlotItemType.HeroGear, SlotItem = oldGear, Count = 1 } );
		}

		// A two-hand item for the left hand also clears the right hand. The right-hand gear takes
		// the next unused slot number, and bUnequip tells the view about it.
		if( targetNewGear.EquippedSlotId == (int)EquipSlot.LEFTHAND && targetNewGear.TwoHand )
		{
			subEquippedSlot = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find( delegate( EquippedHeroGear a ) { return (a.SlotId == (int)EquipSlot.RIGHTHAND); } );
			if( subEquippedSlot != null )
			{
				HeroGear oldGear = subEquippedSlot.HeroGear;
				Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Remove(subEquippedSlot);
				Config.instance.SelectedPlayCharacter.InventoryList.Add( new InventorySlot(){ SlotNo = (nArrInvenSlot[nSlotIndex++]), SlotItemType = (byte)InventorySlotItemType.HeroGear, SlotItem = oldGear, Count = 1 } );
				bUnequip = true;
			}
		}

		// Stats are recomputed from the final equipped list, after every move above, so bonuses
		// from removed gear are dropped.
		Config.instance.SelectedPlayCharacter.UpdateCharacterStat(Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		// The view gets the slot that was equipped, whether the right hand was emptied, the
		// inventory slot the new gear left, and the full list of returned slot numbers.
		_view.UpdateEquipGear(m_nTempSlotId, bUnequip, targetInventorySlot.SlotNo, nArrInvenSlot);
		// The temp fields are cleared to -1 and null, so a later response without a new send
		// cannot reuse them.
		m_nTempSlotId = -1;
		m_sTempAccountHeroGearId = null;
		// In the GouthanMine location, the player object's weapon and shield are hidden again
		// after every equip change.
		if(InGameController.Inst.Location== PlayerLocation.GouthanMine)
		{ 
			InGameController.Inst.FindPlayer().GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
			InGameController.Inst.FindPlayer().GetComponent<SwitchEquipment>().SetVisibleShield(false);
		}
	}

	/// <summary>
	/// Only the slot id is kept; ResponseUnequipGear uses it to find which equipped entry to
	/// remove.
	/// </summary>
	public void SendUnequipGear(int nSlotId)
	{
		Debug.Log("SendUnequipGear");
		m_nTempSlotId = nSlotId;
		ClientCommon.CommandBody.UnequipGearCommandBody reqData = new ClientCommon.CommandBody.UnequipGearCommandBody( );
		reqData.gearSlotId = nSlotId;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.UnequipGear, true );
	}

	/// <summary>
	/// nSlotNo is the inventory slot the server chose for the removed gear. If no equipped entry
	/// matches m_nTempSlotId, Find returns null and the next line throws.
	/// </summary>
	public void ResponseUnequipGear(int nSlotNo)
	{
		EquippedHeroGear targetEquippedSlot = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate( EquippedHeroGear a ) {return (a.SlotId == m_nTempSlotId);});
		HeroGear toDelGear = targetEquippedSlot.HeroGear;
		Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Remove(targetEquippedSlot);
		Config.instance.SelectedPlayCharacter.InventoryList.Add( new InventorySlot(){ SlotNo = nSlotNo, SlotItemType = (byte)InventorySlotItemType.HeroGear, SlotItem = toDelGear, Count = 1 } );
		Config.instance.SelectedPlayCharacter.UpdateCharacterStat(Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		
		_view.UpdateUnequipGear(m_nTempSlotId, nSlotNo);
		m_nTempSlotId = -1;
		if(InGameController.Inst.Location == PlayerLocation.GouthanMine)
		{ 
			InGameController.Inst.FindPlayer().GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
			InGameController.Inst.FindPlayer().GetComponent<SwitchEquipment>().SetVisibleShield(false);
		}
	}

	/// <summary>
	/// Chat goes out through SendGenericEvent instead of a command, and nothing is added to
	/// m_chatList here.
	/// </summary>
	public void SendChat( byte chatType, string sMsg, PacketData.PDChatItem[] chatItemList )
	{
		ClientEventBody.CEBChatEventBody eventData = new ClientEventBody.CEBChatEventBody();
		eventData.chatType = chatType;
		eventData.message = sMsg;
		eventData.chatItemList = chatItemList;

		SendGenericEvent( eventData, ClientEventName.Chat, true );
	}

	/// <summary>
	/// The history is capped: when an add brings it to 500 entries, the oldest 100 are removed. For
	/// example, the 500th message leaves 400 stored. Only the new message is passed to the view.
	/// </summary>
	public void EventChat( Chat chat)
	{
		m_chatList.Add(chat);
		if(m_chatList.Count >= 500)
		{
			for( int i=0; i<100; i++ )
			{
				m_chatList.RemoveAt(0);
			}
		}
		_view.EventChat( chat );
	}

	/// <summary>
	/// Replays the whole stored history into the view, oldest first, for example when the chat
	/// popup is opened.
	/// </summary>
	public void InitializePopChat()
	{
		for(int i=0; i<m_chatList.Count; i++ )
		{
			_view.UpdateChattingMessage(m_chatList[i]);
		}
	}

	/*장비 정보창 열기*/
	public void SendAccountHeroGearInfo( int nAccountHeroId, string sAccountHeroGearId )
	{
		// A malformed id string throws here, before any request is built.
		Guid accountHeroGearId = new Guid( sAccountHeroGearId );
		ClientCommon.CommandBody.AccountHeroGearInfoCommandBody reqData = new ClientCommon.CommandBody.AccountHeroGearInfoCommandBody( );
		reqData.accountHeroId = nAccountHeroId;
		reqData.accountHeroGearId = accountHeroGearId;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.AccountHeroGearInfo, true );
	}

	/// <summary>
	/// The gear packet is turned into a HeroGear only for display; the inventory and equipped lists
	/// are left as they are.
	/// </summary>
	public void ResponseAccountHeroGearInfo( ClientCommon.CommandBody.AccountHeroGearInfoResponseBody accountHeroGearInfoResponseBody)
	{
		PacketData.PDAccountHeroGearEx data = accountHeroGearInfoResponseBody.targetAccountHeroGear;
		HeroGear gear = MakeHeroGear( data );
		_view.UpdateAccountHeroGearInfo( gear );
	}


	public void NotFoundCharacter()
	{
		_view.NotFoundCharacter();
	}

	public void NotFoundGear()
	{
		_view.NotFoundGear();
	}

	/// <summary>
	/// Only switches the post button on; no mail data is requested here.
	/// </summary>
	public void EventNewMail()
	{
		Debug.Log("EventNewMail");
		_view.TurnPostButton(true);
	}

	/// <summary>
	/// The input is a list of gear ids separated by backticks, for example "id1`id2", which gives
	/// two Guids. Every piece must parse, so an empty piece from a trailing backtick throws. The
	/// raw string is kept for ResponseDisassembleGear.
	/// </summary>
	public void SendDisassembleGear( string sAccountHeroGears )
	{
		m_sTempAccountHeroGearId = sAccountHeroGears;
		String[] sHeroGearIds =  sAccountHeroGears.Split('`');
		Guid[] accountHeroGears = new Guid[sHeroGearIds.Length];
		for( int i=0;i<sHeroGearIds.Length;i++ )
		{
			accountHeroGears[i] = new Guid( sHeroGearIds[i] );
		}

		ClientCommon.CommandBody.DisassembleGearCommandBody reqData = new ClientCommon.CommandBody.DisassembleGearCommandBody();
		reqData.accountHeroGears = accountHeroGears;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.DisassembleGear, true );
	}
	
	/// <summary>
	/// Removes each disassembled gear from the inventory, adds nMagicCnt to MagicPowder, then
	/// applies the server's changed slots and opens the result popup.
	/// </summary>
	public void ResponseDisassembleGear( int nMagicCnt, PacketData.PDGearDisassembleResultItem[] items, PacketData.PDInventorySlot[] invenSlots )
	{
		String[] sHeroGearIds =  m_sTempAccountHeroGearId.Split('`');
		foreach(String sAccountHeroGear in sHeroGearIds)
		{
			// Each stored id must still match a gear slot; if one does not, Remove gets null and
			// reading SlotNo below throws.
			InventorySlot targetInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate( InventorySlot a ) {return (a.SlotItemType == (byte)InventorySlotItemType.HeroGear && (a.SlotItem as HeroGear).AccountHeroGearId == sAccountHeroGear);});
		
			Config.instance.SelectedPlayCharacter.InventoryList.Remove(targetInventorySlot);
			_view.UpdateInventorySlot(targetInventorySlot.SlotNo);
		}
		
		Config.instance.SelectedPlayCharacter.MagicPowder += nMagicCnt;
		
		//invenSlot 정보업데이트
		for( int i=0; i<invenSlots.Length; i++ )
		{
			// A slot number that is empty locally gets a new HeroItem slot built from the packet.
			// An existing slot only has its count updated when the item type and item id both
			// match; a slot holding a different item is left alone.
			InventorySlot targetInventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate( InventorySlot a ) {return (a.SlotNo == invenSlots[i].slotNo);});
			if( targetInventorySlot == null )
			{
				Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot(){ SlotNo = invenSlots[i].slotNo, SlotItemType = invenSlots[i].inventoryItemType, SlotItem = new HeroItem(){ ItemId = invenSlots[i].cm_itemId, Owned = invenSlots[i].cm_owned }, Count = invenSlots[i].cm_count});
			}
			else
			{
				if( targetInventorySlot.SlotItemType == invenSlots[i].inventoryItemType && (targetInventorySlot.SlotItem as HeroItem).ItemId == invenSlots[i].cm_itemId )
				{
					targetInventorySlot.Count = invenSlots[i].cm_count;
				}
			}
			_view.UpdateInventorySlot(invenSlots[i].slotNo);
		}
		
		_view.OpenDisassembleGearResult(nMagicCnt, items);
		// Reset to an empty string here, unlike the equip path, which resets to null.
		m_sTempAccountHeroGearId = String.Empty;
	}

	public void SendWhisperChat( int nTargetAccountHeroId, string sTargetNickname, string sMessage, PacketData.PDChatItem[] chatItemList )
	{
		ClientCommon.CommandBody.WhisperChatCommandBody reqData = new ClientCommon.CommandBody.WhisperChatCommandBody( );
		reqData.targetAccountHeroId = nTargetAccountHeroId;
		reqData.targetNicName = sTargetNickname;
		reqData.message = sMessage;
		reqData.chatItemList = chatItemList;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.WhisperChat, true );
	}

	/// <summary>
	/// Only return code 101 produces an alert, with text looked up in Config.instance.Dic; every
	/// other code is ignored here.
	/// </summary>
	public void ResponseWhisperChat(int nRetCd)
	{
		if( nRetCd == 101)
		{
			_view.Alert(Config.instance.Dic["A04_TXT_007"], Config.instance.Dic["A04_BTN_016"], null);
		}
	}

	public void SendArrangeInventory()
	{
		ClientCommon.CommandBody.ArrangeInventoryCommandBody reqData = new ClientCommon.CommandBody.ArrangeInventoryCommandBody( );
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.ArrangeInventory, true );
	}

	
	/// <summary>
	/// Rebuilds the whole inventory in the server's order. A copy is taken first because the live
	/// list is cleared before gear is looked up.
	/// </summary>
	public void ResponseArrangeInventory(PacketData.PDInventorySlot[] invenSlots)
	{
		List<InventorySlot> tempInventory = new List<InventorySlot>(Config.instance.SelectedPlayCharacter.InventoryList);
		Config.instance.SelectedPlayCharacter.InventoryList.Clear();

		for( int i=0; i<invenSlots.Length; i++ )
		{
			if( invenSlots[i].inventoryItemType == (byte)InventorySlotItemType.HeroGear)
			{
				// Existing HeroGear objects are reused by matching Guid.ToString(), which is
				// lowercase and hyphenated, against the stored id strings with an exact
				// comparison. Gear missing from the copy makes Find return null, and reading
				// SlotItem then throws.
				HeroGear gear = tempInventory.Find(delegate( InventorySlot a ) {return (a.SlotItemType == (byte)InventorySlotItemType.HeroGear && (a.SlotItem as HeroGear).AccountHeroGearId == invenSlots[i].eq_accountHeroGearId.ToString() );}).SlotItem as HeroGear;
				Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot(){ SlotNo = invenSlots[i].slotNo, SlotItemType = (byte)InventorySlotItemType.HeroGear, SlotItem = gear, Count = 1 });
			}
			else
			{
				// Items that are not gear are always rebuilt as new HeroItem objects from the
				// packet's item id, owned flag and count.
				Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot(){ SlotNo = invenSlots[i].slotNo, SlotItemType = invenSlots[i].inventoryItemType, SlotItem = new HeroItem(){ ItemId = invenSlots[i].cm_itemId, Owned = invenSlots[i].cm_owned }, Count = invenSlots[i].cm_count});
			}
		}
		
		_view.UpdateInventorySlotAll();
	}

	public void SendAcquireAchieve()
	{
		ClientCommon.CommandBody.AcquireAchieveCommandBody reqData = new ClientCommon.CommandBody.AcquireAchieveCommandBody( );
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.AcquireAchieve, true );
	}

	/// <summary>
	/// Stores the achievement's id, title key and points on the character before the view
	/// refreshes.
	/// </summary>
	public void ResponseAcquireAchieve(ClientCommon.CommandBody.AcquireAchieveResponseBody acquireAchieveResponseBody)
	{
		Config.instance.SelectedPlayCharacter.UpdateAchieve( acquireAchieveResponseBody.achieveId, acquireAchieveResponseBody.achieveTitleKey, acquireAchieveResponseBody.achievePoint );
		_view.UpdateAcquireAchieve();
	}

	public void SendStartTraining()
	{
		ClientCommon.CommandBody.StartTrainingCommandBody reqData = new ClientCommon.CommandBody.StartTrainingCommandBody( );
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.StartTraining, true );
	}

	/// <summary>
	/// Start and end both finish with the same view call, ResponseActiveTraining, which redraws the
	/// training state after the character's flag changes.
	/// </summary>
	public void ResponseStartTraining()
	{
		Config.instance.SelectedPlayCharacter.StartTraining();
		_view.ResponseActiveTraining();
	}

	public void SendEndTraining()
	{
		ClientCommon.CommandBody.EndTrainingCommandBody reqData = new ClientCommon.CommandBody.EndTrainingCommandBody( );
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.EndTraining, true );
	}

	public void ResponseEndTraining()
	{
		Config.instance.SelectedPlayCharacter.EndTraining();
		_view.ResponseActiveTraining();
	}

	public void SendReceiveTraining()
	{
		ClientCommon.CommandBody.ReceiveTrainingExpCommandBody reqData = new ClientCommon.CommandBody.ReceiveTrainingExpCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.ReceiveTrainingExp, true );
	}

	/// <summary>
	/// The three receive variants share the same shape: refresh the hero from the response, reset
	/// training, then update the view.
	/// </summary>
	public void ResponseReceiveTraining(ClientCommon.CommandBody.ReceiveTrainingExpResponseBody receiveTrainingExpResponseBody)
	{
		UpdateAccountHero( receiveTrainingExpResponseBody.accountHero );
		Config.instance.SelectedPlayCharacter.ResetTraining();
		
		_view.UpdateReceiveTraining();
	}

	public void SendReceiveTraining2x()
	{
		ClientCommon.CommandBody.ReceiveTrainingExp2xCommandBody reqData = new ClientCommon.CommandBody.ReceiveTrainingExp2xCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.ReceiveTrainingExp2x, true );
	}

	public void ResponseReceiveTraining2x(ClientCommon.CommandBody.ReceiveTrainingExp2xResponseBody receiveTrainingExp2xResponseBody)
	{
		UpdateAccountHero( receiveTrainingExp2xResponseBody.accountHero );
		Config.instance.SelectedPlayCharacter.ResetTraining();
		
		_view.UpdateReceiveTraining();
	}

	public void SendReceiveTraining4x()
	{
		ClientCommon.CommandBody.ReceiveTrainingExp4xCommandBody reqData = new ClientCommon.CommandBody.ReceiveTrainingExp4xCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.ReceiveTrainingExp4x, true );
	}

	/// <summary>
	/// Only the 4x variant copies Dia from the response; the 1x and 2x paths leave the local Dia
	/// unchanged.
	/// </summary>
	public void ResponseReceiveTraining4x(ClientCommon.CommandBody.ReceiveTrainingExp4xResponseBody receiveTrainingExp4xResponseBody)
	{
		UpdateAccountHero( receiveTrainingExp4xResponseBody.accountHero );
		Config.instance.SelectedPlayCharacter.Dia = receiveTrainingExp4xResponseBody.dia;
		Config.instance.SelectedPlayCharacter.ResetTraining();
		
		_view.UpdateReceiveTraining();
	}

	public void SendStoryDungeonInfo( int id )
	{
		ClientCommon.CommandBody.StoryDungeonInfoCommandBody reqData = new ClientCommon.CommandBody.StoryDungeonInfoCommandBody();
		reqData.storyDungeonId = id;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.StoryDungeonInfo, true );
	}

	/// <summary>
	/// The info responses for story, exp and gold dungeons go straight to the view; nothing is
	/// cached locally.
	/// </summary>
	public void ResponseStoryDungeonInfo(ClientCommon.CommandBody.StoryDungeonInfoResponseBody storyDungeonInfoResponseBody)
	{
		_view.UpdateStoryDungeonInfo( storyDungeonInfoResponseBody );
	}

	public void SendExpDungeonInfo()
	{
		ClientCommon.CommandBody.ExpDungeonInfoCommandBody reqData = new ClientCommon.CommandBody.ExpDungeonInfoCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.ExpDungeonInfo, true );
	}

	public void ResponseExpDungeonInfo(ClientCommon.CommandBody.ExpDungeonInfoResponseBody expDungeonInfoResponseBody)
	{
		_view.UpdateExpDungeonInfo( expDungeonInfoResponseBody );
	}

	public void SendGoldDungeonInfo()
	{
		ClientCommon.CommandBody.GoldDungeonInfoCommandBody reqData = new ClientCommon.CommandBody.GoldDungeonInfoCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.GoldDungeonInfo, true );
	}

	public void ResponseGoldDungeonInfo(ClientCommon.CommandBody.GoldDungeonInfoResponseBody goldDungeonInfoResponseBody)
	{
		_view.UpdateGoldDungeonInfo( goldDungeonInfoResponseBody );
	}

	/// <summary>
	/// Battle power is saved in the view before sending. The difficulty is stored in InDungeonInfo
	/// because ResponseStoryDungeonSweep reads it to decide which clear counter to raise.
	/// </summary>
	public void SendStoryDungeonSweep( int id, int difficulty )
	{
		_view.SaveCurrentBattlePower();

		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = difficulty;

		ClientCommon.CommandBody.StoryDungeonSweepCommandBody reqData = new ClientCommon.CommandBody.StoryDungeonSweepCommandBody();
		reqData.storyDungeonId = id;
		reqData.difficulty = difficulty;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.StoryDungeonSweep, true );
	}

	public void ResponseStoryDungeonSweep(ClientCommon.CommandBody.StoryDungeonSweepResponseBody storyDungeonSweepResponseBody)
	{
		// The stored difficulty is compared with the GoldDungeonDifficultyLevel values: Easy
		// raises counter 1, Normal counter 2, Hard counter 3. Any other value raises none.
		switch(Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel)
		{
		case (int)GoldDungeonDifficultyLevel.Easy: Config.instance.SelectedPlayCharacter.AddDifficulty1DungeonClearCount(); break;
		case (int)GoldDungeonDifficultyLevel.Normal: Config.instance.SelectedPlayCharacter.AddDifficulty2DungeonClearCount(); break;
		case (int)GoldDungeonDifficultyLevel.Hard: Config.instance.SelectedPlayCharacter.AddDifficulty3DungeonClearCount(); break;
		}

		UpdateAccountHero( storyDungeonSweepResponseBody.accountHero );

		// Each acquired gear packet becomes a HeroGear, and UpdateInventorySlots places them
		// together with the changed slots.
		List<HeroGear> acquiredGears = new List<HeroGear>();
		for( int i=0;i<storyDungeonSweepResponseBody.acquiredGears.Length;i++)
		{
			PDAccountHeroGearEx data = storyDungeonSweepResponseBody.acquiredGears[i];
			
			HeroGear gear = MakeHeroGear( data );
			acquiredGears.Add( gear );
		}

		List<string> gearName = new List<string>();
		UpdateInventorySlots(storyDungeonSweepResponseBody.changedInventorySlots, acquiredGears, true);
		// When the response reports that mail was sent, a centered toast is shown before the sweep
		// and dungeon notice views refresh.
		if (storyDungeonSweepResponseBody.mailSended == true)
		{
			_view.DisplayToastMessage(Config.instance.Dic["A07_TXT_122"], 0, ToastPosition.Center);
			
		}
		_view.UpdateStoryDungeonSweep( );
		_view.UpdateDungeonNotice();
	}


	public void SendCursedDockEnter(long id)
	{
		ClientCommon.CommandBody.CursedDockEnterCommandBody reqData = new ClientCommon.CommandBody.CursedDockEnterCommandBody();
		reqData.instanceId = id;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.CursedDockEnter, true );
	}

	/// <summary>
	/// Marks the character as inside the party dungeon with DungeonId 1, saves the advertisement
	/// time and clears its ready flag. It then rebuilds the member list of the party whose
	/// InstanceId equals InDungeonInfo.PartyInstanceId.
	/// </summary>
	public void ResponseCursedDockEnter(ClientCommon.CommandBody.CursedDockEnterResponseBody body)
	{
		Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.lastAdvertisementTime;

		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.PartyDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = body.masterId;
		// PartyInstanceId is not set in this method, so it must already name a party present in
		// CursedDockDungeonParty; otherwise Find returns null and this line throws.
		Config.instance.CursedDock.CursedDockDungeonParty.Find(delegate(DungeonParty a){return a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId;}).MemberList.Clear();
		Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);
		for(int i=0; i<body.members.Length; i++ )
		{
			Config.instance.CursedDock.CursedDockDungeonParty.Find(delegate(DungeonParty a){return a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId;}).MemberList.Add(body.members[i]);
		}
		// The other members are added first and the local hero last, so the list order follows the
		// response's members array, then self.
		Config.instance.CursedDock.CursedDockDungeonParty.Find(delegate(DungeonParty a){return a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId;}).MemberList.Add(body.myAccountHero);

		_view.UpdateCursedDockEnter();
	}

	/// <summary>
	/// Codes 101, 102 and 103 each map to their own toast text, and any other code falls back to a
	/// general one.
	/// </summary>
	public void ResponseCursedDockEnterFailed(int ErrorCode)
	{
		switch(ErrorCode)
		{
		case 101:
			_view.DisplayToastMessage(Config.instance.Dic["A07_TXT_109"], 0, ToastPosition.Center);
			break;
		case 102:
			_view.DisplayToastMessage(Config.instance.Dic["A07_TXT_086"], 0, ToastPosition.Center);
			break;
		case 103:
			_view.DisplayToastMessage(Config.instance.Dic["A07_TXT_124"], 0, ToastPosition.Center);
			break;
		default:
			_view.DisplayToastMessage(Config.instance.Dic["A07_TXT_125"], 0, ToastPosition.Center);
			break;
		}
	}

	public void SendCursedDockList()
	{
		ClientCommon.CommandBody.CursedDockListCommandBody reqData = new ClientCommon.CommandBody.CursedDockListCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.CursedDockList, true );
	}

	/// <summary>
	/// The party list is replaced in full, so member lists filled into the old DungeonParty objects
	/// are dropped.
	/// </summary>
	public void ResponseCursedDockList(ClientCommon.CommandBody.CursedDockListResponseBody body)
	{
		Config.instance.CursedDock.CursedDockDungeonParty.Clear();
		for(int i=0; i<body.items.Length;i++ )
		{
			PacketData.PDPartyDungeonListItem item = body.items[i];
			Config.instance.CursedDock.CursedDockDungeonParty.Add(new DungeonParty(item.instanceId, item.masterId, item.masterName, item.requiredBattlePower, item.memberCount));
		}
		_view.UpdateCursedDockList();
	}

	public void SendCursedDockCreate(bool autoStart, int BattlePower)
	{
		// Kept because ResponseCursedDockCreate reads it back as the required battle power of the
		// new party entry.
		m_nRequiredBattlePower = BattlePower;
		ClientCommon.CommandBody.CursedDockCreateCommandBody reqData = new ClientCommon.CommandBody.CursedDockCreateCommandBody();
		reqData.autoStart = autoStart;
		reqData.requiredBattlePower = BattlePower;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.CursedDockCreate, true );
	}

	public void ResponseCursedDockCreate(ClientCommon.CommandBody.CursedDockCreateResponseBody body)
	{
		Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime = body.lastAdvertisementTime;

		// The new party starts with the local hero as master and a member count of 1; Find then
		// returns this entry unless an earlier one shares the instance id.
		Config.instance.CursedDock.CursedDockDungeonParty.Add(new DungeonParty(body.instanceId, body.myAccountHero.accountHeroId, body.myAccountHero.name, m_nRequiredBattlePower, 1));
		Config.instance.CursedDock.CursedDockDungeonParty.Find(delegate(DungeonParty a){return a.InstanceId == body.instanceId;}).MemberList.Add(body.myAccountHero);

		_view.UpdateCursedDockCreate(body.instanceId);
	}

	public void SendPartyDungeonMemberChangeReady()
	{
		ClientCommon.CommandBody.PartyDungeonMemberChangeReadyCommandBody reqData = new ClientCommon.CommandBody.PartyDungeonMemberChangeReadyCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.PartyDungeonMemberChangeReady, true );
	}

	public void ResponsePartyDungeonMemberChangeReady(ClientCommon.CommandBody.PartyDungeonMemberChangeReadyResponseBody body)
	{
		// This handles the local hero's own ready change; EventPartyDungeonMemberReadyChanged
		// below handles other members, identified by memberId.
		Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(body.ready);
		_view.UpdatePartyDungeonMemberChangeReady();
	}

	public void EventPartyDungeonMemberReadyChanged(int memberId, bool isReady)
	{
		_view.UpdatePartyDungeonMemberChangeReady(memberId, isReady);
	}

	public void SendPartyDungeonChangeMaster(int memberId)
	{
		ClientCommon.CommandBody.PartyDungeonChangeMasterCommandBody reqData = new ClientCommon.CommandBody.PartyDungeonChangeMasterCommandBody();
		reqData.targetMemberId = memberId;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.PartyDungeonChangeMaster, true );
	}

	public void ResponsePartyDungeonChangeMaster(ClientCommon.CommandBody.PartyDungeonChangeMasterResponseBody body)
	{
		Debug.Log("파티장 위임");
		_view.UpdatePartyDungeonChangeMaster();
	}

	public void SendPartyDungeonBanishMember(int memberId)
	{
		ClientCommon.CommandBody.PartyDungeonBanishMemberCommandBody reqData = new ClientCommon.CommandBody.PartyDungeonBanishMemberCommandBody();
		reqData.targetMemberId = memberId;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.PartyDungeonBanishMember, true );
	}

	public void ResponsePartyDungeonBanishMember()
	{
		Debug.Log("I banished someone");
		// -1 is passed as the member id, since this response carries no id for the banished
		// member.
		_view.UpdatePartyDungeonBanishMember(-1);
	}

	public void SendCursedDockExit()
	{
		ClientCommon.CommandBody.CursedDockExitCommandBody reqData = new ClientCommon.CommandBody.CursedDockExitCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.CursedDockExit, true );
	}

	public void ResponseCursedDockExit(ClientCommon.CommandBody.CursedDockExitResponseBody body)
	{
		// Leaving clears the party instance id and the ready flag; the party entry itself stays in
		// CursedDockDungeonParty.
		Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = 0;
		Config.instance.SelectedPlayCharacter.SetPartyDungeonReady(false);
		_view.UpdateCursedDockExit(body);
	}

	public void SendAnkouTombInfo()
	{
		ClientCommon.CommandBody.AnkouTombInfoCommandBody reqData = new ClientCommon.CommandBody.AnkouTombInfoCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.AnkouTombInfo, true );
	}
	
	public void ResponseAnkouTombInfo(ClientCommon.CommandBody.AnkouTombInfoResponseBody body)
	{
		_view.UpdateAnkouTombInfo(body);
	}

	/// <summary>
	/// No command is sent; the view's LoadScene coroutine is started by name, so that method must
	/// exist on _view's MonoBehaviour for Unity to find it.
	/// </summary>
	public void SendAnkouTombEnter()
	{
		_view.StartCoroutine("LoadScene",Config.instance.AnkouTomb.SceneName);
	}

	public void SendAnkouTombReceiveAdditionalReward(int nExpType)
	{
		ClientCommon.CommandBody.AnkouTombReceiveAdditionalRewardCommandBody reqData = new ClientCommon.CommandBody.AnkouTombReceiveAdditionalRewardCommandBody();
		reqData.rewardExpType = nExpType;
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.AnkouTombReceiveAdditionalReward, true );
	}

	/// <summary>
	/// Updates the hero and Dia from the response, then shows the reward exp through the localized
	/// template's format placeholder.
	/// </summary>
	public void ResponseAnkouTombReceiveAdditionalReward(ClientCommon.CommandBody.AnkouTombReceiveAdditionalRewardResponseBody ankouTombReceiveAdditionalRewardResponseBody)
	{
		UpdateAccountHero( ankouTombReceiveAdditionalRewardResponseBody.accountHero );
		Config.instance.SelectedPlayCharacter.Dia = ankouTombReceiveAdditionalRewardResponseBody.dia;

		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_007"],ankouTombReceiveAdditionalRewardResponseBody.rewardExp), 0, ToastPosition.Center);
		_view.UpdateAnkouTombReceiveAdditionalReward();
	}

	public void ResponseAnkouTombEnter(ClientCommon.CommandBody.AnkouTombEnterResponseBody body)
	{
		_view.UpdateAnkouTombEnter(body);
	}

	public void SendBossAnnihilationInfo()
	{
		ClientCommon.CommandBody.BossAnnihilationInfoCommandBody reqData = new ClientCommon.CommandBody.BossAnnihilationInfoCommandBody();
		SendGenericCommand( reqData, ClientCommon.ClientCommandName.BossAnnihilationInfo, true );
	}
	
	public void ResponseBossAnnihilationInfo(ClientCommon.CommandBody.BossAnnihilationInfoResponseBody body)
	{
		// The finished flag is only updated while the event is open; when it is closed, the
		// earlier finished value stays as it was.
		Config.instance.BossAnnihilation.SetOpened(body.isOpened);
		if(body.isOpened == true)
		{
			Config.instance.BossAnnihilation.SetFinished(body.isFinished);
		}
		_view.UpdateBossAnnihilationInfo(body);
	}

	/// <summary>
	/// Like the Ankou Tomb entry, this sends nothing and only starts the view's scene-loading
	/// coroutine with the configured scene name.
	/// </summary>
	public void SendBossAnnihilationEnter()
	{
		_view.StartCoroutine("LoadScene",Config.instance.BossAnnihilation.SceneName);
	}

	public void ResponseBossAnnihilationEnter(ClientCommon.CommandBody.BossAnnihilationEnterResponseBody body)
	{
		_view.UpdateBossAnnihilationEnter(body);
	}
	#endregion
}
