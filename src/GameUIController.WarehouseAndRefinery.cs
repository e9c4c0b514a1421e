/*
 * Client-side handlers for warehouse and refinery requests, built as pairs: each Send method fills
 * a command body and passes it to SendGenericCommand, and the matching Response method applies the
 * server's reply to the selected character in Config.instance. Server replies report only changed
 * slots and balances, so several Send methods first store the slot number, count or gear id in
 * controller fields (m_nTmpSlotNo, m_nTmpCnt, m_sTempAccountHeroGearId, sComposeGearId,
 * sExtractionGearId, sInheritGearId). Those fields hold only the latest request, so a Response
 * must follow its own Send with no other Send of the same kind in between. Responses edit
 * InventoryList, WarehouseList and the currency fields, then tell _view to redraw. Gear responses
 * end by looking up the affected gear and opening the gear popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientCommon.PacketData;
using ClientCommon.CommandBody;
using DG.Tweening;

public partial class GameUIController  
{
	/// <summary>
	/// Stores the inventory slot and count in m_nTmpSlotNo and m_nTmpCnt before sending.
	/// ResponseWarehouseDepositItem uses them to shrink or remove the source slot, because its
	/// reply lists only warehouse slots.
	/// </summary>
	public void SendWarehouseDepositItem(int nItemCnt, int nSlotNo)
	{
		WarehouseDepositItemCommandBody command = new WarehouseDepositItemCommandBody ();
		m_nTmpSlotNo = nSlotNo;
		m_nTmpCnt = nItemCnt;
		command.depositCount = nItemCnt;
		command.depositInventorySlotNo = nSlotNo;

		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_WAREHOUSE_DEPOSIT_ITEM, true, false);
	}
    /// <summary>
    /// A null body is handled as the failure path: UpdateWarehouseDepositItem(true) is called and
    /// no local list changes. Otherwise the deposit is applied in this order: the source inventory
    /// slot shrinks or is removed, bound HP potion slots are redrawn if needed, and then each
    /// changed warehouse slot is mirrored.
    /// </summary>
    public void ResponseWarehouseDepositItem(WarehouseDepositItemResponseBody warehouseDepositItemResponseBody)
    {
        if (warehouseDepositItemResponseBody == null)
        {
			_view.UpdateWarehouseDepositItem(true);
			return;
		}

		// 인벤토리에 아이템 정보 update

		var invenItem = Config.instance.SelectedPlayCharacter.InventoryList.Find(a=>a.SlotNo == m_nTmpSlotNo);
		// Type 1 slots hold a single HeroGear (ResponseArrangeWarehouse builds them with Count 1),
		// so a deposit always removes the whole slot.
		if (invenItem.SlotItemType == 1) {
			Config.instance.SelectedPlayCharacter.InventoryList.Remove (invenItem);
		} else {
			// A stack keeps its remainder only when it holds more than one item and the deposit is
			// not the whole stack. For example, Count 10 with 3 deposited leaves Count 7. Count 3
			// with 3 deposited, or any Count of 1, removes the slot.
			if (invenItem.Count > 1 && Config.instance.SelectedPlayCharacter.InventoryList.Find(a=>a.SlotNo == m_nTmpSlotNo).Count != m_nTmpCnt) {
				Config.instance.SelectedPlayCharacter.InventoryList.Find(a=>a.SlotNo == m_nTmpSlotNo).Count -= m_nTmpCnt;
			} else {
				Config.instance.SelectedPlayCharacter.InventoryList.Remove (invenItem);
			}
		}

		// invenItem stays usable after it is removed from the list, so its item id can still be
		// compared with the two bound HP potion ids. If either matches, both potion slots are
		// redrawn to show the new stock.
		if (invenItem.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId ||
			invenItem.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId) {
			_view.SetHpPotionSlot (Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
		}
		
		// 창고 update
		for (int i = 0; i < warehouseDepositItemResponseBody.changedWarehouseSlots.Length; i++) {
			// Counts come from the server's cm_count and are never computed locally. A warehouse
			// slot missing locally is created with the deposited item's SlotItem and type. An
			// existing slot has only its Count overwritten.
			int nSlotNo = warehouseDepositItemResponseBody.changedWarehouseSlots[i].slotNo;
			if (Config.instance.SelectedPlayCharacter.WarehouseList.Find (a => a.SlotNo == nSlotNo)==null) {
				Config.instance.SelectedPlayCharacter.WarehouseList.Add (new InventorySlot () {
					SlotNo = nSlotNo,
					SlotItem = invenItem.SlotItem,
					SlotItemType = invenItem.SlotItemType,
					Count = warehouseDepositItemResponseBody.changedWarehouseSlots[i].cm_count,
				});
			} else {
				Config.instance.SelectedPlayCharacter.WarehouseList.Find (a => a.SlotNo == nSlotNo).Count =warehouseDepositItemResponseBody.changedWarehouseSlots[i].cm_count;
			}
			_view.UpdateWarehouseSlot (nSlotNo);
		}

		// The source inventory slot is redrawn last, after all warehouse slots. It may now be gone
		// from InventoryList.
		_view.UpdateWarehouseInvenSlot(m_nTmpSlotNo);
	}

	/// <summary>
	/// Same pattern as the deposit: the warehouse slot number and count are stored for
	/// ResponseWarehouseWithdrawItem, because its reply lists only inventory slots.
	/// </summary>
	public void SendWarehouseWithdrawItem(int nItemCnt, int nSlotNo)
	{
		WarehouseWithdrawItemCommandBody command = new WarehouseWithdrawItemCommandBody ();
		m_nTmpSlotNo = nSlotNo;
		m_nTmpCnt = nItemCnt;
		command.withdrawCount = nItemCnt;
		command.withdrawWarehouseSlotNo = nSlotNo;

		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_WAREHOUSE_WITHDRAW_ITEM, true, false);
	}
	/// <summary>
	/// A null body calls UpdateWarehouseWithdrawItem(true) and returns. Otherwise this is the
	/// deposit logic in reverse. It also collects withdrawn type 2 items that pass IsItemUsePopup
	/// into MarbleInventorySlotList, so the view can offer to use them.
	/// </summary>
	public void ResponseWarehouseWithdrawItem(WarehouseWithdrawItemResponseBody warehouseWithdrawItemResponseBody)
	{
        if (warehouseWithdrawItemResponseBody == null)
        {
			_view.UpdateWarehouseWithdrawItem(true);
			return;
		}

		// Cleared before anything else, so the marble list holds only slots from this withdrawal.
		MarbleInventorySlotList.Clear ();

		// 창고 update
		var sltItem = Config.instance.SelectedPlayCharacter.WarehouseList.Find(a=>a.SlotNo == m_nTmpSlotNo);
		// Same removal rule as the deposit, applied to the warehouse slot. For example, Count 5
		// with 2 withdrawn leaves 3; withdrawing all 5, or any gear slot, removes the slot.
		if (sltItem.SlotItemType == 1) {
			Config.instance.SelectedPlayCharacter.WarehouseList.Remove (sltItem);
		} else {
			if (sltItem.Count > 1 && Config.instance.SelectedPlayCharacter.WarehouseList.Find(a=>a.SlotNo == m_nTmpSlotNo).Count != m_nTmpCnt) {
				Config.instance.SelectedPlayCharacter.WarehouseList.Find(a=>a.SlotNo == m_nTmpSlotNo).Count -= m_nTmpCnt;
			} else {
				Config.instance.SelectedPlayCharacter.WarehouseList.Remove (sltItem);
			}
		}
		_view.UpdateWarehouseSlot(m_nTmpSlotNo);

		for (int i = 0; i < warehouseWithdrawItemResponseBody.changedInventorySlots.Length; i++) {
			int nSlotNo = warehouseWithdrawItemResponseBody.changedInventorySlots [i].slotNo;
			// sltItem is still referenced after its removal from WarehouseList. Its SlotItem and
			// type are used to build any inventory slot that does not exist yet.
			var invenItem = Config.instance.SelectedPlayCharacter.InventoryList.Find (a => a.SlotNo == nSlotNo);
			if (invenItem == null) {
				invenItem = new InventorySlot () {
					SlotNo = nSlotNo,
					SlotItem = sltItem.SlotItem,
					SlotItemType = sltItem.SlotItemType,
					Count = warehouseWithdrawItemResponseBody.changedInventorySlots[i].cm_count
				};
				Config.instance.SelectedPlayCharacter.InventoryList.Add (invenItem);

				// Type 2 slots hold a HeroItem. New slots whose item type passes IsItemUsePopup
				// are queued for the marble popup.
				if (invenItem.SlotItemType == 2) {
					HeroItem heroItem = invenItem.SlotItem as HeroItem;
					if (IsItemUsePopup (heroItem.Item.ItemType)) {
						MarbleInventorySlotList.Add (invenItem);
					}
				}
			} else {
				// For an existing slot, the count is taken from the server and the slot is queued
				// under the same IsItemUsePopup rule as a new one.
				invenItem.Count = warehouseWithdrawItemResponseBody.changedInventorySlots [i].cm_count;
				if (invenItem.SlotItemType == 2) {
					HeroItem heroItem = invenItem.SlotItem as HeroItem;
					if (IsItemUsePopup (heroItem.Item.ItemType)) {
						MarbleInventorySlotList.Add (invenItem);
					}
				}
			}

			_view.UpdateWarehouseInvenSlot (nSlotNo);

			// This check runs inside the loop, once per changed inventory slot. With several
			// changed slots, OpenMarblePopup and the potion refresh below can each run more than
			// once.
			if (MarbleInventorySlotList.Count > 0) {
				_view.OpenMarblePopup ();
			}

			if (sltItem.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId ||
				sltItem.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId) {
				_view.SetHpPotionSlot (Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
			}
		}
	}

	/// <summary>
	/// The amount and the isOwnGold flag are passed to the server unchanged. The reply returns
	/// every gold balance, so no local arithmetic happens here.
	/// </summary>
	public void SendWarehouseDepositGold(long nCost, bool isOwnGold)
	{
		WarehouseDepositGoldCommandBody command = new WarehouseDepositGoldCommandBody ();
		command.count = nCost;
		command.isOwnGold = isOwnGold;

		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_WAREHOUSE_DEPOSIT_GOLD, true, false);
	}
	/// <summary>
	/// All four gold fields are overwritten with the server's values rather than adjusted by the
	/// amount, so local totals match the server after every deposit.
	/// </summary>
	public void ResponseWarehouseDepositGold(WarehouseDepositGoldResponseBody warehouseDepositGoldResponseBody)
	{
		// 골드 업데이트
		Config.instance.SelectedPlayCharacter.Gold = warehouseDepositGoldResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = warehouseDepositGoldResponseBody.ownGold;
		Config.instance.SelectedPlayCharacter.WarehouseGold = warehouseDepositGoldResponseBody.warehouseGold;
		Config.instance.SelectedPlayCharacter.WarehouseOwnGold = warehouseDepositGoldResponseBody.warehouseOwnGold;

		_view.UpdateWarehouseDepositGold ();
	}

	public void SendWarehouseWithdrawGold(long nCost, bool isOwnGold)
	{
		WarehouseWithdrawGoldCommandBody command = new WarehouseWithdrawGoldCommandBody ();
		command.count = nCost;
		command.isOwnGold = isOwnGold;

		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_WAREHOUSE_WITHDRAW_GOLD, true, false);
	}
	/// <summary>
	/// Like the deposit response, this takes all four balances from the server instead of
	/// subtracting the requested amount.
	/// </summary>
	public void ResponseWarehouseWithdrawGold(WarehouseWithdrawGoldResponseBody warehouseWithdrawGoldResponseBody)
	{
		// 골드 업데이트
		Config.instance.SelectedPlayCharacter.Gold = warehouseWithdrawGoldResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = warehouseWithdrawGoldResponseBody.ownGold;
		Config.instance.SelectedPlayCharacter.WarehouseGold = warehouseWithdrawGoldResponseBody.warehouseGold;
		Config.instance.SelectedPlayCharacter.WarehouseOwnGold = warehouseWithdrawGoldResponseBody.warehouseOwnGold;

		_view.UpdateWarehouseWithdrawGold ();
	}

	/// <summary>
	/// The command carries no data. The server decides the new order and returns the full slot
	/// layout.
	/// </summary>
	public void SendArrangeWarehouse()
	{
		ArrangeWarehouseCommandBody command = new ArrangeWarehouseCommandBody ();

		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_ARRANGE_WAREHOUSE, true, false);
	}

	public void ResponseArrangeWarehouse(ArrangeWarehouseResponseBody arrangeWarehouseResponseBody)
	{
		// 창고 초기화 이전에 정보를 임시로 저장함.
		List<InventorySlot> sltsList =Config.instance.SelectedPlayCharacter.WarehouseList.FindAll(a=>a.SlotNo >-1);

		Config.instance.SelectedPlayCharacter.WarehouseList.Clear ();
		PDWarehouseSlot[] warehouseSlots = arrangeWarehouseResponseBody.warehouseSlots;
		for (int i = 0; i < warehouseSlots.Length; i++) {
			// For gear, the server sends only the id. The existing HeroGear is found by comparing
			// its AccountHeroGearId string with the Guid's ToString form, so the same object and
			// its attributes carry over to the new slot number.
			if (warehouseSlots [i].warehouseItemType ==1) {
				HeroGear gear = sltsList.Find (a => a.SlotItemType == 1 && (a.SlotItem as HeroGear).AccountHeroGearId == warehouseSlots[i].eq_accountHeroGearId.ToString()).SlotItem as HeroGear;
				Config.instance.SelectedPlayCharacter.WarehouseList.Add (new InventorySlot(){
					SlotNo = warehouseSlots[i].slotNo,
					SlotItemType = 1,
					SlotItem = gear,
					Count = 1
				});
			} else {
				// Non-gear slots are rebuilt from server fields only: a new HeroItem with the item
				// id and owned flag, and the server's count.
				Config.instance.SelectedPlayCharacter.WarehouseList.Add ( new InventorySlot() {
					SlotNo = warehouseSlots[i].slotNo,
					SlotItemType = warehouseSlots[i].warehouseItemType,
					SlotItem = new HeroItem(){ItemId = warehouseSlots[i].cm_itemId, Owned = warehouseSlots[i].cm_owned},
					Count = warehouseSlots[i].cm_count
				});
			}
		}
		// The view redraws once, after the whole list has been rebuilt.
		_view.UpdateArrangeWarehouse ();
	}

	/// <summary>
	/// The string id is parsed into a Guid first, and new Guid throws on a malformed string before
	/// any field is set or anything is sent. The string form is kept for ResponseEnchantGear to
	/// find the gear again.
	/// </summary>
	public void SendEnchantGear(string sGearAccountId, bool bOwnFirstUse, bool bIsProtection, int nAssistantItemId)
	{
		Guid guidAccountGearId = new Guid(sGearAccountId);
		m_sTempAccountHeroGearId = sGearAccountId;
		EnchantGearCommandBody command = new EnchantGearCommandBody ();
		command.accountHeroGearId = guidAccountGearId;
		command.ownFirstUse = bOwnFirstUse;
		command.isProtection = bIsProtection;
		command.assistantItemId = nAssistantItemId;

		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_ENCHANT_GEAR, true, false);
	}

	/// <summary>
	/// Applies the consumed materials, then gold, then the view result. Character stats, set buffs
	/// and battle power are recalculated next. Last, the enchanted gear is looked up so the gear
	/// popup can reopen on it.
	/// </summary>
	public void ResponseEnchantGear(EnchantGearResponseBody enchantGearResponseBody)
	{
		for (int i = 0; i < enchantGearResponseBody.changedInventorySlots.Length; i++) {
			var changedItems = enchantGearResponseBody.changedInventorySlots [i];
			// Inventory type 0 means the slot is now empty, so every local slot with that number
			// is removed. Type 2 stacks get the server's count. Other types are left as they are.
			if (changedItems.inventoryItemType == 0) {
				Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll
				(
					delegate(InventorySlot slot)
					{
						return slot.SlotNo == changedItems.slotNo;
					}
				);
			} else if (changedItems.inventoryItemType == 2) {
				var invenotorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find
				(
					delegate(InventorySlot slot)
					{
						return slot.SlotNo == changedItems.slotNo;
					}
				);
				invenotorySlot.Count = changedItems.cm_count;
				invenotorySlot.SlotItemType = changedItems.inventoryItemType;
				invenotorySlot.SlotNo = changedItems.slotNo;
			}
		}
		// 인첸트 골드 차감
		Config.instance.SelectedPlayCharacter.Gold = enchantGearResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = enchantGearResponseBody.ownGold;
		_view.UpdateEnchantGear (enchantGearResponseBody.gearEnchantLevel, enchantGearResponseBody.gearOwned, enchantGearResponseBody.success);
		// Stats are rebuilt from EquippedHeroGearList, so an enchant on equipped gear is reflected
		// in the totals before battle power is shown.
		Config.instance.SelectedPlayCharacter.UpdateCharacterStat (Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		Config.instance.SelectedPlayCharacter.UpdateSetBuff (_view.DisplayToastMessage, false);
		_view.DisplayBattlePower ();
		_view.SetBattlePower ();

		// The cast to HeroGear is guarded by SlotItemType == 1 in the same condition, so only gear
		// slots are cast.
		var inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(
			i=>i.SlotItemType == 1 && ((HeroGear)i.SlotItem).AccountHeroGearId == m_sTempAccountHeroGearId);
		if (inventorySlot != null) {
			HeroGear tmpGear = (HeroGear)inventorySlot.SlotItem;
			// The gear is queued only if the character meets its level. For example,
			// RequiredHeroLevel 50 at TotalLevel 48 leaves GearInventorySlotList untouched, but
			// OpenGearPopup still runs.
			if (tmpGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel) {
				GearInventorySlotList.Clear ();
				GearInventorySlotList.Add (inventorySlot);
			}
			_view.OpenGearPopup ();
		}
	}

	/// <summary>
	/// All three string ids are parsed into Guids and may throw on malformed input. Only the main
	/// gear's string id is stored in sComposeGearId for the response lookup.
	/// </summary>
	public void SendComposeGear(string sMainGearId, string sSubGearId1, string sSubGearId2, bool bOwnFirstUse, int assistantItemId)
	{
		ComposeGearCommandBody command = new ComposeGearCommandBody ();
		Guid guidAccountGearId = new Guid(sMainGearId);
		command.mainGearId = guidAccountGearId;
		guidAccountGearId = new Guid(sSubGearId1);
		command.firstSubGearId = guidAccountGearId;
		guidAccountGearId = new Guid(sSubGearId2);
		command.secondSubGearId = guidAccountGearId;
		sComposeGearId = sMainGearId;
		command.assistantItemId = assistantItemId;
		command.ownFirstUse = bOwnFirstUse;

		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_COMPOSE_GEAR, true, false);
	}

	/// <summary>
	/// Inventory changes go through the shared UpdateInventorySlots helper. Magic powder is then
	/// taken from the server, the compose success count is incremented, and the view gets the new
	/// gear id, owned flag and changed attributes.
	/// </summary>
	public void ResponseComposeGear(ComposeGearResponseBody composeGearResponseBody)
	{
		Debug.LogError (composeGearResponseBody.equipRequirementIgnored);

		UpdateInventorySlots(composeGearResponseBody.changedInventorySlots, null, false);

		Config.instance.SelectedPlayCharacter.MagicPowder = composeGearResponseBody.magicPowder;
		// This handler increments the count on every response it receives; it reads no success
		// field from the body.
		Config.instance.SelectedPlayCharacter.AddComposeSuccessCount ();
		_view.UpdateComposeGear (composeGearResponseBody.gearId, composeGearResponseBody.gearOwned, composeGearResponseBody.changedGearAttributes);

		var inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(
			i=>i.SlotItemType == 1 && ((HeroGear)i.SlotItem).AccountHeroGearId == sComposeGearId);
		if (inventorySlot != null) {
			HeroGear tmpGear = (HeroGear)inventorySlot.SlotItem;
			if (tmpGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel) {
				GearInventorySlotList.Clear ();
				GearInventorySlotList.Add (inventorySlot);
			}
			// The equip-requirement flag is copied onto the local gear whether or not the level
			// check queued it.
			tmpGear.EquipRequirementIgnored = composeGearResponseBody.equipRequirementIgnored;//장비 착용 효능 무시 여부 반영

			_view.OpenGearPopup ();
		}
	}

	/// <summary>
	/// Shared tail of all six inheritance responses. It looks up the extraction gear and the
	/// inheritance gear by their stored string ids. Each found gear that passes the level check
	/// clears and refills GearInventorySlotList, so when both pass the list ends with only the
	/// inheritance gear. OpenGearPopup can be called twice.
	/// </summary>
	void CheckOpenGearPopup()
	{
		var extractionInvenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(
			i=>i.SlotItemType == 1 && ((HeroGear)i.SlotItem).AccountHeroGearId == sExtractionGearId);
		if (extractionInvenSlot != null) {
			HeroGear tmpGear = (HeroGear)extractionInvenSlot.SlotItem;
			if (tmpGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel) {
				GearInventorySlotList.Clear ();
				GearInventorySlotList.Add (extractionInvenSlot);
			}
			_view.OpenGearPopup ();
		}

		var inheritInvenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(
			i=>i.SlotItemType == 1 && ((HeroGear)i.SlotItem).AccountHeroGearId == sInheritGearId);
		if (inheritInvenSlot != null) {
			HeroGear tmpGear = (HeroGear)inheritInvenSlot.SlotItem;
			if (tmpGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel) {
				GearInventorySlotList.Clear ();
				GearInventorySlotList.Add (inheritInvenSlot);
			}
			_view.OpenGearPopup ();
		}
	}

	public void SendInheritGearEnchantLevel(string sExtractionGearId, string sInheritGearId, bool bOwned, bool bUseDia)
	{
		Guid extractionGearId = new Guid (sExtractionGearId);
		Guid inheritGearId = new Guid (sInheritGearId);

		// The parameters hide the fields of the same name, so this. is required for the ids to
		// reach CheckOpenGearPopup.
		this.sExtractionGearId = sExtractionGearId;
		this.sInheritGearId = sInheritGearId;

		// The dia command carries no ownFirstUse flag. bOwned is sent only on the gold path.
		if (bUseDia) {
			InheritGearEnchantLevelbyDiaCommandBody command = new InheritGearEnchantLevelbyDiaCommandBody ();
			command.extractionGearId = extractionGearId;
			command.inheritGearId = inheritGearId;
			SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_INHERIT_GEAR_ENCHANT_LEVEL_BY_DIA, true, false);
		} else {
			InheritGearEnchantLevelCommandBody command = new InheritGearEnchantLevelCommandBody ();
			command.extractionGearId = extractionGearId;
			command.inheritGearId = inheritGearId;
			command.ownFirstUse = bOwned;
			SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_INHERIT_GEAR_ENCHANT_LEVEL, true, false);
		}
	}

	// Gold
	public void ResponseInheritGearEnchantLevel(InheritGearEnchantLevelResponseBody inheritGearEnchantLevelResponseBody)
	{
		// Gold path: both gold balances come from the server, and the server's success flag is
		// passed to the view along with both enchant levels.
		Config.instance.SelectedPlayCharacter.Gold = inheritGearEnchantLevelResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = inheritGearEnchantLevelResponseBody.ownGold;
		_view.UpdateInheritGearEnchantLevel (inheritGearEnchantLevelResponseBody.extractionGearEnchantLevel, //int extracGearEnchantLv
			inheritGearEnchantLevelResponseBody.inheritGearEnchantLevel,//int intheritEnchantLv
			inheritGearEnchantLevelResponseBody.intheritGearOwned,//bool intheritOwned
			inheritGearEnchantLevelResponseBody.success);
		// Stats, battle power and set buffs are recalculated, since either gear may be equipped,
		// before CheckOpenGearPopup reopens the popup.
		Config.instance.SelectedPlayCharacter.UpdateCharacterStat (Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		Config.instance.SelectedPlayCharacter.UpdateBattlePower ();
		Config.instance.SelectedPlayCharacter.UpdateSetBuff (_view.DisplayToastMessage, false);

		CheckOpenGearPopup ();
	}

	// Dia
	public void ResponseInheritGearEnchantLevel(InheritGearEnchantLevelbyDiaResponseBody body)
	{
		// The dia reply has no success field, so the view is always given true. Only the dia
		// balance changes.
		Config.instance.SelectedPlayCharacter.Dia = body.dia;
		_view.UpdateInheritGearEnchantLevel (body.extractionGearEnchantLevel,//int extracGearEnchantLv
			body.inheritGearEnchantLevel,//int intheritEnchantLv
			body.intheritGearOwned,//bool intheritOwned
			true);
		Config.instance.SelectedPlayCharacter.UpdateCharacterStat (Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
		Config.instance.SelectedPlayCharacter.UpdateBattlePower ();
		Config.instance.SelectedPlayCharacter.UpdateSetBuff (_view.DisplayToastMessage, false);

		CheckOpenGearPopup ();
	}

	/// <summary>
	/// Same flow as SendInheritGearEnchantLevel, but for attribute enchant levels. Both ids are
	/// stored for CheckOpenGearPopup before sending.
	/// </summary>
	public void SendInheritGearAttrEnchantLevel(string sExtractionGearId, string sInheritGearId, bool bOwned, bool bUseDia)
	{
		Guid extractionGearId = new Guid (sExtractionGearId);
		Guid inheritGearId = new Guid (sInheritGearId);

		this.sExtractionGearId = sExtractionGearId;
		this.sInheritGearId = sInheritGearId;

		if (bUseDia) {
			InheritGearAttrEnchantLevelbyDiaCommandBody command = new InheritGearAttrEnchantLevelbyDiaCommandBody ();
			command.extractionGearId = extractionGearId;
			command.inheritGearId = inheritGearId;
			SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_INHERIT_GEAR_ATTR_ENCHANT_LEVEL_BY_DIA, true, false);
		} else {
			InheritGearAttrEnchantLevelCommandBody command = new InheritGearAttrEnchantLevelCommandBody ();
			command.extractionGearId = extractionGearId;
			command.inheritGearId = inheritGearId;
			command.ownFirstUse = bOwned;
			SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_INHERIT_GEAR_ATTR_ENCHANT_LEVEL, true, false);
		}
	}

	// Gold
	public void ResponseInheritGearAttrEnchantLevel(InheritGearAttrEnchantLevelResponseBody inheritGearAttrEnchantLevelResponseBody)
	{
		// Unlike the enchant-level inheritance handlers, neither attribute handler recalculates
		// stats, battle power or set buffs. Only currency and the view change before the popup
		// check.
		Config.instance.SelectedPlayCharacter.Gold = inheritGearAttrEnchantLevelResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = inheritGearAttrEnchantLevelResponseBody.ownGold;
		_view.UpdateInheritGearAttrEnchantLevel (inheritGearAttrEnchantLevelResponseBody.extractionGearAttrEnchantLevel, //int extracGearAttrEnchantLevel
			inheritGearAttrEnchantLevelResponseBody.inheritGearAttrEnchantLevel, //int inheritGearAttrEnchantLevel
			inheritGearAttrEnchantLevelResponseBody.inheritGearOwned, //bool inheritGearOwned
			inheritGearAttrEnchantLevelResponseBody.success);

		CheckOpenGearPopup ();
	}

	// Dia
	public void ResponseInheritGearAttrEnchantLevel(InheritGearAttrEnchantLevelbyDiaResponseBody body)
	{
		// The dia reply has no success field, so true is passed to the view.
		Config.instance.SelectedPlayCharacter.Dia = body.dia;
		_view.UpdateInheritGearAttrEnchantLevel (body.extractionGearAttrEnchantLevel, //int extracGearAttrEnchantLevel
			body.inheritGearAttrEnchantLevel, //int inheritGearAttrEnchantLevel
			body.inheritGearOwned, //bool inheritGearOwned
			true);

		CheckOpenGearPopup ();
	}

	/// <summary>
	/// Same flow again, for runes: both ids are parsed, stored, and sent by the dia or gold
	/// command.
	/// </summary>
	public void SendInheritGearRune(string sExtractionGearId, string sInheritGearId, bool bOwned, bool bUseDia)
	{
		Guid extractionGearId = new Guid (sExtractionGearId);
		Guid inheritGearId = new Guid (sInheritGearId);

		this.sExtractionGearId = sExtractionGearId;
		this.sInheritGearId = sInheritGearId;

		if (bUseDia) {
			InheritGearRunebyDiaCommandBody command = new InheritGearRunebyDiaCommandBody ();
			command.extractionGearId = extractionGearId;
			command.inheritGearId = inheritGearId;
			SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_INHERIT_GEAR_RUNE_BY_DIA, true, false);
		} else {
			InheritGearRuneCommandBody command = new InheritGearRuneCommandBody ();
			command.extractionGearId = extractionGearId;
			command.inheritGearId = inheritGearId;
			command.ownFirstUse = bOwned;
			SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_INHERIT_GEAR_RUNE, true, false);
		}
	}

	// Gold
	public void ResponseInheritGearRune(InheritGearRuneResponseBody inheritGearRuneResponseBody)
	{
		// Rune results arrive as whole int arrays for both gear pieces, and the view receives them
		// as they are.
		Config.instance.SelectedPlayCharacter.Gold = inheritGearRuneResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = inheritGearRuneResponseBody.ownGold;
		_view.UpdateInheritGearRune (inheritGearRuneResponseBody.extractionGearRunes, //int[] extractionGearRunes
			inheritGearRuneResponseBody.inheritGearRunes, //int[] inheritGearRunes
			inheritGearRuneResponseBody.inheritGearOwned,//bool inheritGearOwned
			inheritGearRuneResponseBody.success);//bool success

		CheckOpenGearPopup ();
	}

	// Dia
	public void ResponseInheritGearRune(InheritGearRunebyDiaResponseBody body)
	{
		// As in the other dia replies, success is fixed to true and only the dia balance is
		// updated.
		Config.instance.SelectedPlayCharacter.Dia = body.dia;
		_view.UpdateInheritGearRune (body.extractionGearRunes, //int[] extractionGearRunes
			body.inheritGearRunes, //int[] inheritGearRunes
			body.inheritGearOwned,//bool inheritGearOwned
			true);

		CheckOpenGearPopup ();
	}

	/// <summary>
	/// Sends the item id to create and the ownFirstUse flag. No local state is stored, because the
	/// response carries everything it needs.
	/// </summary>
	public void SendCreateJewel(int nItemId, bool bOwned)
	{
		CreateJewelCommandBody command = new CreateJewelCommandBody ();
		command.createItemId = nItemId;
		command.ownFirstUse = bOwned;
		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_CREATE_JEWEL, true, false);
	}

	public void ResponseCreateJewel(CreateJewelResponseBody createJewelResponseBody)
	{
		// A type 0 entry removes every local slot with that number. A type 2 entry replaces the
		// local slot entirely with a new HeroItem built from the server's id and owned flag, so
		// the slot shows whatever item the server now reports there.
		for (int i = 0; i < createJewelResponseBody.changedInventorySlots.Length; i++) {
			var changedItems = createJewelResponseBody.changedInventorySlots [i];
			if (changedItems.inventoryItemType == 0) {
				Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll
				(
					delegate(InventorySlot slot)
					{
						return slot.SlotNo == changedItems.slotNo;
					}
				);
			} else if (changedItems.inventoryItemType == 2) {
				InventorySlot invenI = Config.instance.SelectedPlayCharacter.InventoryList.Find(
					delegate(InventorySlot slot)
					{
						return slot.SlotNo == changedItems.slotNo;
					}
				);
				if (invenI != null) {
					Config.instance.SelectedPlayCharacter.InventoryList.Remove (invenI);
				}

				HeroItem heroItem = new HeroItem ();
				heroItem.ItemId = changedItems.cm_itemId;
				heroItem.Owned = changedItems.cm_owned;

				invenI = new InventorySlot ();
				invenI.SlotItem = heroItem;
				invenI.SlotNo = changedItems.slotNo;
				invenI.SlotItemType = changedItems.inventoryItemType;
				invenI.Count = changedItems.cm_count;
				Config.instance.SelectedPlayCharacter.InventoryList.Add (invenI);
			}
		}
		// Gold balances are taken from the server after the inventory pass, then the view redraws
		// once.
		Config.instance.SelectedPlayCharacter.Gold = createJewelResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = createJewelResponseBody.ownGold;

		_view.UpdateCreateJewel ();
	}


	/// <summary>
	/// Only the ownFirstUse flag is sent. The reply reports inventory changes and gold.
	/// </summary>
	public void SendCreateShiningOrichalcume(bool bOwned)
	{
		CreateShiningOrichalcumCommandBody command = new CreateShiningOrichalcumCommandBody ();
		command.ownFirstUse = bOwned;
		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_CREATE_SHINING_ORICHALCUM, true, false);
	}

	// 찬란한 진홍요정석
	public void ResponseCreateShiningOrichalcum(CreateShiningOrichalcumResponseBody createShiningOrichalcumResponseBody)
	{
		// Same slot rules as ResponseCreateJewel, except that an existing type 2 slot is updated
		// in place rather than removed and re-added. Its position in InventoryList is therefore
		// kept.
		for (int i = 0; i < createShiningOrichalcumResponseBody.changedInventorySlots.Length; i++) {
			var changedItems = createShiningOrichalcumResponseBody.changedInventorySlots [i];
			if (changedItems.inventoryItemType == 0) {
				Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll
				(
					delegate(InventorySlot slot)
					{
						return slot.SlotNo == changedItems.slotNo;
					}
				);
			} else if (changedItems.inventoryItemType == 2) {
				InventorySlot invenI = Config.instance.SelectedPlayCharacter.InventoryList.Find(
					delegate(InventorySlot slot)
					{
						return slot.SlotNo == changedItems.slotNo;
					}
				);

				if (invenI == null) {
					invenI = new InventorySlot ();
					HeroItem heroItem = new HeroItem ();
					heroItem.ItemId = changedItems.cm_itemId;
					heroItem.Owned = changedItems.cm_owned;
					invenI.SlotItem = heroItem;
					invenI.SlotNo = changedItems.slotNo;
					invenI.SlotItemType = changedItems.inventoryItemType;
					invenI.Count = changedItems.cm_count;
					Config.instance.SelectedPlayCharacter.InventoryList.Add (invenI);
				} else {
					HeroItem heroItem = new HeroItem ();
					heroItem.ItemId = changedItems.cm_itemId;
					heroItem.Owned = changedItems.cm_owned;
					invenI.SlotItem = heroItem;
					invenI.SlotNo = changedItems.slotNo;
					invenI.SlotItemType = changedItems.inventoryItemType;
					invenI.Count = changedItems.cm_count;
				}
			}
		}
		Config.instance.SelectedPlayCharacter.Gold = createShiningOrichalcumResponseBody.gold;
		Config.instance.SelectedPlayCharacter.OwnGold = createShiningOrichalcumResponseBody.ownGold;

		_view.UpdateCreateShiningOrichalcum ();
	}

	/// <summary>
	/// Sends only the ownFirstUse flag; what is created and what it costs are left to the server.
	/// </summary>
	public void SendCreateMarble(bool bUseOwned)
	{
		CreateMarbleCommandBody command = new CreateMarbleCommandBody ();
		command.ownFirstUse = bUseOwned;
		SendGenericCommand (command, ClientCommon.ClientCommandName.COMMAND_CREATE_MARBLE, true, false);
	}
}
