/*
 * Runs the client side of exchange-shop purchases, gacha draws (costumes, products, pets),
 * pick-warehouse withdraw and arrange, and friend lists. Each Send method builds a command body
 * and passes it to SendGenericCommand. Its matching Response method writes the result into
 * Config.instance.SelectedPlayCharacter or the Config product lists, then tells _view to refresh.
 * Several Send methods store a value in a field that the matching Response reads: m_nExcProductId,
 * m_nPickMethod, m_nTmpSlotNo and m_nTmpCnt, _petPickMethod and _petSlotNum. So a response must
 * follow its own send, and a second send of the same kind overwrites the stored value first.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

using ClientCommon;
using ClientCommon.CommandBody;

public partial class GameUIController {

    /// <summary>
    /// Rebuilds the local bought-count of every magic powder exchange product from the server list
    /// and then passes the raw response body to the view.
    /// </summary>
    public void ResponseMagicPowderMagicPowderExchangeProductBuyCountList(ClientCommon.CommandBody.MagicPowderExchangeProductBuyCountListResponseBody productList)
    {
        // Every local count is zeroed first, so a product missing from the response ends at zero.
        // Example: local products 1, 2 and 3 with a response of only {productId 1, count 2} give
        // counts 2, 0 and 0.
        for (var i = 0; i < Config.instance.MagicPowderExchangeProductList.Count; i++)
            Config.instance.MagicPowderExchangeProductList[i].SetExchangedCount(0);

        for (var i = 0; i < productList.magicPowderExchangeProductBuyCounts.Length; i++)
        {
            // Each productId in the response must exist in MagicPowderExchangeProductList, because
            // the result of Find is used without a null check.
            Config.instance.MagicPowderExchangeProductList.Find(a => a.ProductId == productList.magicPowderExchangeProductBuyCounts[i].productId).SetExchangedCount(productList.magicPowderExchangeProductBuyCounts[i].count);
        }

        this._view.UpdateMagicPowderExchangeProductBuyCountList(productList);
    }

    /// <summary>
    /// The product id is kept in m_nExcProductId because ResponseMagicPowderExchangeProductBuy
    /// finds the bought product through this field, not through the response body.
    /// </summary>
    public void SendMagicPowderExchangeProductBuy(int productId)
    {
        this.m_nExcProductId = productId;
        MagicPowderExchangeProductBuyCommandBody body = new MagicPowderExchangeProductBuyCommandBody();
        body.productId = productId;

        this.SendGenericCommand(body, ClientCommandName.MAGIC_POWDER_EXCHANGE_PRODUCT_BUY, true, false);
    }

    /// <summary>
    /// A null product is the failure path. On success the handler sets the new powder balance,
    /// merges the changed inventory slots, bumps the product's exchanged count, shows a toast and
    /// updates the view. Both paths forward responseCode to the view.
    /// </summary>
    public void ResponseMagicPowderExchangeProductBuy(ClientCommon.CommandBody.MagicPowderExchangeProductBuyResponseBody product, int responseCode = -1)
    {
        if (product != null)
        {
            Config.instance.SelectedPlayCharacter.MagicPowder = product.magicPowder;

            for (var i = 0; i < product.changedInventorySlots.Length; i++)
            {
                // The slot with the same number is looked up before the type test, but only the
                // ITEM branch uses it.
                var inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => { return a.SlotNo == product.changedInventorySlots[i].slotNo; });

                // Each GEAR entry appends a new slot built from the single
                // product.accountHeroGear, whether or not a slot with that number is already in
                // the list.
                if (product.changedInventorySlots[i].inventoryItemType == (int)Gear.GearEnum.GEAR)
                {
                    HeroGear painting = MakeHeroGear(product.accountHeroGear);
                    var newSlot = new InventorySlot() { SlotNo = product.changedInventorySlots[i].slotNo, SlotItemType = (int)Gear.GearEnum.GEAR, SlotItem = painting, Count = 1 };
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(newSlot);
                }
                else if (product.changedInventorySlots[i].inventoryItemType == (int)Item.ItemEnum.ITEM)
                {
                    // An unknown slot number creates a new HeroItem slot. A known slot gets the
                    // server's cm_count only when it holds the same item type and ItemId. The
                    // count is absolute, not a delta. Example: slot 5 holding item 100 with count
                    // 3, and a response of item 100 with cm_count 8, leaves count 8.
                    if (inventorySlot == null)
                    {
                        inventorySlot = new InventorySlot() { SlotNo = product.changedInventorySlots[i].slotNo, SlotItemType = product.changedInventorySlots[i].inventoryItemType, SlotItem = new HeroItem() { ItemId = product.changedInventorySlots[i].cm_itemId, Owned = product.changedInventorySlots[i].cm_owned }, Count = product.changedInventorySlots[i].cm_count };
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);
                    }
                    else
                        if (inventorySlot.SlotItemType == product.changedInventorySlots[i].inventoryItemType && (inventorySlot.SlotItem as HeroItem).ItemId == product.changedInventorySlots[i].cm_itemId)
                            inventorySlot.Count = product.changedInventorySlots[i].cm_count;

                    // Rune add
                    var heroItem = inventorySlot.SlotItem as HeroItem;
                    // The slot object itself goes into MarbleInventorySlotList, so later count
                    // changes made through InventoryList show up there as well.
                    if (IsItemUsePopup(heroItem.Item.ItemType))
                    {
                        this.MarbleInventorySlotList.Add(inventorySlot);
                    }

                    // HpPotion
                    if (inventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId || inventorySlot.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                        _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
                }
            }

            //Toast
            MagicPowderExchangeProduct magicPowderProduct = Config.instance.MagicPowderExchangeProductList.Find(a => a.ProductId == this.m_nExcProductId);
            // The product is found through the id stored by SendMagicPowderExchangeProductBuy and
            // must exist locally before its exchanged count is updated.
            magicPowderProduct.UpdateExchangedCount();

            // The toast text is built from a name and a count. The count stays 1 for a painting
            // and comes from ItemCount for an item product.
            string name = string.Empty;
            int itemCount = 1;

            // A painting's gear name is wrapped in the A03_TXT_273 template. An item product uses
            // the item's raw name.
            if (magicPowderProduct.Type == (int)ExchangeProduct.TypeEnum.PAINTING)
            {
                // GearId must match an entry in GearList, since Name is read straight from the
                // Find result.
                name = Config.instance.GearList.Find(a => a.GearId == magicPowderProduct.GearId).Name;
                name = string.Format(Config.instance.Dic["A03_TXT_273"], name);
            }
            else
            {
                name = Config.instance.ItemList.Find(a => a.ItemId == magicPowderProduct.ItemId).Name;
                itemCount = magicPowderProduct.ItemCount;
            }

            // name and itemCount become the first and second format arguments of the A21_TXT_008
            // template, shown as a centred notify toast.
            _view.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_008"], name, itemCount), (int)ChattingUI.ChattingEnum.NOTIFY_TEXT, ToastPosition.Center);

            // The success path passes the response date as a string. The failure path below passes
            // an empty string, so the view can tell the two apart.
            this._view.UpdateMagicPowderExchangeProductBuyCount(this.m_nExcProductId, product.date.ToString(), responseCode);
        }
        else
        {
            this._view.UpdateMagicPowderExchangeProductBuyCount(this.m_nExcProductId, string.Empty, responseCode);
        }
    }

    /// <summary>
    /// Asks for the pick point exchange counts. ResponsePickPointExchangeProductBuyCountList
    /// handles the reply.
    /// </summary>
    public void SendPickPointExchangeProductBuyCountList()
    {
        PickPointExchangeProductBuyCountListCommandBody body = new PickPointExchangeProductBuyCountListCommandBody();
        this.SendGenericCommand(body, ClientCommandName.PICK_POINT_EXCHANGE_PRODUCT_BUY_COUNT_LIST, true, false);
    }

    /// <summary>
    /// Uses the same zero-then-apply rebuild as the magic powder list, but reads buyCounts and
    /// writes PickPointExchangeProductList.
    /// </summary>
    public void ResponsePickPointExchangeProductBuyCountList(ClientCommon.CommandBody.PickPointExchangeProductBuyCountListResponseBody productList)
    {
        for (var i = 0; i < Config.instance.PickPointExchangeProductList.Count; i++)
            Config.instance.PickPointExchangeProductList[i].SetExchangedCount(0);

        for (var i = 0; i < productList.buyCounts.Length; i++)
        {
            // Each returned productId must exist locally, because the Find result is used without
            // a null check.
            Config.instance.PickPointExchangeProductList.Find(a => a.ProductId == productList.buyCounts[i].productId).SetExchangedCount(productList.buyCounts[i].count);
        }

        _view.UpdatePickPointExchangeProductBuyCountList(productList);
    }

    public void SendPickPointExchangeProductBuy(int productId)
    {
        // Stored for ResponsePickPointExchangeProductBuy, which passes it back to the view.
        this.m_nExcProductId = productId;
        PickPointExchangeProductBuyCommandBody body = new PickPointExchangeProductBuyCommandBody();
        body.productId = productId;

        this.SendGenericCommand(body, ClientCommandName.PICK_POINT_EXCHANGE_PRODUCT_BUY, true, false);
    }

    /// <summary>
    /// Follows the magic powder purchase handler for the inventory merge, but sets PickPoint and
    /// refreshes the view through UpdatePickPointExchangeProductBuy. It shows no toast, changes no
    /// exchanged count and does no HP potion refresh.
    /// </summary>
    public void ResponsePickPointExchangeProductBuy(ClientCommon.CommandBody.PickPointExchangeProductBuyResponseBody product, int responseCode = -1)
    {
        if (product != null)
        {
            Config.instance.SelectedPlayCharacter.PickPoint = product.pickPoint;

            for (var i = 0; i < product.changedInventorySlots.Length; i++)
            {
                var inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => { return a.SlotNo == product.changedInventorySlots[i].slotNo; });

                // A GEAR entry always appends a new slot from product.accountHeroGear.
                if (product.changedInventorySlots[i].inventoryItemType == (int)Gear.GearEnum.GEAR)
                {
                    HeroGear painting = MakeHeroGear(product.accountHeroGear);
                    var newSlot = new InventorySlot() { SlotNo = product.changedInventorySlots[i].slotNo, SlotItemType = (int)Gear.GearEnum.GEAR, SlotItem = painting, Count = 1 };
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(newSlot);
                }
                else if (product.changedInventorySlots[i].inventoryItemType == (int)Item.ItemEnum.ITEM)
                {
                    // For ITEM entries a new slot is created for an unknown slot number. Otherwise
                    // the server count overwrites the local one when the item type and ItemId
                    // match.
                    if (inventorySlot == null)
                    {
                        inventorySlot = new InventorySlot() { SlotNo = product.changedInventorySlots[i].slotNo, SlotItemType = product.changedInventorySlots[i].inventoryItemType, SlotItem = new HeroItem() { ItemId = product.changedInventorySlots[i].cm_itemId, Owned = product.changedInventorySlots[i].cm_owned }, Count = product.changedInventorySlots[i].cm_count };
                        Config.instance.SelectedPlayCharacter.InventoryList.Add(inventorySlot);
                    }
                    else
                        if (inventorySlot.SlotItemType == product.changedInventorySlots[i].inventoryItemType && (inventorySlot.SlotItem as HeroItem).ItemId == product.changedInventorySlots[i].cm_itemId)
                            inventorySlot.Count = product.changedInventorySlots[i].cm_count;

                    // Rune add
                    var heroItem = inventorySlot.SlotItem as HeroItem;
                    // Slots whose item type passes IsItemUsePopup are also added by reference to
                    // MarbleInventorySlotList.
                    if (IsItemUsePopup(heroItem.Item.ItemType))
                    {
                        this.MarbleInventorySlotList.Add(inventorySlot);
                    }
                }
            }
            // The date string is empty on failure, which marks the failed case for the view.
            this._view.UpdatePickPointExchangeProductBuy(this.m_nExcProductId, product.date.ToString(), responseCode);
        }
        else
        {
            this._view.UpdatePickPointExchangeProductBuy(this.m_nExcProductId, string.Empty, responseCode);
        }
    }

    /// <summary>
    /// Sends an empty body. The request needs no parameters.
    /// </summary>
    public void SendPickCostume()
    {
        PickCostumeCommandBody body = new PickCostumeCommandBody();
        this.SendGenericCommand(body, ClientCommandName.PICK_COSTUME, true, false);
    }

    /// <summary>
    /// Applies the new Dia balance and records the drawn costume in PickProductList. This method
    /// has no null check, so body must be non-null.
    /// </summary>
    public void ResponsePickCostume(ClientCommon.CommandBody.PickCostumeResponseBody body)
    {
        Config.instance.SelectedPlayCharacter.Dia = body.dia;
        var item = Config.instance.SelectedPlayCharacter.PickProductList.Find(a => { return a.SlotNo == body.addedPickWarehouseSlot.slotNo; });
        // A new HeroItem slot is always appended. It is not merged into an existing slot with the
        // same number, as ResponsePickProduct does.
        Config.instance.SelectedPlayCharacter.PickProductList.Add(new InventorySlot() { SlotNo = body.addedPickWarehouseSlot.slotNo, SlotItemType = body.addedPickWarehouseSlot.pickWarehouseItemType, SlotItem = new HeroItem() { ItemId = body.addedPickWarehouseSlot.cm_itemId, Owned = body.addedPickWarehouseSlot.cm_owned }, Count = body.addedPickWarehouseSlot.cm_count });

        _view.UpdatePickCostume(body);
    }

    public void SendPickTenCostume()
    {
        PickTenCostumeCommandBody body = new PickTenCostumeCommandBody();
        this.SendGenericCommand(body, ClientCommandName.PICK_TEN_COSTUME, true, false);
    }

    /// <summary>
    /// A null body leaves the state unchanged and skips the view update.
    /// </summary>
    public void ResponsePickTenCostume(ClientCommon.CommandBody.PickTenCostumeResponseBody body)
    {
        if (body != null)
        {
            Config.instance.SelectedPlayCharacter.Dia = body.dia;
            for (var i = 0; i < body.addedPickWarehouseSlots.Length; i++)
            {
                var item = Config.instance.SelectedPlayCharacter.PickProductList.Find(a => { return a.SlotNo == body.addedPickWarehouseSlots[i].slotNo; });
                // Each added warehouse slot becomes its own new HeroItem slot, in response order.
                Config.instance.SelectedPlayCharacter.PickProductList.Add(new InventorySlot() { SlotNo = body.addedPickWarehouseSlots[i].slotNo, SlotItemType = body.addedPickWarehouseSlots[i].pickWarehouseItemType, SlotItem = new HeroItem() { ItemId = body.addedPickWarehouseSlots[i].cm_itemId, Owned = body.addedPickWarehouseSlots[i].cm_owned }, Count = body.addedPickWarehouseSlots[i].cm_count });
            }

            _view.UpdatePickTenCostume(body);
        }
    }

    public void SendPickProduct(int pickMethod, int categoryId)
    {
        // m_nPickMethod tells ResponsePickProduct which currency to deduct locally.
        this.m_nPickMethod = pickMethod;
        PickProductCommandBody body = new PickProductCommandBody();
        body.pickMethod = pickMethod;
        body.pickCategoryId = categoryId;

        this.SendGenericCommand(body, ClientCommandName.PICK_PRODUCT, true, false);
    }

    /// <summary>
    /// Spends the draw cost by pick method, then stores the drawn product in PickProductList. On
    /// failure the view gets null and the response code.
    /// </summary>
    public void ResponsePickProduct(PickProductResponseBody product, int responseCode = -1)
    {
        if (product != null)
        {
            if (this.m_nPickMethod == (int)PickProductCommandBody.PickMethodEnum.DIA)
            {
                // A DIA draw reports both the new Dia and the new PickPoint, so both are copied.
                Config.instance.SelectedPlayCharacter.Dia = product.dia;
                Config.instance.SelectedPlayCharacter.PickPoint = product.pickPoint;
            }
            else if (this.m_nPickMethod == (int)PickProductCommandBody.PickMethodEnum.FREE)
            {
                // A FREE draw resets the free item pick duration to zero.
                Config.instance.SelectedPlayCharacter.SetFreeItemPickDuration(0f);
            }
            else if (this.m_nPickMethod == (int)PickProductCommandBody.PickMethodEnum.KEY)
            {
                // A KEY draw uses up one unit of the inventory item whose ItemId is 21001, which
                // must be present. Example: count 3 becomes 2, and count 1 removes the slot.
                var item = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => { return a.SlotItem is HeroItem && (a.SlotItem as HeroItem).ItemId == 21001; });
                if (item.Count > 1)
                    item.Count--;
                else
                    Config.instance.SelectedPlayCharacter.InventoryList.Remove(item);
            }

            // The existing warehouse slot is looked up by number. A GEAR result always appends a
            // new gear slot built from addedGear. Otherwise an existing slot takes the server's
            // cm_count, or a new HeroItem slot is appended.
            var item2 = Config.instance.SelectedPlayCharacter.PickProductList.Find(a => { return a.SlotNo == product.addedPickWarehouseSlot.slotNo; });
            if (product.addedPickWarehouseSlot.pickWarehouseItemType == (int)Gear.GearEnum.GEAR)
            {
                HeroGear painting = this.MakeHeroGear(product.addedGear);
                var newSlot = new InventorySlot() { SlotNo = product.addedPickWarehouseSlot.slotNo, SlotItemType = (int)Gear.GearEnum.GEAR, SlotItem = painting, Count = 1 };
                Config.instance.SelectedPlayCharacter.PickProductList.Add(newSlot);
            }
            else if (item2 != null)
                item2.Count = product.addedPickWarehouseSlot.cm_count;
            else
                Config.instance.SelectedPlayCharacter.PickProductList.Add(new InventorySlot() { SlotNo = product.addedPickWarehouseSlot.slotNo, SlotItemType = product.addedPickWarehouseSlot.pickWarehouseItemType, SlotItem = new HeroItem() { ItemId = product.addedPickWarehouseSlot.cm_itemId, Owned = product.addedPickWarehouseSlot.cm_owned }, Count = product.addedPickWarehouseSlot.cm_count });
            
            // Success always reports code 0 to the view and ignores responseCode.
            this._view.UpdatePickProduct(product, 0);
        }
        else
        {
            this._view.UpdatePickProduct(null, responseCode);
        }
    }

    /// <summary>
    /// No pick method is stored. ResponsePickTenProduct always updates both Dia and PickPoint.
    /// </summary>
    public void SendPickTenProduct(int categoryId)
    {
        PickTenProductCommandBody body = new PickTenProductCommandBody();
        body.categoryId = categoryId;

        this.SendGenericCommand(body, ClientCommandName.PICK_TEN_PRODUCT, true, false);
    }

    public void ResponsePickTenProduct(PickTenProductResponseBody product, int responseCode = -1)
    {
        if (product != null)
        {
            Config.instance.SelectedPlayCharacter.Dia = product.dia;
            Config.instance.SelectedPlayCharacter.PickPoint = product.pickPoint;
 
            // gear_num walks addedGears alongside the slot array, so the k-th GEAR slot takes
            // addedGears[k]. Example: slots [item, gear, item, gear] use addedGears[0] and then
            // addedGears[1]. addedGears must hold one gear per GEAR slot, in the same order.
            int gear_num = 0;
            for (var i = 0; i < product.addedPickWarehouseSlots.Length; i++)
            {
                if (product.addedPickWarehouseSlots[i].pickWarehouseItemType == (int)Gear.GearEnum.GEAR)
                {
                    HeroGear painting = this.MakeHeroGear(product.addedGears[gear_num]);
                    var newSlot = new InventorySlot() { SlotNo = product.addedPickWarehouseSlots[i].slotNo, SlotItemType = (int)Gear.GearEnum.GEAR, SlotItem = painting, Count = 1 };
                    Config.instance.SelectedPlayCharacter.PickProductList.Add(newSlot);

                    gear_num++;
                }
                else
                {
                    // A non-gear slot either updates the count of an existing slot with the same
                    // number or is appended as a new HeroItem slot.
                    var item = Config.instance.SelectedPlayCharacter.PickProductList.Find(a => { return a.SlotNo == product.addedPickWarehouseSlots[i].slotNo; });
                    if (item != null)
                        item.Count = product.addedPickWarehouseSlots[i].cm_count;
                    else
                        Config.instance.SelectedPlayCharacter.PickProductList.Add(new InventorySlot() { SlotNo = product.addedPickWarehouseSlots[i].slotNo, SlotItemType = product.addedPickWarehouseSlots[i].pickWarehouseItemType, SlotItem = new HeroItem() { ItemId = product.addedPickWarehouseSlots[i].cm_itemId, Owned = product.addedPickWarehouseSlots[i].cm_owned }, Count = product.addedPickWarehouseSlots[i].cm_count });
                }
            }

            // Unlike the single pick, the real responseCode goes to the view on success.
            this._view.UpdatePickTenProduct(product, responseCode);
        }
        else
        {
            this._view.UpdatePickTenProduct(null, responseCode);
        }
    }

    /// <summary>
    /// The slot number and count are kept in fields because the response handler needs both and
    /// reads them from there.
    /// </summary>
    public void SendPickWarehouseWithdrawItem(int itemCount, int nSlotNo)
    {
        UnityEngine.Debug.Log("SendPickWarehouseWithdrawItem");

        PickWarehouseWithdrawItemCommandBody body = new PickWarehouseWithdrawItemCommandBody();
        body.withdrawPickWarehouseSlotNo = nSlotNo;
        body.withdrawCount = itemCount;

        this.m_nTmpSlotNo = nSlotNo;
        this.m_nTmpCnt = itemCount;

        this.SendGenericCommand(body, ClientCommandName.PICK_WAREHOUSE_WITHDRAW_ITEM, true, false);
    }

    /// <summary>
    /// On success, shrinks or removes the warehouse slot, then applies the changed inventory slots.
    /// Gear slots are removed whole. Item slots lose the withdrawn count unless they hold one unit
    /// or the whole stack is taken, in which case they are removed. Example: 5 minus 2 leaves 3,
    /// and withdrawing 5 of 5 removes the slot.
    /// </summary>
    public void ResponsePickWarehouseWithdrawItem(PickWarehouseWithdrawItemResponseBody product, int responseCode = -1)
    {
        if (product != null)
        {
            // The warehouse slot must still be in the list. The code reads it without a null
            // check, so the stored slot number has to be current.
            var prevPickWarehouseSlot = Config.instance.SelectedPlayCharacter.PickProductList.Find(a => { return a.SlotNo == this.m_nTmpSlotNo; });

            if (prevPickWarehouseSlot.SlotItemType == (int)ItemBase.TypeEnum.GEAR)
            {
                Config.instance.SelectedPlayCharacter.PickProductList.Remove(prevPickWarehouseSlot);
            }
            else
            {
                if (prevPickWarehouseSlot.Count > 1 && Config.instance.SelectedPlayCharacter.PickProductList.Find(a => { return a.SlotNo == this.m_nTmpSlotNo; }).Count != this.m_nTmpCnt)
                    Config.instance.SelectedPlayCharacter.PickProductList.Find(a => { return a.SlotNo == this.m_nTmpSlotNo; }).Count -= this.m_nTmpCnt;
                else
                    Config.instance.SelectedPlayCharacter.PickProductList.Remove(prevPickWarehouseSlot);
            }

            // The warehouse slot is refreshed before the inventory loop, after its local change.
            this._view.UpdatePickWarehouseSlot(this.m_nTmpSlotNo);
            // For each changed inventory slot, a new slot shares the warehouse slot's SlotItem
            // object and type and takes the server's count. An existing slot only has its count
            // overwritten.
            for (int i = 0; i < product.changedInventorySlots.Length; ++i)
            {
                var nSlotNo = product.changedInventorySlots[i].slotNo;

                if (Config.instance.SelectedPlayCharacter.InventoryList.Find(a => { return a.SlotNo == nSlotNo; }) == null)
                {
                    // prevPickWarehouseSlot is still held after its removal from PickProductList,
                    // so its SlotItem can be reused here.
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot() { SlotNo = nSlotNo, SlotItem = prevPickWarehouseSlot.SlotItem, SlotItemType = prevPickWarehouseSlot.SlotItemType, Count = product.changedInventorySlots[i].cm_count });
                }
                else
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Find(a => { return a.SlotNo == nSlotNo; }).Count = product.changedInventorySlots[i].cm_count;
                }

                this._view.UpdatePickWarehouseInvenSlot(nSlotNo);
            }

            // When the withdrawn item is the manual or automatic HP potion, the potion slot
            // display is refreshed.
            if (prevPickWarehouseSlot.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId || prevPickWarehouseSlot.SlotItemId == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId)
                _view.SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
        }
        else
        {
            // UpdatePickWarehouseWithdrawItem is called only on failure. The success path uses the
            // slot-level update calls above.
            this._view.UpdatePickWarehouseWithdrawItem(responseCode);
        }
    }

    public void SendArrangePickWarehouse()
    {
        ArrangePickWarehouseCommandBody body = new ArrangePickWarehouseCommandBody();
        this.SendGenericCommand(body, ClientCommandName.ARRANGE_PICK_WAREHOUSE, true, false);
    }

    /// <summary>
    /// Rebuilds PickProductList in the server's new order. The old slots are first copied into
    /// tempList, since Clear would otherwise lose the HeroGear objects, which are reused and not
    /// rebuilt.
    /// </summary>
    public void ResponseArrangePickWarehouse(ArrangePickWarehouseResponseBody inven)
    {
        var tempList = Config.instance.SelectedPlayCharacter.PickProductList.FindAll(a => a.SlotNo > -1);
        Config.instance.SelectedPlayCharacter.PickProductList.Clear();

        for (int i = 0; i < inven.pickWarehouseSlots.Length; i++)
        {
            if (inven.pickWarehouseSlots[i].pickWarehouseItemType == (int)Gear.GearEnum.GEAR)
            {
                // Gear is matched by comparing AccountHeroGearId with the string form of
                // eq_accountHeroGearId. A match must exist, because SlotItem is read from the Find
                // result without a check.
                var slotItem = tempList.Find(a => a.SlotItemType == (int)Gear.GearEnum.GEAR && (a.SlotItem as HeroGear).AccountHeroGearId == inven.pickWarehouseSlots[i].eq_accountHeroGearId.ToString()).SlotItem as HeroGear;
                Config.instance.SelectedPlayCharacter.PickProductList.Add(new InventorySlot() { SlotNo = inven.pickWarehouseSlots[i].slotNo, SlotItemType = (int)Gear.GearEnum.GEAR, SlotItem = slotItem, Count = 1});
            }
            else
                Config.instance.SelectedPlayCharacter.PickProductList.Add(new InventorySlot() { SlotNo = inven.pickWarehouseSlots[i].slotNo, SlotItemType = inven.pickWarehouseSlots[i].pickWarehouseItemType, SlotItem = new HeroItem() { ItemId = inven.pickWarehouseSlots[i].cm_itemId, Owned = inven.pickWarehouseSlots[i].cm_owned }, Count = inven.pickWarehouseSlots[i].cm_count });
        }
        // The whole warehouse view is redrawn once after all slots are rebuilt.
        this._view.UpdatePickWarehouseSlotAll();
    }
    /// <summary>
    /// Sends an ArrangePickPetWarehouseCommandBody under ARRANGE_PET_INVENTORY. It differs from
    /// SendArrangePickPetWarehouse only in the command name.
    /// </summary>
    public void SendArrangePetInventory()
    {

        ArrangePickPetWarehouseCommandBody body = new ArrangePickPetWarehouseCommandBody();
        this.SendGenericCommand(body, ClientCommandName.ARRANGE_PET_INVENTORY, true, false);

    }
    /// <summary>
    /// Reorders PetInventorySlotList by the pet ids in petInventorySlots. returnCode is not read,
    /// and a null body leaves the list and view unchanged.
    /// </summary>
    public void ResponseArrangePetInventory(ArrangePetInventoryResponseBody responseBody, int returnCode)
    {

        if (responseBody == null)
        {
            return;
        }
        // The copy keeps the existing HeroPet objects available after the list is cleared.
        List<PetInventorySlot> tempList = new List<PetInventorySlot>(Config.instance.SelectedPlayCharacter.PetInventorySlotList);
        if (tempList == null)
        {
            return;
        }

        Config.instance.SelectedPlayCharacter.PetInventorySlotList.Clear();

        for (int i = 0; i < responseBody.petInventorySlots.Length; ++i)
        {
            // An id from the response is matched through ToString against AccountHeroPetId. The
            // slot number is the array index i. An unknown id is skipped but still uses up its
            // index. Example: ids [7, 99, 4] with 99 unknown give slot 0 for pet 7 and slot 2 for
            // pet 4.
            PetInventorySlot tempSlot = tempList.Find(match => match.HeroPet.AccountHeroPetId == responseBody.petInventorySlots[i].ToString());


            if (tempSlot == null)
            {
                continue;  
            }
            Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add(new PetInventorySlot(i, tempSlot.HeroPet));
        }
        this._view.UpdateArrangePetInventory();
    }
    public void SendArrangePickPetWarehouse()
    {

        ArrangePickPetWarehouseCommandBody body = new ArrangePickPetWarehouseCommandBody();
        this.SendGenericCommand(body, ClientCommandName.ARRANGE_PICK_PET_WAREHOUSE, true, false);
    
    }
    
    /// <summary>
    /// Reorders PickPetWarehouseSlotList the same way, with index i as the slot number. Every id in
    /// the response must match a pet already in the list, because tempSlot is used without a null
    /// check.
    /// </summary>
    public void ResponseArrangePickPetWarehouse(ArrangePickPetWarehouseResponseBody responseBody, int returnCode)
    {

        if (responseBody == null)
        {
            return;  
        }

        List<PetInventorySlot> tempList = new List<PetInventorySlot>(Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList);
        Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Clear();
        for (int i = 0; i < responseBody.pickPetWarehouseSlots.Length; ++i)
        {
            PetInventorySlot tempSlot = tempList.Find(match => match.HeroPet.AccountHeroPetId == responseBody.pickPetWarehouseSlots[i].ToString());
            Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Add(new PetInventorySlot(i, tempSlot.HeroPet));
        }
        this._view.UpdateArrangePickPetWarehouse();
    }
    
    public void SendPickPet(int pickMethod, int categoryId)
    {
        PickPetCommandBody body = new PickPetCommandBody();
        body.pickMethod = pickMethod;
        body.pickCategoryId = categoryId;
        // _petPickMethod tells ResponsePickPet which currency to deduct locally.
        _petPickMethod = pickMethod;
        this.SendGenericCommand(body, ClientCommandName.PICK_PET, true, false);
    }

    /// <summary>
    /// Deducts the cost by pick method, then adds the drawn pet to the pick pet warehouse at the
    /// server's slot number. A null body returns without a view update.
    /// </summary>
    public void ResponsePickPet(PickPetResponseBody responseBody, int returnCode)
    {

        if (responseBody == null)
            return;
        if (_petPickMethod == (int)PickPetCommandBody.PickMethodEnum.DIA)
        {
            Config.instance.SelectedPlayCharacter.Dia = responseBody.dia;
            Config.instance.SelectedPlayCharacter.PickPoint = responseBody.pickPoint;
        }
        else if (_petPickMethod == (int)PickPetCommandBody.PickMethodEnum.FREE)
        {
            // A FREE draw records the current server time as a string that includes the UTC
            // offset, and then calls SetFreePetPickDuration.
            Config.instance.SelectedPlayCharacter.FreePetPickTime = Config.instance.GameConfig.GetCurrentServerTime().ToString("yyyy-MM-dd HH:mm:ss zzz");
            Config.instance.SelectedPlayCharacter.SetFreePetPickDuration();

        }
        else if (_petPickMethod == (int)PickPetCommandBody.PickMethodEnum.KEY)
        {
            // A KEY draw uses up one unit of the inventory item whose ItemId is 33001, which must
            // exist. A last unit removes the slot.
            var item = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => match.SlotItem is HeroItem && (match.SlotItem as HeroItem).ItemId == 33001);

            if (item.Count > 1)
                item.Count--;
            else
                Config.instance.SelectedPlayCharacter.InventoryList.Remove(item);

        }
        // The HeroPet constructor takes positional arguments, so this order of option fields must
        // match its parameter list.
        HeroPet heroPet = new HeroPet(  // addedPet
            Config.instance.SelectedPlayCharacter.CharacterAccountId,
            responseBody.addedPet.accountHeroPetId.ToString(),
            responseBody.addedPet.petId,
            responseBody.addedPet.level,
            responseBody.addedPet.owned,
            responseBody.addedPet.optDodge,
            responseBody.addedPet.optDamageReflection,
            responseBody.addedPet.optHPAmp,
            responseBody.addedPet.optHpPerHit,
            responseBody.addedPet.optAddDamage,
            responseBody.addedPet.optDamageReduction,
            responseBody.addedPet.optMaxHP,
            responseBody.addedPet.optAccuracy,
            responseBody.addedPet.optPhysicalOffenseAmp,
            responseBody.addedPet.optMagicalOffenseAmp,
            responseBody.addedPet.optPhysicalDefenseAmp,
            responseBody.addedPet.optMagicalDefenseAmp
            );

        // The pet goes into the warehouse list at the server's pickWarehouseSlotNo, not at the end
        // index.
        Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Add(new PetInventorySlot(responseBody.addedPet.pickWarehouseSlotNo, heroPet));
        _view.UpdatePickPet(responseBody);


    }
    public void SendPickPetWarehouseWithdraw(int slotNum)
    {
        
        PickPetWarehouseWithdrawCommandBody body = new PickPetWarehouseWithdrawCommandBody();
        body.withdrawPickWarehouseSlotNo = slotNum;
        // _petSlotNum tells ResponsePickPetWarehouseWithdraw which warehouse slot to empty.
        _petSlotNum = slotNum;
        this.SendGenericCommand(body, ClientCommandName.PICK_PET_WAREHOUSE_WITHDRAW, true, false);
    }
    /// <summary>
    /// On success, moves the pet from the warehouse list to the inventory at the server's
    /// petInventorySlotsNo. If no local slot matches, nothing moves, but the view is still told the
    /// withdraw succeeded. A null body reports false.
    /// </summary>
    public void ResponsePickPetWarehouseWithdraw(PickPetWarehouseWithdrawResponseBody responseBody, int returnCode)
    {
        if (responseBody == null)
        {
            _view.UpdatePickPetWarehouseWithdraw(false);
            return ;
        }
        PetInventorySlot tempSlot = Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Find(match => match.SlotNo == _petSlotNum);
        if (tempSlot != null)
        {
            Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Remove(tempSlot);
            Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add(new PetInventorySlot(responseBody.petInventorySlotsNo, tempSlot.HeroPet)); 
        }

        // On success the view is updated only when _view is set.
        if (_view != null)
        {
            _view.UpdatePickPetWarehouseWithdraw(true);
        }
    }
    public void SendPickTenPet()
    {
        PickTenPetCommandBody body = new PickTenPetCommandBody();
        this.SendGenericCommand(body, ClientCommandName.PICK_TEN_PET_COMMAND, true, false);

    }
    /// <summary>
    /// Applies the Dia and PickPoint returned by the ten-pet draw, then appends each added pet at
    /// its own pickWarehouseSlotNo. A null body returns without a view update.
    /// </summary>
    public void ResponsePickTenPet(PickTenPetResponseBody responseBody, int returnCode)
    {
        if (responseBody == null)
        {
            return;
        }
        Config.instance.SelectedPlayCharacter.Dia = responseBody.dia;
        Config.instance.SelectedPlayCharacter.PickPoint = responseBody.pickPoint;

        for (int i = 0; i < responseBody.addedPets.Length; i++)
        {
            // Uses the same positional HeroPet construction as ResponsePickPet, applied to each
            // addedPets entry.
            HeroPet heroPet = new HeroPet(  // addedPet
            Config.instance.SelectedPlayCharacter.CharacterAccountId,
            responseBody.addedPets[i].accountHeroPetId.ToString(),
            responseBody.addedPets[i].petId,
            responseBody.addedPets[i].level,
            responseBody.addedPets[i].owned,
            responseBody.addedPets[i].optDodge,
            responseBody.addedPets[i].optDamageReflection,
            responseBody.addedPets[i].optHPAmp,
            responseBody.addedPets[i].optHpPerHit,
            responseBody.addedPets[i].optAddDamage,
            responseBody.addedPets[i].optDamageReduction,
            responseBody.addedPets[i].optMaxHP,
            responseBody.addedPets[i].optAccuracy,
            responseBody.addedPets[i].optPhysicalOffenseAmp,
            responseBody.addedPets[i].optMagicalOffenseAmp,
            responseBody.addedPets[i].optPhysicalDefenseAmp,
            responseBody.addedPets[i].optMagicalDefenseAmp
            );

            Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Add(new PetInventorySlot(responseBody.addedPets[i].pickWarehouseSlotNo, heroPet));

        }
        _view.UpdatePickTenPet(responseBody);
    }

    public void SendFriendList()
    {
        FriendListCommandBody body = new FriendListCommandBody();
        this.SendGenericCommand(body, ClientCommandName.FRIEND_LIST, true, false);
    }

    /// <summary>
    /// Wraps each server friend entry in a Friend, in order. An empty array gives an empty list to
    /// the view.
    /// </summary>
    public void ResponseFriendList(FriendListResponseBody friendListResponseBody)
    {
        Friend[] friends = new Friend[friendListResponseBody.friends.Length];
        for(int i=0; i<friends.Length; ++i)
        {
            friends[i] = new Friend(friendListResponseBody.friends[i]);
        }

        _view.UpdateFriendList(friends);
    }

    public void SendFriendRecommendList()
    {
        FriendRecommendListCommandBody body = new FriendRecommendListCommandBody();
        this.SendGenericCommand(body, ClientCommandName.FRIEND_RECOMMEND_LIST, true, false);
    }

    public void ResponseFriendRecommendList(FriendRecommendListResponseBody friendRecommendListResponseBody)
    {
        // Builds recommended friends from five separate fields, not from the whole entry as the
        // friend list does.
        Friend[] friends = new Friend[friendRecommendListResponseBody.recommendFriends.Length];
        for (int i = 0; i < friends.Length; ++i)
        {
            friends[i] = new Friend(friendRecommendListResponseBody.recommendFriends[i].accountHeroId,friendRecommendListResponseBody.recommendFriends[i].heroId,friendRecommendListResponseBody.recommendFriends[i].level,friendRecommendListResponseBody.recommendFriends[i].name,friendRecommendListResponseBody.recommendFriends[i].tradition);
        }

        _view.UpdateFriendRecommendList(friends);
    }

    /// <summary>
    /// nType is passed through unchanged in the request body.
    /// </summary>
    public void SendFriendAdd(int nAccountHeroId, int nType)
    {
        FriendAddCommandBody body = new FriendAddCommandBody();
        body.accountHeroId = nAccountHeroId;
        body.type = nType;

        this.SendGenericCommand(body, ClientCommandName.FRIEND_ADD, true, false);
    }

    /// <summary>
    /// Every entry in the response's friends array is converted and passed to the view, not only
    /// the friend just added.
    /// </summary>
    public void ResponseFriendAdd(FriendAddResponseBody friendAddResponseBody)
    {
        Friend[] friends = new Friend[friendAddResponseBody.friends.Length];

        for (int i = 0; i < friends.Length; ++i)
        {
            friends[i] = new Friend(friendAddResponseBody.friends[i]);
        }

        _view.UpdateFriendAdd(friends);
    }
}
