/*
 * Sends item-use and related requests to the server and applies each response to the selected
 * character held in Config.instance, then refreshes the view and shows a toast. Each Send method
 * stores the slot number and count in m_nSlotNo and m_nCnt (or the entry ids in m_arrEntryId)
 * before sending. The matching Response method reads those fields back, so a response is applied
 * to whatever the most recent send stored. Most responses turn the server's new total into a gain
 * by subtracting the local value before overwriting it. They then call UpdateInventory to take the
 * used count out of the slot, and pass the slot number to a per-item view refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;

public partial class GameUIController
{
    #region fieldOfHonor

    /// <summary>
    /// Handles the cheer response by replacing the account hero with the server copy and passing
    /// the date, the hero's new exp and the target's received cheer count to the view.
    /// SaveCurrentBattlePower is called before UpdateAccountHero, so the view is asked to save
    /// while the old hero data is still in place.
    /// </summary>
    public void ResponseSendFieldOfHonorRankingCheer(SendFieldOfHonorRankingCheerResponseBody sendFieldOfHonorRankingCheerResponseBody)
    {
        int nTotalLevel = Config.instance.SelectedPlayCharacter.TotalLevel;
        PDAccountHero pdAccountHero = sendFieldOfHonorRankingCheerResponseBody.accountHero;
        _view.SaveCurrentBattlePower();
        UpdateAccountHero(pdAccountHero);
        _view.UpdateCheer(sendFieldOfHonorRankingCheerResponseBody.date, pdAccountHero.exp, sendFieldOfHonorRankingCheerResponseBody.tagetAccountHeroReceivedCheerCount);
    }

    /// <summary>
    /// Asks the server how many cheers the given account hero has received. The reply arrives in
    /// ResponseAccountHeroCheerCount, which hands receivedCheerCount straight to the view.
    /// </summary>
    public void SendAccountHeroCheerCount(int nAccountHeroId)
    {
        AccountHeroCheerCountCommandBody body = new AccountHeroCheerCountCommandBody();
        body.accountHeroId = nAccountHeroId;
        SendGenericCommand(body, ClientCommandName.CASH_AccountHeroCheerCount, true, false);
    }

    public void ResponseAccountHeroCheerCount(AccountHeroCheerCountResponseBody accountHeroCheerCountResponseBody)
    {
        _view.UpdateAccountHeroCheerCount(accountHeroCheerCountResponseBody.receivedCheerCount);
    }
    #endregion

    #region Use Item

    /// <summary>
    /// Takes the count of the last use request out of the local inventory. It finds the slot whose
    /// SlotNo equals m_nSlotNo and subtracts m_nCnt, dropping the slot once the count reaches zero
    /// or below. For example, a count of 5 used by 2 leaves 3, and used by 5 the slot is removed.
    /// If no slot matches, nothing changes. It relies on m_nSlotNo and m_nCnt still holding the
    /// values from the matching Send call.
    /// </summary>
    void UpdateInventory()
    {
        InventorySlot _InventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a)
        {
            return a.SlotNo == m_nSlotNo;

        });

        if (_InventorySlot != null)
        {
            _InventorySlot.Count -= m_nCnt;

            // A slot that reaches zero is removed from the list instead of being kept with an
            // empty count.
            if (_InventorySlot.Count <= 0)
            {
                Config.instance.SelectedPlayCharacter.InventoryList.Remove(_InventorySlot);
            }
        }
    }

    /// <summary>
    /// Every Send method in this region follows the same pattern as this one. It stores the slot
    /// and count for the response handler first, then sends a command body built from the same
    /// values.
    /// </summary>
    public void SendUseMarble(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseMarbleCommandBody body = new UseMarbleCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseMarble, true, false);
    }

    /// <summary>
    /// Applies a marble use, where the server reports the changed stat's new total. The branch
    /// chain picks the first positive field among agility, strength and intelligence. If none of
    /// them is positive, stamina is applied, even if stamina is also zero.
    /// </summary>
    public void ResponseUseMarble(UseMarbleResponseBody response)
    {
        _view.SaveCurrentBattlePower();
        int nValue = 0;
        string strText = string.Empty;

        // Example: the local Agility is 40 and response.agility is 45, so nValue is 5. That gain
        // fills the toast's format string and the stored value becomes 45.
        if (response.agility > 0)
        {
            nValue = response.agility - Config.instance.SelectedPlayCharacter.Agility;
            Config.instance.SelectedPlayCharacter.Agility = response.agility;
            strText = string.Format(Config.instance.Dic["A02_TXT_077"], nValue);
        }
        else if (response.strength > 0)
        {
            nValue = response.strength - Config.instance.SelectedPlayCharacter.Strength;
            Config.instance.SelectedPlayCharacter.Strength = response.strength;
            strText = string.Format(Config.instance.Dic["A02_TXT_076"], nValue);
        }
        else if (response.intelligence > 0)
        {
            nValue = response.intelligence - Config.instance.SelectedPlayCharacter.Intelligence;
            Config.instance.SelectedPlayCharacter.Intelligence = response.intelligence;
            strText = string.Format(Config.instance.Dic["A02_TXT_078"], nValue);
        }
        else
        {
            nValue = response.stamina - Config.instance.SelectedPlayCharacter.Stamina;
            Config.instance.SelectedPlayCharacter.Stamina = response.stamina;
            strText = string.Format(Config.instance.Dic["A02_TXT_079"], nValue);
        }

        // Inventory is trimmed before the view refresh, so UpdateUseMarble sees the slot with its
        // reduced count or already removed.
        UpdateInventory();
        _view.UpdateUseMarble(m_nSlotNo);
        _view.DisplayToastMessage(strText, 0, ToastPosition.Center);
        _view.UpdateHeroSkills();


    }

    public void SendUseGoldBar(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseGoldBarCommandBody body = new UseGoldBarCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseGoldBar, true, false);
    }

    public void ResponseUseGoldBar(UseGoldBarResponseBody response)
    {
        // The gain is worked out before OwnGold is overwritten. Example: a local 1,000 and a
        // response of 1,500 shows 500.
        long ownGold = response.ownGold - Config.instance.SelectedPlayCharacter.OwnGold;
        Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;

        UpdateInventory();
        // The value that AddItemTypeUseCount returns for this date, the gold bar type id and
        // m_nCnt becomes the second argument of the toast.
        int nAddValue = Config.instance.AddItemTypeUseCount(response.date, (int)InventoryItemTypeId.CASH_GOLD_BAR, m_nCnt);
        _view.UpdateUseGoldBar(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_115"], ownGold, nAddValue), 0, ToastPosition.Center);
    }

    public void SendUseGoldPocket(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseGoldPocketCommandBody body = new UseGoldPocketCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseGoldPocket, true, false);
    }

    public void ResponseUseGoldPocket(UseGoldPocketResponseBody response)
    {
        // The gain is worked out the same way as for a gold bar. This handler, however, records no
        // per-type use count and its toast takes only the gold gained.
        long ownGold = response.ownGold - Config.instance.SelectedPlayCharacter.OwnGold;
        Config.instance.SelectedPlayCharacter.OwnGold = response.ownGold;

        UpdateInventory();
        _view.UpdateUseGoldPocket(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_070"], ownGold), 0, ToastPosition.Center);
    }

    public void SendUseAchieveSeal(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseAchieveSealCommandBody body = new UseAchieveSealCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseAchieveSeal, true, false);
    }

    public void ResponseUseAchieveSeal(UseAchieveSealResponseBody response)
    {
        // The achieve-point gain is the server total minus the local value, taken before the local
        // value is replaced.
        int achievePoint = response.achievePoint - Config.instance.SelectedPlayCharacter.AchievePoint;
        Config.instance.SelectedPlayCharacter.AchievePoint = response.achievePoint;


        UpdateInventory();
        _view.UpdateUseAchieveSeal(m_nSlotNo);
        // The use count for the achieve seal type is added after the slot refresh. Its return
        // value is the second toast argument.
        int nAddValue = Config.instance.AddItemTypeUseCount(response.date, (int)InventoryItemTypeId.CASH_ACHIEVE_SEAL, m_nCnt);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_116"], achievePoint, nAddValue), 0, ToastPosition.Center);

        // Achieve points changed, so the view is asked to re-check which achievements can now be
        // acquired.
        _view.NoticeAcquirableAchieve();
    }

    public void SendUseFameSeal(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseFameSealCommandBody body = new UseFameSealCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseFameSeal, true, false);
    }

    public void ResponseUseFameSeal(UseFameSealResponseBody response)
    {
        // The fame gain comes from the difference between the server total and the local total,
        // the same as the other seals.
        int famePoint = response.famePoint - Config.instance.SelectedPlayCharacter.FamePoint;
        Config.instance.SelectedPlayCharacter.FamePoint = response.famePoint;

        UpdateInventory();
        _view.UpdateUseFameSeal(m_nSlotNo);
        int nAddValue = Config.instance.AddItemTypeUseCount(response.date, (int)InventoryItemTypeId.CASH_FAME_SEAL, m_nCnt);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_117"], famePoint, nAddValue), 0, ToastPosition.Center);
        // After fame points change, the training notice is refreshed.
        _view.UpdateTrainingNotice();
    }

    public void SendUseMagicPowderBundle(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseMagicPowderBundleCommandBody body = new UseMagicPowderBundleCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseMagicPowderBundle, true, false);
    }

    public void ResponseUseMagicPowderBundle(UseMagicPowderBundleResponseBody response)
    {
        // MagicPowder is treated as a long here, and the gain is the new total minus the old one.
        long magicPower = response.magicPowder - Config.instance.SelectedPlayCharacter.MagicPowder;
        Config.instance.SelectedPlayCharacter.MagicPowder = response.magicPowder;

        UpdateInventory();
        _view.UpdateUseMagicPowderBundle(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_073"], magicPower), 0, ToastPosition.Center);
    }
    public void SendUseExpTicket(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseExpTicketCommandBody body = new UseExpTicketCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseExpTicket, true, false);
    }

    /// <summary>
    /// Applies an exp ticket from the full account hero the server returns instead of a single
    /// total.
    /// </summary>
    public void ResponseUseExpTicket(UseExpTicketResponseBody response)
    {
        // The gain is computed from the local Experience before UpdateAccountHero replaces it. If
        // the result is negative, the toast shows the new exp value itself. Example: a local 900
        // and a new value of 200 gives -700, so 200 is shown.
        long exp = response.accountHero.exp - Config.instance.SelectedPlayCharacter.Experience;
        if (exp < 0)
        {
            exp = response.accountHero.exp;
        }

        // The view saves battle power before the hero update, the same order as in the cheer and
        // marble handlers.
        _view.SaveCurrentBattlePower();
        UpdateAccountHero(response.accountHero);

        UpdateInventory();
        _view.UpdateUseExpTicket(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_074"], exp), 0, ToastPosition.Center);
    }

    public void SendUseOwnDiaPocket(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseOwnDiaPocketCommandBody body = new UseOwnDiaPocketCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseOwnDiaPocket, true, false);
    }

    public void ResponseUseOwnDiaPocket(UseOwnDiaPocketResponseBody response)
    {
        // OwnDia is the field this pocket updates. The bonus dia pocket further down updates the
        // separate Dia field.
        int nValue = response.ownDia - Config.instance.SelectedPlayCharacter.OwnDia;
        Config.instance.SelectedPlayCharacter.OwnDia = response.ownDia;

        UpdateInventory();
        _view.UpdateUseOwnDiaPocket(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_075"], nValue), 0, ToastPosition.Center);
    }

    public void SendUseBeadPowder(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseBeadPowderCommandBody body = new UseBeadPowderCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseBeadPowder, true, false);
    }

    public void ResponseUseBeadPowder(UseBeadPowderResponseBody response)
    {
        // The bead powder gain is shown as a long difference between the server total and the
        // local total.
        long beadPowder = response.beadPowder - Config.instance.SelectedPlayCharacter.BeadPowder;
        Config.instance.SelectedPlayCharacter.BeadPowder = response.beadPowder;

        UpdateInventory();
        _view.UpdateUseBeadPowder(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_128"], beadPowder), 0, ToastPosition.Center);
    }

    public void SendUseGuildPoint(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseGuildPointCommandBody body = new UseGuildPointCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseGuildPoint, true, false);
    }

    public void ResponseUseGuildPoint(UseGuildPointResponseBody response)
    {
        // Guild points live on the character's Guild object, not on the character itself, so Guild
        // has to be set for this handler.
        int guildPoint = response.guildPoint - Config.instance.SelectedPlayCharacter.Guild.GuildPoint;
        Config.instance.SelectedPlayCharacter.Guild.GuildPoint = response.guildPoint;

        UpdateInventory();
        _view.UpdateUseGuildPoint(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_127"], guildPoint), 0, ToastPosition.Center);
    }

    public void SendUseHeart(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseHeartCommandBody body = new UseHeartCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseHeart, true, false);
    }

    public void ResponseUseHeart(UseHeartResponseBody response)
    {
        // Heart is handled as a long total, and the toast shows the increase.
        long heart = response.heart - Config.instance.SelectedPlayCharacter.Heart;
        Config.instance.SelectedPlayCharacter.Heart = response.heart;

        UpdateInventory();
        _view.UpdateUseHeart(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_129"], heart), 0, ToastPosition.Center);
    }
    /// <summary>
    /// Records a count of 1 whatever nCnt holds. Only the slot number is placed in the command
    /// body.
    /// </summary>
    public void SendUseUniqueGearTicket(int nSlotNo, int nCnt)
    {
        m_nCnt = 1;
        m_nSlotNo = nSlotNo;

        UseUniqueGearTicketCommandBody body = new UseUniqueGearTicketCommandBody();
        body.slotNo = nSlotNo;
        SendGenericCommand(body, ClientCommandName.CARB_UseUniqueGearTicket, true, false);
    }

    /// <summary>
    /// Applies a unique gear ticket from the server's list of new gears and changed slots, not
    /// through UpdateInventory. First every returned gear is converted with MakeHeroGear. Then each
    /// changed slot is reconciled by type: NONE removes the slot, GEAR inserts or overwrites it
    /// with the matching new gear, and COUNT_MONEY sets its count. Changed slots of any other type
    /// are skipped.
    /// </summary>
    public void ResponseUseUniqueGearTicket(UseUniqueGearTicketResponseBody response)
    {
        List<HeroGear> gearList = new List<HeroGear>();
        for (int i = 0; i < response.gears.Length; i++)
        {
            PDAccountHeroGearEx pdAccountHeroGear = response.gears[i];
            HeroGear gear = MakeHeroGear(pdAccountHeroGear);
            gearList.Add(gear);
        }

        for (int i = 0; i < response.changedInventorySlots.Length; i++)
        {
            PDInventorySlot changedSlot = response.changedInventorySlots[i];
            // A slot reported as NONE is now empty, so every local slot with that number is
            // removed.
            if (changedSlot.inventoryItemType == (int)InventoryItemType.NONE)
            {
                Config.instance.SelectedPlayCharacter.InventoryList.RemoveAll(delegate (InventorySlot a)
                {
                    return a.SlotNo == changedSlot.slotNo;

                });
                _view.UpdateInventorySlot(changedSlot.slotNo);
            }
            else if (changedSlot.inventoryItemType == (int)InventoryItemType.GEAR)
            {
                InventorySlot _InventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a)
                {
                    return a.SlotNo == changedSlot.slotNo;

                });
                // The gear is matched by comparing AccountHeroGearId with the slot's
                // eq_accountHeroGearId converted to a string.
                HeroGear gear = gearList.Find(delegate (HeroGear a)
                {
                    return a.AccountHeroGearId == changedSlot.eq_accountHeroGearId.ToString();
                }
                );
                InventorySlot slot = new InventorySlot
                {
                    SlotNo = changedSlot.slotNo,
                    SlotItemType = (int)InventoryItemType.GEAR,
                    SlotItem = gear,
                    Count = 1
                };
                // The slot is added if it did not exist locally. Otherwise the existing slot
                // object is updated in place, which keeps any references to it valid. A gear slot
                // always holds a count of 1.
                if (_InventorySlot == null)
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(slot);
                }
                else
                {
                    _InventorySlot.SlotItemType = (int)InventoryItemType.GEAR;
                    _InventorySlot.SlotItem = gear;
                    _InventorySlot.Count = 1;
                }
                _view.UpdateInventorySlot(changedSlot.slotNo);
                // One toast is shown for each gear slot that received a gear, with the gear's name
                // as the argument.
                _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_012"], gear.ItemName), 0, ToastPosition.Center);
            }
            else if (changedSlot.inventoryItemType == (int)InventoryItemType.COUNT_MONEY)
            {
                InventorySlot _InventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a)
                {
                    return a.SlotNo == changedSlot.slotNo;
                });
                if (_InventorySlot != null)
                {
                    // For COUNT_MONEY slots the count is set to the server's cm_count instead of
                    // being decremented, so the local value matches the server exactly. If the
                    // slot does not exist locally, only the view is refreshed.
                    _InventorySlot.Count = changedSlot.cm_count;
                }
                _view.UpdateInventorySlot(changedSlot.slotNo);
            }
        }

        // The ticket's own slot is refreshed last, after all changed slots have been applied.
        _view.UpdateUseUniqueGearTicket(m_nSlotNo);
    }

    /// <summary>
    /// Like the unique gear ticket, this sends only the slot number and stores a count of 1.
    /// </summary>
    public void SendUseExchangeTicket(int nSlotNo, int nCnt)
    {
        m_nCnt = 1;
        m_nSlotNo = nSlotNo;

        UseExchangeTicketCommandBody body = new UseExchangeTicketCommandBody();
        body.slotNo = nSlotNo;
        SendGenericCommand(body, ClientCommandName.CARB_UseExchangeTicket, true, false);
    }

    /// <summary>
    /// Converts the returned gears, hands the changed slots and those gears to
    /// UpdateInventorySlots, and then adds each returned pet. Each pet is given the selected
    /// character's account id and placed into PetInventorySlotList at the inventory slot number the
    /// server gave it.
    /// </summary>
    public void ResponseUseExchangeTicket(UseExchangeTicketResponseBody response)
    {
        List<HeroGear> gearList = new List<HeroGear>();
        for (int i = 0; i < response.gears.Length; i++)
        {
            PDAccountHeroGearEx pdAccountHeroGear = response.gears[i];
            HeroGear gear = MakeHeroGear(pdAccountHeroGear);
            gearList.Add(gear);

            UnityEngine.Debug.Log("heroGear.gearName : " + gear.ItemName);
        }

        for (int i = 0; i < response.changedInventorySlots.Length; i++)
        {
            UnityEngine.Debug.Log("response.changedInventorySlots[i].slotNo : " + response.changedInventorySlots[i].slotNo);
        }

        // Gears must be built before this call, because the changed slots are reconciled against
        // gearList.
        UpdateInventorySlots(response.changedInventorySlots, gearList, true);

        for (int i = 0; i < response.pets.Length; i++)
        {
            PDAccountHeroPetEx pdAccountHeroPetEx = response.pets[i];
            HeroPet pet = new HeroPet(pdAccountHeroPetEx);
            pet.SetAccountHeroId(Config.instance.SelectedPlayCharacter.CharacterAccountId);

            PetInventorySlot petInventorySlot = new PetInventorySlot(pdAccountHeroPetEx.inventorySlotNo, pet);
            Config.instance.SelectedPlayCharacter.PetInventorySlotList.Add(petInventorySlot);
            // Each pet gets its own toast with the pet's name and a fixed count of 1.
            _view.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_121"], pet.Pet.Name, 1), 0, ToastPosition.Center);
        }

        _view.UpdateUseExchangeTicket(m_nSlotNo);
    }
    public void SendUseBonusDiaPocket(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseBonusDiaPocketCommandBody body = new UseBonusDiaPocketCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseBonusDiaPocket, true, false);
    }

    public void ResponseUseBonusDiaPocket(UseBonusDiaPocketResponseBody response)
    {
        // This adds to Dia, which is kept apart from OwnDia. The gain is the server total minus
        // the local value.
        int nValue = response.dia - Config.instance.SelectedPlayCharacter.Dia;
        Config.instance.SelectedPlayCharacter.Dia = response.dia;

        UpdateInventory();
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_150"], nValue), 0, ToastPosition.Center);
        _view.UpdateUseBonusDiaPocket(m_nSlotNo);
    }

    /// <summary>
    /// Only the slot number goes into the command. m_nCnt still stores nCnt, and UpdateInventory
    /// subtracts that value when the response arrives.
    /// </summary>
    public void SendUsePatternScroll(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UsePatternScrollCommandBody body = new UsePatternScrollCommandBody();
        body.slotNo = nSlotNo;
        SendGenericCommand(body, ClientCommandName.CARB_UsePatternScroll, true, false);
    }

    public void ResponseUsePatternScroll(UsePatternScrollResponseBody response)
    {
        UnityEngine.Debug.Log("#1 : " + response.patternId);
        Config.instance.SelectedPlayCharacter.PatternId = response.patternId;
        // The server gives a remaining duration, and it is stored as an absolute end time on the
        // realtimeSinceStartup clock. Example: 3,600 remaining at a realtime of 120 gives an end
        // time of 3,720.
        Config.instance.SelectedPlayCharacter.PatternEndTime = response.patternRemainingTime + Time.realtimeSinceStartup;

        UpdateInventory();
        _view.UpdateUsePatternScroll(m_nSlotNo);
    }

    public void SendUseCostumeTicket(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseCostumeTicketCommandBody body = new UseCostumeTicketCommandBody();
        body.slotNo = nSlotNo;
        SendGenericCommand(body, ClientCommandName.CARB_UseCostumeTicket, true, false);
    }
    public void ResponseUseCostumeTicket(UseCostumeTicketResponseBody response)
    {
        // The new costume is appended to the end of HeroCostumeList, and the toast reads the last
        // element to get the name of the costume just added.
        Config.instance.SelectedPlayCharacter.HeroCostumeList.Add(new HeroCostume(response.costumeId, response.costumeLevel));

        UpdateInventory();
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_404"], Config.instance.SelectedPlayCharacter.HeroCostumeList[Config.instance.SelectedPlayCharacter.HeroCostumeList.Count - 1].Costume.Name), 0, ToastPosition.Center);
        _view.UpdateUseCostumeTicket(m_nSlotNo);
    }
    public void SendUseNormalFPPotion(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseNormalFPPotionCommandBody body = new UseNormalFPPotionCommandBody();
        body.count = nCnt;
        body.slotNo = nSlotNo;
        SendGenericCommand(body, ClientCommandName.CARB_UseNormalFPPotion, true, false);
    }

    public void ResponseUseNormalFPPotion(UseNormalFPPotionResponseBody response)
    {
        int fp = response.fp - Config.instance.SelectedPlayCharacter.Fp;
        Config.instance.SelectedPlayCharacter.Fp = response.fp;

        // Once FP reaches or exceeds MaxFp, the auto-recovery remaining time is set to zero.
        if (Config.instance.SelectedPlayCharacter.Fp >= Config.instance.SelectedPlayCharacter.MaxFp)
        {
            Config.instance.SelectedPlayCharacter.FpAutoRecoveryRemainintTime = 0;
        }
        UpdateInventory();
        // Like the gold bar and seals, this potion records a per-type use count, and the returned
        // value is the toast's second argument.
        int nAddValue = Config.instance.AddItemTypeUseCount(response.date, (int)InventoryItemTypeId.CASH_NORMAL_FP_POTION, m_nCnt);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_169"], fp, nAddValue), 0, ToastPosition.Center);
        _view.UpdateUseFPPotion(m_nSlotNo);
    }

    public void SendUseNormalStarEssensePocket(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseNormalStarEssensePocketCommandBody body = new UseNormalStarEssensePocketCommandBody();
        body.count = nCnt;
        body.slotNo = nSlotNo;
        SendGenericCommand(body, ClientCommandName.CARB_UseNormalStarEssensePocket, true, false);
    }

    public void ResponseUseNormalStarEssensePocket(UseNormalStarEssensePocketResponseBody response)
    {
        long starEssense = response.starEssense - Config.instance.SelectedPlayCharacter.StarEssense;
        Config.instance.SelectedPlayCharacter.StarEssense = response.starEssense;
        // The use count is recorded here before UpdateInventory. The gold bar and seal handlers
        // record it after the inventory change, but each call works from the same m_nCnt.
        int nAddValue = Config.instance.AddItemTypeUseCount(response.date, (int)InventoryItemTypeId.CASH_NORMAL_STAR_ESSENSE_POCKET, m_nCnt);

        UpdateInventory();
        _view.UpdateUseStarEssensePocket(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_170"], starEssense, nAddValue), 0, ToastPosition.Center);
    }

    /// <summary>
    /// Stores the entry ids in m_arrEntryId and sends the same array in the command. The same array
    /// instance is stored and sent, so ResponseLastTaskRewardGoldAccomplished loops over exactly
    /// the ids that were requested.
    /// </summary>
    public void SendLastTaskRewardGoldAccomplished(int[] nEntryId)
    {
        LastTaskRewardGoldAccomplishedCommandBody body = new LastTaskRewardGoldAccomplishedCommandBody();
        body.entryIds = m_arrEntryId = nEntryId;
        SendGenericCommand(body, ClientCommandName.CARB_LastTaskRewardGoldAccomplished, true, false);
    }

    /// <summary>
    /// Replaces the account hero, then sets ReceivedEntryId to 1 on each task entry whose EntryId
    /// is in m_arrEntryId before refreshing the view.
    /// </summary>
    public void ResponseLastTaskRewardGoldAccomplished(LastTaskRewardGoldAccomplishedResponseBody response)
    {
        UpdateAccountHero(response.accountHero);

        for (int i = 0; i < m_arrEntryId.Length; i++)
        {
            TaskEntry taskEntry = Config.instance.TaskEntryList.Find(delegate (TaskEntry a)
            {
                return a.EntryId == m_arrEntryId[i];

            });
            taskEntry.ReceivedEntryId = 1;
        }

        _view.UpdateLastTaskRewardAccomplished();
    }

    public void SendLastTaskRewardDiaAccomplished(int[] nEntryId)
    {
        LastTaskRewardDiaAccomplishedCommandBody body = new LastTaskRewardDiaAccomplishedCommandBody();
        body.entryIds = m_arrEntryId = nEntryId;
        SendGenericCommand(body, ClientCommandName.CARB_LastTaskRewardDiaAccomplished, true, false);
    }

    /// <summary>
    /// Sets Dia from the response before applying the account hero. After that, each requested task
    /// entry is marked with ReceivedEntryId set to 1, the same as in the gold reward.
    /// </summary>
    public void ResponseLastTaskRewardDiaAccomplished(LastTaskRewardDiaAccomplishedResponseBody response)
    {
        Config.instance.SelectedPlayCharacter.Dia = response.dia;

        UpdateAccountHero(response.accountHero);

        for (int i = 0; i < m_arrEntryId.Length; i++)
        {
            TaskEntry taskEntry = Config.instance.TaskEntryList.Find(delegate (TaskEntry a)
            {
                return a.EntryId == m_arrEntryId[i];

            });
            taskEntry.ReceivedEntryId = 1;
        }

        _view.UpdateLastTaskRewardAccomplished();
    }

    /// <summary>
    /// Identifying a gear stores only the slot number. It consumes nothing, so its response does
    /// not call UpdateInventory.
    /// </summary>
    public void SendIdentifyGear(int nSlotNo)
    {
        m_nSlotNo = nSlotNo;

        IdentifyGearCommandBody body = new IdentifyGearCommandBody();
        body.slotNo = nSlotNo;
        SendGenericCommand(body, ClientCommandName.CARB_IdentifyGear, true, false);
    }

    /// <summary>
    /// Replaces the item in the slot with a gear rebuilt from the server's accountHeroGear, so the
    /// identified data takes the place of the old object.
    /// </summary>
    public void ResponseIdentifyGear(IdentifyGearResponseBody response)
    {
        InventorySlot _InventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a)
        {
            return a.SlotNo == m_nSlotNo;

        });

        HeroGear _HeroGear = _InventorySlot.SlotItem as HeroGear;
        UnityEngine.Debug.Log(response.accountHeroGear.identified);
        _InventorySlot.SlotItem = MakeHeroGear(response.accountHeroGear);
        _view.UpdateIdentifyGear(m_nSlotNo);
        _view.DisplayToastMessage(Config.instance.Dic["A03_TXT_281"], 0, ToastPosition.Center);
    }

    public void SendUseElixir(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseElixirCommandBody body = new UseElixirCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseElixir, true, false);
    }

    /// <summary>
    /// Applies an elixir by setting the end time on one entry of ElixirList, chosen by the item's
    /// Value1.
    /// </summary>
    public void ResponseUseElixir(UseElixirResponseBody response)
    {
        _view.SaveCurrentBattlePower();
        // The item is read from the slot before UpdateInventory runs, because that call can remove
        // the slot when its count reaches zero.
        HeroItem heroItem = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a)
        {
            return a.SlotNo == m_nSlotNo;

        }).SlotItem as HeroItem;
        UpdateInventory();

        // Value1 is used as a 1-based index, so Value1 of 3 addresses ElixirList[2]. The end time
        // is the remaining time added to realtimeSinceStartup.
        Config.instance.SelectedPlayCharacter.ElixirList[heroItem.Item.Value1 - 1].SetEndTime(response.remainingTime + Time.realtimeSinceStartup);

        _view.UpdateUseElixir(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_087"], heroItem.Item.Name), 0, ToastPosition.Center);
    }

    public void SendUseFPPotion(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseFPPotionCommandBody body = new UseFPPotionCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseFPPotion, true, false);
    }

    /// <summary>
    /// This works the same as the normal FP potion but records no use count, so its toast takes
    /// only the FP gained.
    /// </summary>
    public void ResponseUseFPPotion(UseFPPotionResponseBody response)
    {
        int fp = response.fp - Config.instance.SelectedPlayCharacter.Fp;
        Config.instance.SelectedPlayCharacter.Fp = response.fp;

        if (Config.instance.SelectedPlayCharacter.Fp >= Config.instance.SelectedPlayCharacter.MaxFp)
        {
            Config.instance.SelectedPlayCharacter.FpAutoRecoveryRemainintTime = 0;
        }
        UpdateInventory();
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_420"], fp), 0, ToastPosition.Center);
        _view.UpdateUseFPPotion(m_nSlotNo);
    }

    public void SendUseStarEssensePocket(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseStarEssensePocketCommandBody body = new UseStarEssensePocketCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseStarEssensePocket, true, false);
    }

    public void ResponseUseStarEssensePocket(UseStarEssensePocketResponseBody response)
    {
        // Shows the star essence gain without a use count, unlike
        // ResponseUseNormalStarEssensePocket.
        long starEssense = response.starEssense - Config.instance.SelectedPlayCharacter.StarEssense;
        Config.instance.SelectedPlayCharacter.StarEssense = response.starEssense;
        UpdateInventory();
        _view.UpdateUseStarEssensePocket(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_113"], starEssense), 0, ToastPosition.Center);
    }

    public void SendUseHighRankAchieveSeal(int nSlotNo, int nCnt)
    {
        m_nCnt = nCnt;
        m_nSlotNo = nSlotNo;

        UseHighRankAchieveSealCommandBody body = new UseHighRankAchieveSealCommandBody();
        body.slotNo = nSlotNo;
        body.count = nCnt;
        SendGenericCommand(body, ClientCommandName.CARB_UseHighRankAchieveSeal, true, false);
    }

    /// <summary>
    /// Applies the new achieve-point total with a single-argument toast, then asks the view to
    /// re-check acquirable achievements in the same way the regular achieve seal does.
    /// </summary>
    public void ResponseUseHighRankAchieveSeal(UseHighRankAchieveSealResponseBody response)
    {
        int achievePoint = response.achievePoint - Config.instance.SelectedPlayCharacter.AchievePoint;
        Config.instance.SelectedPlayCharacter.AchievePoint = response.achievePoint;

        UpdateInventory();
        _view.UpdateUseHighRankAchieveSeal(m_nSlotNo);
        _view.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_071"], achievePoint), 0, ToastPosition.Center);

        _view.NoticeAcquirableAchieve();
    }
    #endregion
}
