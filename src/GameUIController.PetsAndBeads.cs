/*
 * Handles request and response pairs with the game server for the abyss tower sweep, pets, beads
 * (making, equipping, sorting and enchanting), pet slot and bead socket extension, gold and
 * diamond praise, ping logging, PvP mode and several guild actions. Each Send method fills a
 * command body and hands it to SendGenericCommand. The matching Response method copies the
 * server's values into Config.instance.SelectedPlayCharacter and then asks _view to redraw. Some
 * responses do not carry every value they need, so the Send method first stores an id in a
 * controller field (m_accountHeroPetId, m_nPvpModeId) for the response to read back. Pet
 * participation events about other heroes go to InGameController.Inst instead of the local
 * character.
 */
using ClientCommon;
using UnityEngine;
using ClientCommon.CommandBody;
using System;
using System.Collections.Generic;
using ClientCommon.ServerEventBody;
using ClientCommon.PacketData;
using UnityEngine.UI;
using System.Linq;

public partial class GameUIController
{
	#region 특성대전
	/// <summary>
	/// Applies a sweep result. Each toast shows the gain as the server total minus the local total,
	/// so it must run before the local value is overwritten. For example, with OwnGold 1000 locally
	/// and ownGold 1250 in the response, the toast shows 250 and OwnGold becomes 1250.
	/// </summary>
	public void ResponseAbyssTowerSweep(AbyssTowerSweepResponseBody abyssTowerSweepResponsebody) 
	{	
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_070"], abyssTowerSweepResponsebody.ownGold - Config.instance.SelectedPlayCharacter.OwnGold), 0, ToastPosition.Center);
		Config.instance.SelectedPlayCharacter.OwnGold = abyssTowerSweepResponsebody.ownGold;

		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_123"], abyssTowerSweepResponsebody.starEssense - Config.instance.SelectedPlayCharacter.StarEssense), 0, ToastPosition.Center);
		Config.instance.SelectedPlayCharacter.StarEssense = abyssTowerSweepResponsebody.starEssense;

		// Walks every changed slot by its item type. Type 0 removes all local entries with that
		// slot number, type 1 does nothing, and type 2 replaces the slot with the server's
		// contents.
		for (int i = 0; i < abyssTowerSweepResponsebody.changedInventorySlots.Length; i++)
		{
			PDInventorySlot changedInventorySlot = abyssTowerSweepResponsebody.changedInventorySlots[i];
			if (changedInventorySlot.inventoryItemType == 0) 
			{//empty
				Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(a => a.SlotNo == changedInventorySlot.slotNo);
			}
			else if (changedInventorySlot.inventoryItemType == 1) 
			{//person
				// person not exist
			}
			else if (changedInventorySlot.inventoryItemType == 2) 
			{//item
				// beforeCount stays 0 unless the old slot held the same item id. That keeps the
				// toast showing only the amount gained. If the slot held 3 of an item and now
				// holds 5, the toast shows 2. If the slot held a different item, the toast shows
				// the full new count.
				InventorySlot item = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == changedInventorySlot.slotNo);
				int beforeCount = 0;
				if (item != null) 
				{ 
					if (item.SlotItemId == changedInventorySlot.cm_itemId)
					{
						beforeCount = item.Count;
					}
					Config.instance.SelectedPlayCharacter.InventoryList.Remove(item);
				}
				// The replacement slot is added at the end of InventoryList, not at the old
				// entry's position. Code that needs slot order must sort by SlotNo rather than by
				// list index.
				Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot
				{
					SlotNo = changedInventorySlot.slotNo,
					SlotItemType = changedInventorySlot.inventoryItemType,
					SlotItem = new HeroItem
					{
						ItemId = changedInventorySlot.cm_itemId,
						Owned = changedInventorySlot.cm_owned,
					},
					Count = changedInventorySlot.cm_count,
				});

				// These two item ids are the only ones that trigger a redraw of the character
				// button when they arrive in the inventory.
				if (changedInventorySlot.cm_itemId == 27001 || changedInventorySlot.cm_itemId == 27002) 
				{
					_view.UpdateCharacterButton();	// 아이템 인벤토리에 정령 구슬이 들어왔으므로 갱신
				}

				// The item name is read from the result of Find on Config.instance.ItemList. Every
				// item id the server returns here must therefore exist in that list.
				_view.DisplayToastMessage(
					string.Format(Config.instance.Dic["A07_TXT_121"], 
					              Config.instance.ItemList.Find(a => a.ItemId == changedInventorySlot.cm_itemId).Name.ToString(), 
					              changedInventorySlot.cm_count - beforeCount), 0, 
					ToastPosition.Center);
			}
		}

		// The sweep count is incremented locally by one for each response, not taken from the
		// server.
		Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount++;
		_view.UpdateAbyssTowerSweep();
		
	}
	#endregion
	#region 펫

	/// <summary>
	/// The id string is parsed with the Guid constructor, which throws FormatException if the text
	/// is not in a Guid format, so callers must pass a well-formed id.
	/// </summary>
	public void SendEquipPet(string sAccountHeroPetId) 
	{
		EquipPetCommandBody equipPetCommandBody = new EquipPetCommandBody();
		equipPetCommandBody.accountHeroPetId = new Guid(sAccountHeroPetId);
		
		SendGenericCommand(equipPetCommandBody, ClientCommandName.EquipPet, true, false);
	}
	/// <summary>
	/// The view is updated with the placed slot first. The extra steps run only while the main
	/// quest is ArenaPetEquip and the activated pet is not yet in EquippedPetList. In that case the
	/// pet named by m_sAccountHeroPetId moves from the inventory list into the equipped list at the
	/// placed slot, and participation is requested at once. ResponseParticipatePet later reads and
	/// clears m_sAccountHeroPetId, so the field must stay set until that response arrives.
	/// </summary>
	public void ResponseEquipPet(EquipPetResponseBody equipPetResponseBody)
	{
		_view.UpdateEquipPet(equipPetResponseBody.placedPetSlotId);
		if (Config.instance.SelectedPlayCharacter.MainQuestId == (int)QuestEnum.ArenaPetEquip)
		{
			if (Config.instance.SelectedPlayCharacter.EquippedPetList.Find(ep=> ep.HeroPet.AccountHeroPetId == Config.instance.SelectedPlayCharacter.ActivatedAccountHeroPetId) == null)	// 착용해야하는 펫일경우(예외처리)
			{
				PetInventorySlot petIventorySlot = Config.instance.SelectedPlayCharacter.PetInventorySlotList.Find(pi=>pi.HeroPet.AccountHeroPetId == m_sAccountHeroPetId);
				if (m_sAccountHeroPetId != string.Empty)
				{
					EquippedPet equippedPet = new EquippedPet(equipPetResponseBody.placedPetSlotId, petIventorySlot.HeroPet);
					Config.instance.SelectedPlayCharacter.EquippedPetList.Add(equippedPet);
					Config.instance.SelectedPlayCharacter.PetInventorySlotList.Remove(petIventorySlot);
					SendParticipatePet(equipPetResponseBody.placedPetSlotId);
				}
				else
				{
					Debug.Log("퀘스트 진행중 펫 자동장착이 아닙니다.");
				}
			}
		}


	}
	/// <summary>
	/// Identifies the pet to unequip by its equipped slot id, not by pet id.
	/// </summary>
	public void SendUnEquipPet(int nEquippedPetSlotId) 
	{
		UnequipPetCommandBody unequipPetCommandBody = new UnequipPetCommandBody();
		unequipPetCommandBody.placedPetSlotId = nEquippedPetSlotId;
		
		SendGenericCommand(unequipPetCommandBody, ClientCommandName.UnequipPet, true, false);
	}
	/// <summary>
	/// Removes the local inventory entry whose slot number matches the server's placed inventory
	/// slot, then lets the view redraw that slot number.
	/// </summary>
	public void ResponseUnEquipPet(UnequipPetResponseBody unequipPetResponseBody) 
	{
		PetInventorySlot petIventorySlot = Config.instance.SelectedPlayCharacter.PetInventorySlotList.Find(pi=>pi.SlotNo == unequipPetResponseBody.placedPetInventorySlotNo);
		Config.instance.SelectedPlayCharacter.PetInventorySlotList.Remove(petIventorySlot);
		_view.UpdateUnEquipPet(unequipPetResponseBody.placedPetInventorySlotNo);
	}

	/// <summary>
	/// Called by the UI and also from ResponseEquipPet during the pet equip quest, where it chains
	/// straight after an automatic equip.
	/// </summary>
	public void SendParticipatePet(int nEquippedPetSlotId)
	{
		ParticipatePetCommandBody participatePetCommandBody = new ParticipatePetCommandBody();
		participatePetCommandBody.placedPetSlotId = nEquippedPetSlotId;
		
		SendGenericCommand(participatePetCommandBody, ClientCommandName.ParticipatePet, true, false);
	}
	/// <summary>
	/// When an automatic equip left a pending pet id, that pet is shown on the player in game. The
	/// id is then cleared so a later participate response does not reuse it. A participate response
	/// without a pending id only refreshes the view.
	/// </summary>
	public void ResponseParticipatePet(ParticipatePetResponseBody participateResponseBody)
	{
		if (m_sAccountHeroPetId != string.Empty)
		{
			InGameController.Inst.UpdatePlayerParticipatePet(m_sAccountHeroPetId);
		    m_sAccountHeroPetId = string.Empty;
		}

		_view.UpdateParticipatePet();
	}
	/// <summary>
	/// The command carries no fields, so the server decides which pet leaves participation.
	/// </summary>
	public void SendUnParticipatePet()
	{
		UnparticipatePetCommandBody unparticipatePetCommandBody = new UnparticipatePetCommandBody();

		SendGenericCommand(unparticipatePetCommandBody, ClientCommandName.UnparticipatePet, true, false);
	}
	/// <summary>
	/// Takes no response body. It clears the player's participating pet in game before the view
	/// refreshes.
	/// </summary>
	public void ResponseUnParticipatePet()
	{
		InGameController.Inst.UpdatePlayerUnParticipatePet();
		_view.UpdateUnParticipatePet();
	}

	/// <summary>
	/// Converts inventory slot numbers into pet Guids in the same order. For example, slots [4, 7]
	/// become the ids of the pets in slots 4 and 7. Each slot number must exist in
	/// PetInventorySlotList, because the result of Find is dereferenced.
	/// </summary>
	public void SendDisassemblePet(List<int> disassemblePetList) 
	{
		DisassemblePetCommandBody disassemblePet = new DisassemblePetCommandBody();

		Guid[] accountHeroPetIds = new Guid[disassemblePetList.Count];
		for (int i = 0; i < disassemblePetList.Count; i++)
		{
			accountHeroPetIds[i] = new Guid(Config.instance.SelectedPlayCharacter.PetInventorySlotList.Find(pi=>pi.SlotNo == disassemblePetList[i]).HeroPet.AccountHeroPetId);
		}

		disassemblePet.accountHeroPets = accountHeroPetIds;

		SendGenericCommand(disassemblePet, ClientCommandName.DisassemblePet, true, false);
	}
	/// <summary>
	/// Normal disassembly reports only the new heart total. The local pet lists are not changed
	/// here, so the view is left to reflect the removal.
	/// </summary>
	public void ResponseDisassemblePet(DisassemblePetResponseBody disassemblePetResponseBody)
	{
		Config.instance.SelectedPlayCharacter.Heart = disassemblePetResponseBody.heart;
		_view.UpdateDisassemblePet();
	}
	/// <summary>
	/// The diamond variant of disassembly reports both the heart and the dia totals, and both
	/// overwrite the local values.
	/// </summary>
	public void ResponseDiaDisassemblePet(DisassemblePetDiaResponseBody disassemblePetDiaResponseBody) 
	{		
		Config.instance.SelectedPlayCharacter.Heart = disassemblePetDiaResponseBody.heart;
		Config.instance.SelectedPlayCharacter.Dia = disassemblePetDiaResponseBody.dia;
		
		_view.UpdateDiaDisassemblePe();
	}
	/// <summary>
	/// Builds the pet id array the same way SendDisassemblePet does, but sends the
	/// DisassemblePetDia command instead.
	/// </summary>
	public void SendDiaDisassemblePet(List<int> disassemblePetList) 
	{
		DisassemblePetDiaCommandBody disassemblePetDia = new DisassemblePetDiaCommandBody();
		
		Guid[] accountHeroPetIds = new Guid[disassemblePetList.Count];
		for (int i = 0; i < disassemblePetList.Count; i++)
		{
			accountHeroPetIds[i] = new Guid(Config.instance.SelectedPlayCharacter.PetInventorySlotList.Find(pi=>pi.SlotNo == disassemblePetList[i]).HeroPet.AccountHeroPetId);
		}
		
		disassemblePetDia.accountHeroPets = accountHeroPetIds;
		
		SendGenericCommand(disassemblePetDia, ClientCommandName.DisassemblePetDia, true, false);
	}

	/// <summary>
	/// The target id is stored because the level-up response does not name the pet. A second send
	/// before the first response arrives overwrites the stored id.
	/// </summary>
	public void SendLevelUpPet(string accountHeroPetId) 
	{
		m_accountHeroPetId = accountHeroPetId;

		LevelUpPetCommandBody levelUpPet = new LevelUpPetCommandBody();

		levelUpPet.targetAccountHeroPetId = new Guid(accountHeroPetId);		
		SendGenericCommand(levelUpPet, ClientCommandName.LevelUpPet, true, false);
	}
	/// <summary>
	/// Owned is updated only when the levelled pet is currently equipped. Pets in the inventory
	/// list keep their old Owned value here. The new level is passed straight to the view.
	/// </summary>
	public void ResponseLevelUpPet(LevelUpPetResponseBody levelUpPetResponseBody) 
	{
		Config.instance.SelectedPlayCharacter.Heart = levelUpPetResponseBody.heart;
		EquippedPet equippedPet = Config.instance.SelectedPlayCharacter.EquippedPetList.Find(a=> a.HeroPet.AccountHeroPetId == m_accountHeroPetId);
		if (equippedPet != null)
			equippedPet.HeroPet.Owned = levelUpPetResponseBody.owned;
		_view.UpdateLevelUpPet(levelUpPetResponseBody.level);
	}
	/// <summary>
	/// A server event about another hero: that hero's participating pet is set to the given pet id
	/// in the game scene.
	/// </summary>
	public void EventParticipatePet(SEBParticipatePetEventBody participatePetEventBody) 
	{
		InGameController.Inst.UpdateUserParticipatePet(participatePetEventBody.accountHeroId, participatePetEventBody.petId);
	}
	/// <summary>
	/// Unparticipation reuses the same in-game call with pet id 0, which stands for no
	/// participating pet.
	/// </summary>
	public void EventUnParticipatePet(SEBUnParticipatePetEventBody unparticipatePetEventBody) 
	{
		InGameController.Inst.UpdateUserParticipatePet(unparticipatePetEventBody.accountHeroId, 0);
	}
	#endregion
	#region 구슬 제조 테이블
	public void SendBeadMakeOne()
	{
		BeadMakeOneCommandBody beadMakeOne = new BeadMakeOneCommandBody();
		
		SendGenericCommand(beadMakeOne, ClientCommandName.BeadMakeOne, true, false);
	}
	/// <summary>
	/// Overwrites the powder total and the current make step, then turns the packet bead into a
	/// local HeroBead. The bead Guid is stored as a string, because local lookups such as
	/// ResponseBeadArrangeInventory compare AccountHeroBeadId as text.
	/// </summary>
	public void ResponseBeadMakeOne(BeadMakeOneResponseBody beadMakeOneResponseBody)
	{
		Config.instance.SelectedPlayCharacter.BeadPowder = beadMakeOneResponseBody.beadPowder;
		Config.instance.SelectedPlayCharacter.BeadMakeStepId = beadMakeOneResponseBody.NextBeadMakeStepId;
		PDAccountHeroBead accountHeroBead = beadMakeOneResponseBody.accountHeroBead;
		HeroBead heroBead = new HeroBead(accountHeroBead.accountHeroBeadId.ToString(),accountHeroBead.exp,
		                                 accountHeroBead.beadLevel, accountHeroBead.beadId, accountHeroBead.beadRankId);
		Config.instance.SelectedPlayCharacter.BeadInventoryList.Add(new BeadInventorySlot(accountHeroBead.slotNo, heroBead)); 
		// The toast always reports a count of 1, since this response always carries exactly one
		// bead.
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A31_TXT_066"], heroBead.BeadLevel.Name, 1),0, ToastPosition.Center);
		_view.UpdateBeadMakeOne(accountHeroBead.slotNo);
	}
	public void SendBeadMakeDozen()
	{
		BeadMakeDozenCommandBody beadMakeDozen = new BeadMakeDozenCommandBody();
		
		SendGenericCommand(beadMakeDozen, ClientCommandName.BeadMakeDozen, true, false);
	}
	/// <summary>
	/// Treats each bead the same way as ResponseBeadMakeOne, with one toast per bead. It gathers
	/// the slot numbers in the server's order so the view can highlight all new beads in one call.
	/// </summary>
	public void ResponseBeadMakeDozen(BeadMakeDozenResponseBody beadMakeDozenResponseBody)
	{
		List<int> slotList = new List<int>();
		slotList.Clear();
		Config.instance.SelectedPlayCharacter.BeadPowder = beadMakeDozenResponseBody.beadPowder;
		Config.instance.SelectedPlayCharacter.BeadMakeStepId = beadMakeDozenResponseBody.NextBeadMakeStepId;
		for (int i = 0; i < beadMakeDozenResponseBody.accountHeroBeads.Length; i++) 
		{
			PDAccountHeroBead accountHeroBead = beadMakeDozenResponseBody.accountHeroBeads[i];
			HeroBead heroBead = new HeroBead(accountHeroBead.accountHeroBeadId.ToString(),accountHeroBead.exp,
			                                 accountHeroBead.beadLevel, accountHeroBead.beadId, accountHeroBead.beadRankId);
			Config.instance.SelectedPlayCharacter.BeadInventoryList.Add(new BeadInventorySlot(accountHeroBead.slotNo, heroBead)); 
			_view.DisplayToastMessage(string.Format(Config.instance.Dic["A31_TXT_066"], heroBead.BeadLevel.Name, 1),0, ToastPosition.Center);
			slotList.Add(accountHeroBead.slotNo);
		}
		_view.UpdateBeadMakeDozen(slotList);
	}
	#endregion
	#region 구슬 장착
	/// <summary>
	/// Sends the inventory slot number of the bead to equip. The server chooses the socket and
	/// returns its id.
	/// </summary>
	public void SendBeadEquip(int nSlotNo)
	{
		BeadEquipCommandBody beadEquip = new BeadEquipCommandBody();
		beadEquip.slotNo = nSlotNo;
		
		SendGenericCommand(beadEquip, ClientCommandName.BeadEquip, true, false);
	}
	/// <summary>
	/// Bead equip and unequip responses only update the view. The local BeadInventoryList is not
	/// changed by these handlers.
	/// </summary>
	public void ResponseBeadEquip(BeadEquipResponseBody beadEquipResponseBody) 
	{
		_view.UpdateBeadEquip(beadEquipResponseBody.socketId);
	}
	/// <summary>
	/// Unequipping is keyed by socket id, and the response returns the inventory slot the bead
	/// lands in.
	/// </summary>
	public void SendBeadUnEquip(int nSocketId)
	{
		BeadUnEquipCommandBody beadUnEquip = new BeadUnEquipCommandBody();
		beadUnEquip.socketId = nSocketId;
		
		SendGenericCommand(beadUnEquip, ClientCommandName.BeadUnEquip, true, false);
	}
	public void ResponseBeadUnEquip(BeadUnEquipResponseBody beadUnEquipResponseBody) 
	{
		_view.UpdateBeadUnEquip(beadUnEquipResponseBody.slotNo);
	}
	public void SendBeadArrangeInventory()
	{
		BeadArrangeInventoryCommandBody beadArrangeInventory = new BeadArrangeInventoryCommandBody();
		
		SendGenericCommand(beadArrangeInventory, ClientCommandName.BeadArrangeInventory, true, false);
	}
	/// <summary>
	/// Rebuilds the bead inventory in the order the server sends. A copy of the old list is taken
	/// before Clear, so beads can still be found by id after the live list is emptied.
	/// </summary>
	public void ResponseBeadArrangeInventory(BeadArrangeInventoryResponseBody beadArrangeInventoryResponseBody)
	{
		List<BeadInventorySlot> beadList = new List<BeadInventorySlot>(Config.instance.SelectedPlayCharacter.BeadInventoryList);
		string[] accountHeroBeadIds = new string[beadArrangeInventoryResponseBody.accountHeroBeadIds.Length];
		for (int i = 0; i < accountHeroBeadIds.Length; i++) 
		{
			accountHeroBeadIds[i] = beadArrangeInventoryResponseBody.accountHeroBeadIds[i].ToString();
		}
		Config.instance.SelectedPlayCharacter.BeadInventoryList.Clear();
		for (int i = 0; i < accountHeroBeadIds.Length; i++) 
		{
			// Slot numbers are reassigned as list positions. If the server order is [B, A], then B
			// gets slot 0 and A gets slot 1. Every id the server returns must be in the copied
			// list, and local beads the server does not list are dropped.
			BeadInventorySlot temp = new BeadInventorySlot(i, beadList.Find(bi=>bi.HeroBead.AccountHeroBeadId == accountHeroBeadIds[i]).HeroBead);
			Config.instance.SelectedPlayCharacter.BeadInventoryList.Add(temp);
		}
		_view.UpdateBeadArrangeInventory();
	}
	public void SendBeadMakeStepChange()
	{
		BeadMakeStepChangeCommandBody beadMakeStepChange = new BeadMakeStepChangeCommandBody();
		
		SendGenericCommand(beadMakeStepChange, ClientCommandName.BeadMakeStepChange, true, false);
	}
	/// <summary>
	/// A make step change costs diamonds. Both the dia total and the new step id come from the
	/// server.
	/// </summary>
	public void ResponseBeadMakeStepChange(BeadMakeStepChangeResponseBody beadMakeStepChangeResponseBody)
	{
		Config.instance.SelectedPlayCharacter.Dia = beadMakeStepChangeResponseBody.dia;
		Config.instance.SelectedPlayCharacter.BeadMakeStepId = beadMakeStepChangeResponseBody.beadMakeStepId;
		_view.UpdateBeadMakeStepChange();
	}
	#endregion
	#region 인챈트
	/// <summary>
	/// The target bead is given directly as an id string, while the material beads are given as
	/// inventory slot numbers and mapped to Guids here. Each material slot must exist in
	/// BeadInventoryList.
	/// </summary>
	public void SendBeadEnchant(string accountHeroBeadId, List<int> materialList) 
	{
		BeadEnchantCommandBody beadEnchant = new BeadEnchantCommandBody();
		
		Guid[] materialBeadIds = new Guid[materialList.Count];
		Debug.Log(materialList.Count);
		for (int i = 0; i < materialList.Count; i++)
		{
			materialBeadIds[i] = new Guid(Config.instance.SelectedPlayCharacter.BeadInventoryList.Find(bi=>bi.SlotNo == materialList[i]).HeroBead.AccountHeroBeadId);
		}
		beadEnchant.beadId = new Guid(accountHeroBeadId);
		beadEnchant.materialBeadIds = materialBeadIds;

		SendGenericCommand(beadEnchant, ClientCommandName.BeadEnchant, true, false);
	}
	/// <summary>
	/// Only logs and forwards the new exp and level to the view. The local HeroBead and the
	/// consumed material beads are not updated here.
	/// </summary>
	public void ResponseBeadEnchant(BeadEnchantResponseBody beadEnchantResponseBody)
	{
		Debug.Log("Bead Level : "+beadEnchantResponseBody.level+" Bead Exp : "+beadEnchantResponseBody.exp);
		_view.UpdateBeadEnchant(beadEnchantResponseBody.exp, beadEnchantResponseBody.level);
	}
	#endregion
	#region  SlotExtend
	/// <summary>
	/// Extension responses arrive as a bare dia value rather than a body.
	/// </summary>
	public void SendPetSlotExtend(int nSlotId)
	{
		PetSlotExtendCommandBody petSlotExtend = new PetSlotExtendCommandBody();
		petSlotExtend.slotId = nSlotId;
		
		SendGenericCommand(petSlotExtend, ClientCommandName.PetSlotExtend, true, false);
	}
	/// <summary>
	/// Raises the equip slot count by exactly one per response instead of reading a count from the
	/// server. The dia total is overwritten with the server value.
	/// </summary>
	public void ResponsePetSlotExtend(int nDia)
	{
		Config.instance.SelectedPlayCharacter.PetEquipSlotCount ++;
		Config.instance.SelectedPlayCharacter.Dia = nDia;
		_view.UpdatePetSlotExtend();
	}
	public void SendBeadSocketExtend(int nSocketId)
	{
		BeadSocketExtendCommandBody beadSocketExtend = new BeadSocketExtendCommandBody();
		beadSocketExtend.socketId = nSocketId;
		
		SendGenericCommand(beadSocketExtend, ClientCommandName.BeadSocketExtend, true, false);
	}
	/// <summary>
	/// Works like ResponsePetSlotExtend, but raises BeadSocketCount by one.
	/// </summary>
	public void ResponseBeadSocketExtend(int nDia)
	{
		Config.instance.SelectedPlayCharacter.BeadSocketCount ++;
		Config.instance.SelectedPlayCharacter.Dia = nDia;
		_view.UpdateBeadSocketExtend();
	}
	#endregion
	#region Praise
	public void SendArenaGoldPraise()
	{
		ArenaGoldPraiseCommandBody arenaGoldPraise = new ArenaGoldPraiseCommandBody();
		
		SendGenericCommand(arenaGoldPraise, ClientCommandName.ArenaGoldPraise, true, false);
	}
	/// <summary>
	/// TotalLevel is captured before any field is overwritten, so UpdateMyInfo can compare old and
	/// new levels. The new level is written both to the selected character and to its
	/// MyAccountHero. Gold praise sets gold and OwnGold and clears PossiblePraise.
	/// </summary>
	public void ResponseArenaGoldPraise(ArenaGoldPraiseResponseBody response)
	{
		int beforeLevel = Config.instance.SelectedPlayCharacter.TotalLevel;

		Config.instance.SelectedPlayCharacter.Experience = response.exp;
		Config.instance.SelectedPlayCharacter.FamePoint = response.famePoint;
		Config.instance.SelectedPlayCharacter.Gold = response.gold;
		AccountHero temp = Config.instance.SelectedPlayCharacter.MyAccountHero;
		int tLevel = response.level;
		Config.instance.SelectedPlayCharacter.Level = tLevel;
		temp.Level = tLevel;
		Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;
		Config.instance.SelectedPlayCharacter.StatAgility = response.statAgility;
		Config.instance.SelectedPlayCharacter.StatIntelligence = response.statIntelligence;
		Config.instance.SelectedPlayCharacter.StatPoint = response.statPoint;
		Config.instance.SelectedPlayCharacter.StatStamina = response.statStamina;
		Config.instance.SelectedPlayCharacter.StatStrength = response.statStrength;
		Config.instance.SelectedPlayCharacter.PossiblePraise = false;

		UpdateMyInfo(beforeLevel);

		_view.UpdateGoldPraise(response.rewardExp, response.rewardFamePoint);
		_view.UpdateTrainingNotice();
	}

	public void SendGuildBattlefieldGoldPraise()
	{
		GuildBattlefieldGoldPraiseCommandBody body = new GuildBattlefieldGoldPraiseCommandBody();
		
		SendGenericCommand(body, ClientCommandName.GuildBattlefieldGoldPraise, true, false);
	}

	/// <summary>
	/// Same updates as ResponseArenaGoldPraise, but it clears PossibleGuildBattlefieldStatuePraise
	/// instead of PossiblePraise, so the two praise chances are tracked separately.
	/// </summary>
	public void ResponseGuildBattlefieldGoldPraise(GuildBattlefieldGoldPraiseResponseBody response)
	{
		int beforeLevel = Config.instance.SelectedPlayCharacter.TotalLevel;

		Config.instance.SelectedPlayCharacter.Experience = response.exp;
		Config.instance.SelectedPlayCharacter.FamePoint = response.famePoint;
		Config.instance.SelectedPlayCharacter.Gold = response.gold;
		AccountHero temp = Config.instance.SelectedPlayCharacter.MyAccountHero;
		int tLevel = response.level;
		Config.instance.SelectedPlayCharacter.Level = tLevel;
		temp.Level = tLevel;
		Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;
		Config.instance.SelectedPlayCharacter.StatAgility = response.statAgility;
		Config.instance.SelectedPlayCharacter.StatIntelligence = response.statIntelligence;
		Config.instance.SelectedPlayCharacter.StatPoint = response.statPoint;
		Config.instance.SelectedPlayCharacter.StatStamina = response.statStamina;
		Config.instance.SelectedPlayCharacter.StatStrength = response.statStrength;
		Config.instance.SelectedPlayCharacter.PossibleGuildBattlefieldStatuePraise = false;
		
		UpdateMyInfo(beforeLevel);

		_view.UpdateGoldPraise(response.rewardExp, response.rewardFamePoint);
		_view.UpdateTrainingNotice();
	}

	public void SendArenaUnOwnDiaPraise()
	{
		ArenaUnOwnDiaPraiseCommandBody body = new ArenaUnOwnDiaPraiseCommandBody();
		
		SendGenericCommand(body, ClientCommandName.ArenaUnOwnDiaPraise, true, false);
	}
	/// <summary>
	/// The diamond praise variant sets Dia in place of Gold and OwnGold. Otherwise it updates the
	/// same experience, fame, level and stat fields and clears PossiblePraise.
	/// </summary>
	public void ResponseArenaUnOwnDiaPraise(ArenaUnOwnDiaPraiseResponseBody response)
	{
		int beforeLevel = Config.instance.SelectedPlayCharacter.TotalLevel;

		Config.instance.SelectedPlayCharacter.Dia = response.dia;
		Config.instance.SelectedPlayCharacter.Experience = response.exp;
		Config.instance.SelectedPlayCharacter.FamePoint = response.famePoint;
		AccountHero temp = Config.instance.SelectedPlayCharacter.MyAccountHero;
		int tLevel = response.level;
		Config.instance.SelectedPlayCharacter.Level = tLevel;
		temp.Level = tLevel;
		Config.instance.SelectedPlayCharacter.StatAgility = response.statAgility;
		Config.instance.SelectedPlayCharacter.StatIntelligence = response.statIntelligence;
		Config.instance.SelectedPlayCharacter.StatPoint = response.statPoint;
		Config.instance.SelectedPlayCharacter.StatStamina = response.statStamina;
		Config.instance.SelectedPlayCharacter.StatStrength = response.statStrength;
		Config.instance.SelectedPlayCharacter.PossiblePraise = false;
		UpdateMyInfo(beforeLevel);

		_view.UpdateUnOwnDiaPraise(response.rewardExp, response.rewardFamePoint);
		_view.UpdateTrainingNotice();
	}

	public void SendGuildBattlefieldUnOwnDiaPraise()
	{
		GuildBattlefieldUnOwnDiaPraiseCommandBody body = new GuildBattlefieldUnOwnDiaPraiseCommandBody();
		
		SendGenericCommand(body, ClientCommandName.GuildBattlefieldUnOwnDiaPraise, true, false);
	}
	/// <summary>
	/// The diamond praise for the guild battlefield statue. It clears the guild statue flag rather
	/// than the arena one.
	/// </summary>
	public void ResponseGuildBattlefieldUnOwnDiaPraise(GuildBattlefieldUnOwnDiaPraiseResponseBody response)
	{
		int beforeLevel = Config.instance.SelectedPlayCharacter.TotalLevel;
		
		Config.instance.SelectedPlayCharacter.Dia = response.dia;
		Config.instance.SelectedPlayCharacter.Experience = response.exp;
		Config.instance.SelectedPlayCharacter.FamePoint = response.famePoint;
		AccountHero temp = Config.instance.SelectedPlayCharacter.MyAccountHero;
		int tLevel = response.level;
		Config.instance.SelectedPlayCharacter.Level = tLevel;
		temp.Level = tLevel;
		Config.instance.SelectedPlayCharacter.StatAgility = response.statAgility;
		Config.instance.SelectedPlayCharacter.StatIntelligence = response.statIntelligence;
		Config.instance.SelectedPlayCharacter.StatPoint = response.statPoint;
		Config.instance.SelectedPlayCharacter.StatStamina = response.statStamina;
		Config.instance.SelectedPlayCharacter.StatStrength = response.statStrength;
		Config.instance.SelectedPlayCharacter.PossibleGuildBattlefieldStatuePraise = false;
		UpdateMyInfo(beforeLevel);

		_view.UpdateUnOwnDiaPraise(response.rewardExp, response.rewardFamePoint);
		_view.UpdateTrainingNotice();
	}	
	#endregion
	#region 핑
	/// <summary>
	/// Reports ping statistics gathered by the caller: maximum, minimum and average.
	/// </summary>
	public void SendPingLogAdd(int nMax, int nMin, float fAvg) 
	{
		PingLogAddCommandBody pingLogAdd = new PingLogAddCommandBody();
		pingLogAdd.pingMax = nMax;
		pingLogAdd.pingMin = nMin;
		pingLogAdd.pingAvg = fAvg;
		SendGenericCommand(pingLogAdd, ClientCommandName.PingLogAdd, true, false);
	}
	/// <summary>
	/// The response only writes a debug log and changes no state.
	/// </summary>
	public void UpdatePingLogAdd(PingLogAddResponseBody response) 
	{
		Debug.Log("UpdatePingLogAdd");
	}
	#endregion
	#region 던전 PVP 설정
	/// <summary>
	/// The requested mode id is stored because ResponseSetPvpMode takes it from this field, not
	/// from the response body.
	/// </summary>
	public void SendSetPvpMode(int nPvpModeId)
	{
		m_nPvpModeId = nPvpModeId;
		SetPvpModeCommandBody setPvpMode = new SetPvpModeCommandBody();
		setPvpMode.pvpModeId = nPvpModeId;
		SendGenericCommand(setPvpMode, ClientCommandName.SetPvpMode, true, false);
	}	
	/// <summary>
	/// The old mode id is read before it is overwritten, so the toast can show the old and new mode
	/// names. Both ids must exist in PvpModeList, because Find's result is dereferenced.
	/// </summary>
	public void ResponseSetPvpMode(SetPvpModeResponseBody response)
	{
		int nOldPvpModeId = Config.instance.SelectedPlayCharacter.PvpModeId;

		Config.instance.SelectedPlayCharacter.PvpModeId = m_nPvpModeId;
		_view.UpdatePvpModeButton();
		PvpMode tempOldMode = Config.instance.PvpModeList.Find(a => a.PvpModeId == nOldPvpModeId);
		PvpMode tempNewMode = Config.instance.PvpModeList.Find(a => a.PvpModeId == m_nPvpModeId);
		_view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_126"], tempOldMode.Name, tempNewMode.Name),0, ToastPosition.Center);
	}
	#endregion
	#region Guild - 길드 생성
	public void SendGuildCreate(string sGuildName, bool bAutoAcceptApplication)
	{
		GuildCreateCommandBody guildCreate = new GuildCreateCommandBody();
		guildCreate.guildName = sGuildName;
		guildCreate.isAutoJoin = bAutoAcceptApplication;
		SendGenericCommand(guildCreate, ClientCommandName.GuildCreate, true, false);
	}	

	/// <summary>
	/// The creation cost is deducted locally from the configured GuildMakeRequiredOwnGold, not set
	/// from a server total.
	/// </summary>
	public void ResponseGuildCreate(GuildCreateResponseBody guildCreateResponseBody)
	{
		Config.instance.SelectedPlayCharacter.OwnGold -= Config.instance.GameConfig.GuildMakeRequiredOwnGold;
		_view.UpdateGuildCreate(guildCreateResponseBody.guildId.ToString());
		//Response 결과를 받으면 길드 메인 뷰로 넘어갑니다.
	}	
	#endregion
	#region Guild - 길드 공지 등록

	public void SendGuildMessageRegister(string sMessage)
	{
		GuildMessageRegisterCommandBody guildMessageRegister = new GuildMessageRegisterCommandBody();
		guildMessageRegister.message = sMessage;
		SendGenericCommand(guildMessageRegister, ClientCommandName.GuildMessageRegister, true, false);
	}	

	public void ResponseGuildMessageRegister(GuildMessageRegisterResponseBody guildMessageRegisterResponseBody)
	{
		_view.UpdateGuildMessageRegister();
		//Response 결과를 받으면 길드 공지 메시지를 갱신해줍니다.
	}	

	#endregion
	#region Guild - 길드 해체 취소
	
	public void SendGuildDisbandCancellation()
	{
		GuildDisbandCancelCommandBody guildDisbandCancel = new GuildDisbandCancelCommandBody();
		SendGenericCommand(guildDisbandCancel, ClientCommandName.GuildDisbandCancel, true, false);
	}	
	public void ResponseGuildDisbandCancellation(GuildDisbandCancelResponseBody body)
	{
		// Clears the disbanding flag on the local guild before the view redraws and the alert is
		// shown.
		Config.instance.SelectedPlayCharacter.Guild.IsDisbanding = false;
		_view.UpdateGuildDisbandCancellation();
		_view.Alert(Config.instance.Dic["A27_TXT_243"], Config.instance.Dic["A27_BTN_074"], null);	// 길드 해체가 취소되었습니다.
	}
	#endregion
	#region Guild - 길드 해체
	public void SendGuildDisband()
	{
		GuildDisbandCommandBody guildDisband = new GuildDisbandCommandBody();
		SendGenericCommand(guildDisband, ClientCommandName.GuildDisband, true, false);
	}	

	/// <summary>
	/// The server sends the remaining time as a duration. It is stored as an absolute point on the
	/// realtimeSinceStartup clock. For example, 3600 remaining at time 100.5 gives 3700.5, and
	/// readers compare that against realtimeSinceStartup.
	/// </summary>
	public void ResponseGuildDisband(GuildDisbandResponseBody guildDisbandResponseBody)
	{
		Config.instance.SelectedPlayCharacter.Guild.IsDisbanding = true;
		Config.instance.SelectedPlayCharacter.Guild.DisbandRemainingTime = guildDisbandResponseBody.disbandRemainingTime + Time.realtimeSinceStartup;
		_view.UpdateGuildDisband();
		// 남은 시간을 업데이트해준다.
	}	
	#endregion
	#region Guild - 길드 탈퇴
	
	public void SendGuildExit()
	{
		GuildExitCommandBody guildExit = new GuildExitCommandBody();
		SendGenericCommand(guildExit, ClientCommandName.GuildExit, true, false);
	}	

	/// <summary>
	/// Each member of the guild being left is marked as a PvP enemy in the game scene. This must
	/// happen before Guild is set to null, because the loop reads the member list.
	/// </summary>
	public void ResponseGuildExit(GuildExitResponseBody guildExitResponseBody)
	{
		Debug.Log("Config.instance.SelectedPlayCharacter.Guild : " + Config.instance.SelectedPlayCharacter.Guild);
		for (int i = 0; i < Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Count; i++)
		{
			InGameController.Inst.ChangePvpEnemy(Config.instance.SelectedPlayCharacter.Guild.GuildMemberList[i].AccountHeroId, true);
		}

		Config.instance.SelectedPlayCharacter.Guild = null;

		// Clears the battlefield winner buff only if the first buff's end time is still ahead of
		// realtimeSinceStartup. GuildBattlefieldWinnerBuffList must hold at least one entry here.
		if (Config.instance.GuildBattlefield.GuildBattlefieldWinnerBuffList[0].EndTime > Time.realtimeSinceStartup)
		{
			Config.instance.GuildBattlefield.ClearBuff();
			_view.UpdateBuffs();
		}
		_view.UpdateGuildExit();
	}	
	#endregion
}
