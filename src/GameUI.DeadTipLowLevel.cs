/*
 * Chooses which dead-tip entry to offer the player and opens the screen for it, reading all state
 * from Config.instance and its SelectedPlayCharacter. On the low-level path,
 * GetDeadTipLowLevelEntryList filters config entries by level range, repeat count and menu
 * activation. DisplayDeadTipLowLevelEntry then tries those entries in DisplaySeq order, running
 * one condition check per entry type, and stores the first match in m_DeadTipLowLevelEntry while
 * raising its CurrentCount. ShowDeadTipLowLevel reads what that selection stored, maps it to a
 * popup or shortcut and clears it. On the high-level path, GetHeroLevelDeadTipHighLevelEntryList
 * rotates through the entries for the current total level using IsDiaplayed flags,
 * ShowDeadTipHighLevel opens the growth popup for m_DeadTipHighLevelEntry, and the
 * IsDeadTipHightLevelEntry helpers compare progress against a supplied threshold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;
using ClientCommon;
using ClientCommon.PacketData;
using ContentsCommon.PacketData;


////////////////////////////////////////////////////////////////////////////////////////
public partial class GameUI : MonoBehaviour
{
    #region dead tip
    /// <summary>
    /// Returns -1 as soon as any equipped gear has AttrEnchantLevel at or above nValue. Otherwise
    /// it returns the highest level seen, or -2 when no gear is equipped. Example: nValue 5 with
    /// levels 2 and 3 gives 3; levels 2 and 6 give -1 on reaching the second gear.
    /// </summary>
    int IsDeadTipHightLevelEntryEquippedAttrEnchant(int nValue)
    {
        // -2 stays the result when there is nothing to scan, so a caller can tell "no gear" apart
        // from a real level such as 0.
        int result = -2;
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
        {
            int value = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.AttrEnchantLevel;
            if (value >= nValue)
            {
                return -1;   
            }
            else
            {
                // Keeping the running maximum lets the return value show how close the best gear
                // comes to nValue.
                if (result < value)
                    result = value;
            }
        }

        return result;
    }
    
    /// <summary>
    /// True when the selected character's mount tier is strictly below nValue; an equal tier counts
    /// as reached.
    /// </summary>
    bool IsDeadTipHightLevelEntryMountTier(int nValue)
    {
        if (Config.instance.SelectedPlayCharacter.MountTier.Tier < nValue)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True when no equipped pet has reached level nValue, which includes having no pets equipped
    /// at all. The first pet at or above nValue ends the scan with false.
    /// </summary>
    bool IsDeadTipHightLevelEntryEuippedPet(int nValue)
    {
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedPetList.Count; i++)
        {
            if (Config.instance.SelectedPlayCharacter.EquippedPetList[i].HeroPet.Level >= nValue)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Uses the same -1 / -2 / maximum scheme as the attribute enchant check, but over the MaxCycle
    /// of every step of every constellation in Config, without any level filter. Example: nValue 4
    /// with step cycles 1, 3 and 2 gives 3.
    /// </summary>
    int IsDeadTipHightLevelEntryConstellation(int nValue)
    {
        int result = -2;
        for (int i = 0; i < Config.instance.ConstellationList.Count; i++)
        {
            Constellation constellation = Config.instance.ConstellationList[i];
            for (int j = 0; j < constellation.ConstellationStepList.Count; j++)
            {
                // A single step at or above nValue is enough, so the scan of all constellations
                // stops here.
                if (constellation.ConstellationStepList[j].MaxCycle >= nValue)
                {
                    return -1;
                }
                else
                {
                    if (result < constellation.ConstellationStepList[j].MaxCycle)
                        result = constellation.ConstellationStepList[j].MaxCycle;
                }
            }
        }

        return result;
    }
    /// <summary>
    /// True when the character's FameId is numerically below nValue; ids are compared as plain
    /// numbers, so a higher id counts as further along.
    /// </summary>
    bool IsDeadTipHightLevelEntryFame(int nValue)
    {
        if (Config.instance.SelectedPlayCharacter.FameId < nValue)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Applies the same numeric id comparison as the fame check, this time to AchieveId.
    /// </summary>
    bool IsDeadTipHightLevelEntryAchieve(int nValue)
    {
        if (Config.instance.SelectedPlayCharacter.AchieveId < nValue)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True when no monster book of the continent whose ContinentId equals nValue has IsEnd set.
    /// Here nValue is a continent id, not a level.
    /// </summary>
    bool IsDeadTipHightLevelEntryMonsterBook(int nValue)
    {
        // Only the first continent with a matching id is examined.
        Continent continent = Config.instance.ContinentList.Find(a => a.ContinentId == nValue);
        for (int i = 0; i < continent.MonsterBookList.Count; i++)
        {
            if (continent.MonsterBookList[i].IsEnd)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the high-level entries for exactly the character's current TotalLevel that have not
    /// been shown yet. Entries flagged IsDiaplayed in DeadTipHighLevelEntryList are dropped by
    /// EntryId. Once every entry has been shown, the flags are cleared and the full set comes back,
    /// so the tips rotate. Example: three entries at level 40 with two flagged gives one; with all
    /// three flagged, the reset gives all three.
    /// </summary>
    List<HeroLevelDeadTipHighLevelEntry> GetHeroLevelDeadTipHighLevelEntryList()
    {
        // FindAll builds a new list, so removing items from it below leaves Config's list intact.
        List<HeroLevelDeadTipHighLevelEntry> heroLevelDeadTipHighLevelEntryList = Config.instance.HeroLevelDeadTipHighLevelEntryList.FindAll(a => a.Level == Config.instance.SelectedPlayCharacter.TotalLevel);
        for (int i = 0; i < Config.instance.DeadTipHighLevelEntryList.Count; i++)
        {
            if (Config.instance.DeadTipHighLevelEntryList[i].IsDiaplayed)
            {
                // RemoveAll drops every candidate sharing this EntryId, so duplicate ids are
                // excluded together.
                heroLevelDeadTipHighLevelEntryList.RemoveAll(a => a.EntryId == Config.instance.DeadTipHighLevelEntryList[i].EntryId);
            }
        }

        // This branch also runs when the level has no entries at all. The flags are still reset,
        // and the second query returns an empty list again.
        if(heroLevelDeadTipHighLevelEntryList.Count == 0)
        {
            ResetDeadTipHighLevelEntryList();
            heroLevelDeadTipHighLevelEntryList = Config.instance.HeroLevelDeadTipHighLevelEntryList.FindAll(a => a.Level == Config.instance.SelectedPlayCharacter.TotalLevel);
        }
        return heroLevelDeadTipHighLevelEntryList;
    }

    /// <summary>
    /// Clears the IsDiaplayed flag on every high-level entry. That restarts the rotation for all
    /// levels, not just the current one.
    /// </summary>
    void ResetDeadTipHighLevelEntryList()
    {
        for (int i = 0; i < Config.instance.DeadTipHighLevelEntryList.Count; i++)
        {
            Config.instance.DeadTipHighLevelEntryList[i].IsDiaplayed = false;
        }
    }

    /// <summary>
    /// Picks at most one low-level tip. Candidates from GetDeadTipLowLevelEntryList are tried in
    /// DisplaySeq order, and the first whose check passes is stored in m_DeadTipLowLevelEntry. When
    /// nothing passes, the field keeps whatever it held before, because it is not cleared here.
    /// </summary>
    void DisplayDeadTipLowLevelEntry()
    {
        List<DeadTipLowLevelEntry> list = GetDeadTipLowLevelEntryList();
        // Lower DisplaySeq sorts first, and that order alone decides priority when several tips
        // apply at once.
        list.Sort((a, b) => a.DisplaySeq.CompareTo(b.DisplaySeq));

        for (int i = 0; i < list.Count; i++)
        {
            // Exactly one case below can set this flag. An entry id not listed falls to default
            // and is passed over.
            bool bDisplay = false;

            switch (list[i].EntryId)
            {
                case (int)DeadTipLowLevelEntryType.EquipItem:
                    {
                        if (IsDeadTipLowLevelEntryUnequippedHeroGear())
                        {
                            bDisplay = true;
                            // list[i].CurrentCount++ is legal only when the element is a reference
                            // type. So this increment lands on the shared Config entry, which the
                            // RepeatCount filter in GetDeadTipLowLevelEntryList reads on the next
                            // call.
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.WeaponEnchant:
                    {
                        // Each single-slot enchant type checks one fixed slot id, 9 here. On
                        // success, IsDeadTipLowLevelEntryEnchant also records the matched gear's
                        // AccountHeroGearId.
                        if (IsDeadTipLowLevelEntryEnchant(9))
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.ClothEnchant:
                    {
                        if (IsDeadTipLowLevelEntryEnchant(6))
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.ShoesEnchant:
                    {
                        if (IsDeadTipLowLevelEntryEnchant(8))
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.NecklaceEnchant:
                    {
                        if (IsDeadTipLowLevelEntryEnchant(10))
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.RingEnchant:
                    {
                        if (IsDeadTipLowLevelEntryEnchant(11))
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.HelmetEnchant:
                    {
                        // Slots 1 through 5 are tried in order, and the first one that qualifies
                        // wins. The inner break leaves only this loop, and CurrentCount rises once
                        // however many slots qualify.
                        for (int j = 0; j < 5; j++)
                        {
                            if (IsDeadTipLowLevelEntryEnchant(j + 1))
                            {
                                bDisplay = true;
                                list[i].CurrentCount++;
                                break;
                            }
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.InheritEnchant:
                    {
                        if (IsDeadTipLowLevelEntryInherit())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.Compose:
                    {
                        if (IsDeadTipLowLevelEntryCompose())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.MountEnchant:
                    {
                        if (IsDeadTipLowLevelEntryMountEnchant())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.MountEvolution:
                    {
                        if (IsDeadTipLowLevelEntryMountEvolution())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.AttrEnchant:
                    {
                        if (IsDeadTipLowLevelEntryAttrEnchant())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.RuneEnchant:
                    {
                        if (IsDeadTipLowLevelEntryRuneEnchant())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.SkillLevelUp:
                    {
                        if (IsDeadTipLowLevelEntrySkillLevelUp())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.FreeCacha:
                    {
                        if (IsDeadTipLowLevelEntryFreeCacha())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.FreePet:
                    {
                        if (IsDeadTipLowLevelEntryFreePet())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.Constellation:
                    {
                        if (IsDeadTipLowLevelEntryConstellation())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.Fame:
                    {
                        if (IsDeadTipLowLevelEntryFame())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.Achieve:
                    {
                        if (IsDeadTipLowLevelEntryAchieve())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.Stat:
                    {
                        if (IsDeadTipLowLevelEntryStat())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.UseMarble:
                    {
                        if (IsDeadTipLowLevelEntryUseMarble())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.MonsterBook:
                    {
                        if (IsDeadTipLowLevelEntryMonsterBook())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.Potion:
                    {
                        if (IsDeadTipLowLevelEntryPotion())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.StoryDungeon:
                    {
                        if (IsDeadTipLowLevelEntryStoryDungeon())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.SkyDungeon:
                    {
                        if (IsDeadTipLowLevelEntrySkyDungeon())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.Exchange:
                    {
                        if (IsDeadTipLowLevelEntryExchange())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.ExpDungeon:
                    {
                        if (IsDeadTipLowLevelEntryExpDungeon())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.AnkouTomb:
                    {
                        if (IsDeadTipLowLevelEntryAnkouTomb())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.TradeShip:
                    {
                        if (IsDeadTipLowLevelEntryTradeShip())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.DailyQuest:
                    {
                        if (IsDeadTipLowLevelEntryDailyQuest())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.SuppressionQuest:
                    {
                        if (IsDeadTipLowLevelEntrySuppressionQuest())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.ActualTraining:
                    {
                        if (IsDeadTipLowLevelEntryActualTraining())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.BossAnnihilation:
                    {
                        if (IsDeadTipLowLevelEntryBossAnnihilation())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.GouthanMineMining:
                    {
                        if (IsDeadTipLowLevelEntryGouthanMineMining())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.PastAssignment:
                    {
                        if (IsDeadTipLowLevelEntryPastAssignment())
                        {
                            bDisplay = true;
                            list[i].CurrentCount++;
                        }
                        break;
                    }
                case (int)DeadTipLowLevelEntryType.PotentializeEnchant:
                    {
                        // No condition is checked, so once this entry is a candidate it is always
                        // chosen. Any entry with a later DisplaySeq is then never reached.
                        bDisplay = true;
                        list[i].CurrentCount++;
                        break;
                    }
                default: break;
            }

            // Stopping at the first hit keeps CurrentCount from rising on more than one entry per
            // call.
            if (bDisplay)
            {
                m_DeadTipLowLevelEntry = list[i];
                break;
            }
        }
    }

    /// <summary>
    /// True when some equipment slot is empty and the inventory holds wearable gear for that slot
    /// with a positive expected battle power. Slot ids run from 1 to 11, and a full set of 11
    /// equipped items returns false at once.
    /// </summary>
    bool IsDeadTipLowLevelEntryUnequippedHeroGear()
    {
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count == 11)
        {
            return false;
        }
        else
        {
            List<int> lackSlotIdList = new List<int>();
            // Walks slot ids 1 to 11 and collects the empty ones into lackSlotIdList, using the
            // ids that inventory gear reports through EquippedSlotId.
            for (int j = 0; j < 11; j++)
            {
                int uiEquipmentSlotId = j + 1;
                // Ring2 and Ring4 are recorded under the preceding slot id, so an empty second
                // ring slot is matched against gear listed for the first.
                if (uiEquipmentSlotId == (int)EquipmentSlotType.Ring2 ||
                    uiEquipmentSlotId == (int)EquipmentSlotType.Ring4)
                    uiEquipmentSlotId -= 1;
                EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(e => e.SlotId == j + 1);
                if (equippedHeroGear == null)
                {
                    // When the empty slot is Shield or Necklace2, the following slot id is
                    // skipped. The id added just below is still the current slot's.
                    if (j + 1 == (int)EquipmentSlotType.Shield || j + 1 == (int)EquipmentSlotType.Necklace2)
                        j++;
                    lackSlotIdList.Add(uiEquipmentSlotId);
                }
                else
                {
                    // An equipped two-handed weapon causes the next slot id to be skipped, so that
                    // slot is never reported as empty.
                    if (uiEquipmentSlotId == (int)EquipmentSlotType.Weapon)
                    {
                        EquippedHeroGear weaponEquippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(e => e.SlotId == j + 1);
                        if (weaponEquippedHeroGear.HeroGear.TwoHand)
                            j++;
                    }
                }
            }

            // Holds the best expected battle power found among wearable candidates, and any value
            // above zero is enough for true. Example: a ring worth 120 makes result 120, so the
            // method returns true.
            int result = 0;
            InventorySlot inventorySlot = null;
            for (int i = 0; i < lackSlotIdList.Count; i++)
            {
                for (int j = 0; j < Config.instance.SelectedPlayCharacter.InventoryList.Count; j++)
                {
                    if (Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItemType != (int)SlotItemType.HeroGear)
                        continue;
                    // Only slots whose SlotItemType is HeroGear reach this cast.
                    HeroGear heroGear = Config.instance.SelectedPlayCharacter.InventoryList[j].SlotItem as HeroGear;
                    if (heroGear.EquippedSlotId != lackSlotIdList[i])
                        continue;
                    // Only gear the character can wear is scored with GetExpectBattlePower.
                    if (Config.instance.SelectedPlayCharacter.IsWearable(heroGear))
                    {
                        int power = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);
                        if (result < power)
                        {
                            result = power;
                            inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList[j];
                        }
                    }
                }
            }

            if (result > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when slot nSlotId holds gear at enchant level 5 or below, the recipe for the next level
    /// exists, and its OrichalcumCount is covered by the held count of item 10001. Example: level 3
    /// looks up the level-4 recipe; needing 20 while holding 25 returns true. On success, the
    /// gear's AccountHeroGearId goes to m_sAccountHeroGearIdForDeadTip.
    /// </summary>
    bool IsDeadTipLowLevelEntryEnchant(int nSlotId)
    {
        EquippedHeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == nSlotId);
        if (equippedHeroGear != null)
        {
            if (equippedHeroGear.HeroGear.EnchantLevel <= 5)
            {
                int orichalcumCount = Config.instance.SelectedPlayCharacter.GetItemCount(10001);
                // A missing recipe for EnchantLevel + 1 gives false, just as an empty slot does.
                GearEnchantRecipe gearEnchantRecipe = Config.instance.GearEnchantRecipeList.Find(a => a.EnchantLevel == equippedHeroGear.HeroGear.EnchantLevel + 1);
                if (gearEnchantRecipe != null)
                {
                    if (gearEnchantRecipe.OrichalcumCount <= orichalcumCount)
                    {
                        // This is the only path that writes the field, so a failed check leaves
                        // the earlier value in place.
                        m_sAccountHeroGearIdForDeadTip = equippedHeroGear.HeroGear.AccountHeroGearId;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True when, for any equipped gear, the inventory holds gear with the same CharacterId and
    /// EquippedSlotId at a strictly higher EnchantLevel. Example: equipped at level 4 with a spare
    /// at level 6 for the same slot returns true; equal levels do not.
    /// </summary>
    bool IsDeadTipLowLevelEntryInherit()
    {
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
        {
            // The SlotItemType test comes first in the && chain, so the HeroGear casts run only
            // for gear slots.
            List<InventorySlot> inventorySlotList = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(a => a.SlotItemType == (int)SlotItemType.HeroGear && (a.SlotItem as HeroGear).CharacterId == Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.CharacterId && (a.SlotItem as HeroGear).EquippedSlotId == Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.EquippedSlotId);
            for (int j = 0; j < inventorySlotList.Count; j++)
            {
                HeroGear heroGear = inventorySlotList[j].SlotItem as HeroGear;
                if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.EnchantLevel < heroGear.EnchantLevel)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when, for any equipped gear, the inventory holds more than one item matching its GearId
    /// and Grade; a single matching spare is not enough. Example: two spares of the same gear and
    /// grade return true.
    /// </summary>
    bool IsDeadTipLowLevelEntryCompose()
    {
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
        {
            List<InventorySlot> inventorySlotList = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(a => a.SlotItemType == (int)SlotItemType.HeroGear && (a.SlotItem as HeroGear).GearId == Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.GearId && (a.SlotItem as HeroGear).Grade == Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.Grade);
            if (inventorySlotList.Count > 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the character has a mount tier, MountLevel is below 10, and the held count of the
    /// tier's EnchantMaterialItemId meets EnchantMaterialItemCount. At level 10 this check turns
    /// false, and the evolution check below takes over.
    /// </summary>
    bool IsDeadTipLowLevelEntryMountEnchant()
    {
        if (Config.instance.SelectedPlayCharacter.MountTier != null &&
            Config.instance.SelectedPlayCharacter.MountLevel < 10)
        {
            int nCount = Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemId);
            if (nCount >= Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemCount)
            {
                return true;
            }
            else
                return false;
        }
        else
            return false;
    }

    /// <summary>
    /// True when the mount is at exactly level 10, its tier is below the Tier of the last entry in
    /// MountTierList, and the held evolution material meets the tier's count. Example: tier 2 with
    /// a last-entry tier of 5, at level 10 with enough material, returns true; tier 5 never does.
    /// </summary>
    bool IsDeadTipLowLevelEntryMountEvolution()
    {
        // The last element of MountTierList supplies the upper tier bound.
        if (Config.instance.SelectedPlayCharacter.MountTier != null &&
            Config.instance.SelectedPlayCharacter.MountTier.Tier < Config.instance.MountTierList[Config.instance.MountTierList.Count - 1].Tier &&
            Config.instance.SelectedPlayCharacter.MountLevel == 10)
        {
            int nCount =
                Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemId);
            if (nCount >=
                Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemCount)
            {
                return true;
            }
            else
                return false;
        }
        else
            return false;
    }
    
    /// <summary>
    /// True only when no equipped gear has any attribute enchant level, which includes having
    /// nothing equipped. One gear above zero ends the scan with false.
    /// </summary>
    bool IsDeadTipLowLevelEntryAttrEnchant()
    {
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
        {
            HeroGear heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear;
            if (heroGear.AttrEnchantLevel > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True only when no rune on any equipped gear has a Value above zero, including gear that
    /// carries no runes.
    /// </summary>
    bool IsDeadTipLowLevelEntryRuneEnchant()
    {
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
        {
            HeroGear heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear;
            for (int j = 0; j < heroGear.HeroGearRuneList.Count; j++)
            {
                if (heroGear.HeroGearRuneList[j].Value > 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True when some skill is below its MaxHeroSkillLevel and TotalLevel is at or above that
    /// skill's RequiredHeroLevel. Example: a skill at 3 of 10 needing level 20, with TotalLevel 25,
    /// returns true.
    /// </summary>
    bool IsDeadTipLowLevelEntrySkillLevelUp()
    {
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.AccountHeroSkillList.Count; i++)
        {
            if ((Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i].Level < Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i].MaxHeroSkillLevel) && (Config.instance.SelectedPlayCharacter.TotalLevel >= Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i].RequiredHeroLevel))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the free pick is due or a free gacha scroll is held. The remaining wait is
    /// PickFreeInterval minus CurrentFreeItemPickDuration, and zero or less means due. Example: an
    /// interval of 600000 and a duration of 600000 leave 0, so true.
    /// </summary>
    bool IsDeadTipLowLevelEntryFreeCacha()
    {
        float intervalInMillisecond = Config.instance.GameConfig.PickFreeInterval - Config.instance.SelectedPlayCharacter.CurrentFreeItemPickDuration;
        // The "is HeroItem" test comes before the cast, so only hero items are compared by ItemId.
        InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => (match.SlotItem != null && match.SlotItem is HeroItem) && (match.SlotItem as HeroItem).ItemId == (int)HeroItemType.FreeMonsterGachaScroll);
        return intervalInMillisecond <= 0f || inventorySlot != null;
    }

    /// <summary>
    /// Uses the same due-or-held rule as the free gacha check, with PickPetFreeInterval and the
    /// OneDay pet item. It is also true when the character's tradition allows more pet equip slots
    /// than the character currently has.
    /// </summary>
    bool IsDeadTipLowLevelEntryFreePet()
    {
        InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(match => (match.SlotItem != null && match.SlotItem is HeroItem) && (match.SlotItem as HeroItem).ItemId == (int)FreePetItemType.OneDay);
        float intervalInMillisecond = Config.instance.GameConfig.PickPetFreeInterval - Config.instance.SelectedPlayCharacter.CurrentFreePetPickDuration;
        // The tradition is looked up by the character's Tradition id, and its PetEquipSlotCount is
        // read directly from the match.
        Tradition tradition = Config.instance.TraditionList.Find(a => a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition);
        return intervalInMillisecond <= 0f || inventorySlot != null || tradition.PetEquipSlotCount > Config.instance.SelectedPlayCharacter.PetEquipSlotCount;
    }

    /// <summary>
    /// True when some constellation unlocked by TotalLevel has a step whose current entry, found
    /// from MaxCycle and MaxEntryId, is affordable in both gold and star essence. A null entry
    /// moves on to the next step.
    /// </summary>
    bool IsDeadTipLowLevelEntryConstellation()
    {
        for (int i = 0; i < Config.instance.ConstellationList.Count; i++)
        {
            Constellation constellation = Config.instance.ConstellationList[i];
            if (constellation.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                for (int j = 0; j < constellation.ConstellationStepList.Count; j++)
                {
                    ConstellationStep constellationStep = constellation.ConstellationStepList[j];
                    ConstellationStepEntry constellationStepEntry = constellationStep.GetConstellationStepEntry(constellationStep.MaxCycle, constellationStep.MaxEntryId);
                    if (constellationStepEntry != null)
                    {
                        // Either shortfall breaks out of this constellation's steps only, and the
                        // outer loop then tries the next constellation. Later steps of an
                        // unaffordable constellation are never checked.
                        if (constellationStepEntry.RequiredGold > Config.instance.SelectedPlayCharacter.OwnGold)
                        {
                            break;
                        }
                        else if (constellationStepEntry.StarEssense > Config.instance.SelectedPlayCharacter.StarEssense)
                        {
                            break;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when FamePoint covers the Point of some fame rank beyond the current one. When no
    /// current fame is found, any rank with Point at or below FamePoint counts. Example: current
    /// FameId 2, FamePoint 500 and a FameId 3 rank costing 400 return true.
    /// </summary>
    bool IsDeadTipLowLevelEntryFame()
    {
        Fame fame = Config.instance.FameList.Find(fame2 => fame2.FameId == Config.instance.SelectedPlayCharacter.FameId);
        if (fame == null)
        {
            for (int i = 0; i < Config.instance.FameList.Count; i++)
            {
                if (Config.instance.FameList[i].Point <= Config.instance.SelectedPlayCharacter.FamePoint)
                {
                    return true;
                }
            }
        }
        else
        {
            for (int i = 0; i < Config.instance.FameList.Count; i++)
            {
                if (Config.instance.FameList[i].Point <= Config.instance.SelectedPlayCharacter.FamePoint && Config.instance.FameList[i].FameId > fame.FameId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    bool IsDeadTipLowLevelEntryAchieve()
    {
        List<Achieve> achieveList = Config.instance.AchieveList.FindAll(achieve => achieve.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId);
        Achieve achieve2 = achieveList.Find(achieve => achieve.AchieveId == Config.instance.SelectedPlayCharacter.AchieveId);
        // Applies the same rule as the fame check, limited to achieves whose CharacterId matches
        // the selected character. When no current achieve matches, any reachable achieve for this
        // character qualifies.
        if (achieve2 == null)
        {
            for (int i = 0; i < achieveList.Count; i++)
            {
                if (achieveList[i].Point <= Config.instance.SelectedPlayCharacter.AchievePoint)
                {
                    return true;
                }
            }
        }
        else
        {
            for (int i = 0; i < achieveList.Count; i++)
            {
                if (achieveList[i].Point <= Config.instance.SelectedPlayCharacter.AchievePoint && achieveList[i].AchieveId > achieve2.AchieveId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when at least one stat point is unspent.
    /// </summary>
    bool IsDeadTipLowLevelEntryStat()
    {
        if (Config.instance.SelectedPlayCharacter.StatPoint > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks four consecutive item ids starting at 18001. It returns true for the first id that
    /// GetAvailableUsedMarbleCount gives at least one use for and that the character holds.
    /// Example: id 18002 with 1 use left and 3 held returns true.
    /// </summary>
    bool IsDeadTipLowLevelEntryUseMarble()
    {
        for (int i = 0; i < 4; i++)
        {
            int availableUsedMarbleCount = GetAvailableUsedMarbleCount(18001 + i);
            if (availableUsedMarbleCount >= 1 && Config.instance.SelectedPlayCharacter.GetItemCount(18001 + i) > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when an opened continent, meaning ContinentId up to OpenedContinentId, has an
    /// unfinished monster book whose EssenceItemId is in the inventory. Finished books are skipped,
    /// so their essence does not count.
    /// </summary>
    bool IsDeadTipLowLevelEntryMonsterBook()
    {
        for (int i = 0; i < Config.instance.ContinentList.Count; i++)
        {
            Continent continent = Config.instance.ContinentList[i];
            if (continent.ContinentId > Config.instance.SelectedPlayCharacter.OpenedContinentId)
                continue;

            for (int j = 0; j < continent.MonsterBookList.Count; j++)
            {
                if (continent.MonsterBookList[j].IsEnd)
                    continue;
                InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotItemId == continent.MonsterBookList[j].EssenceItemId);
                if (inventorySlot != null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when no inventory slot holds item id 1003; holding any amount gives false.
    /// </summary>
    bool IsDeadTipLowLevelEntryPotion()
    {
        InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotItemId == 1003);
        if (inventorySlot == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sums PlayCount over every story dungeon of every continent and returns true while the total
    /// stays at 2 or below. Example: counts 1, 1 and 1 reach 3 on the third dungeon and return
    /// false; having no dungeons returns true.
    /// </summary>
    bool IsDeadTipLowLevelEntryStoryDungeon()
    {
        int nCount = 0;
        for (int i = 0; i < Config.instance.ContinentList.Count; i++)
        {
            for (int j = 0; j < Config.instance.ContinentList[i].StoryDungeonList.Count; j++)
            {
                StoryDungeon storyDungeon = Config.instance.ContinentList[i].StoryDungeonList[j];
                nCount += storyDungeon.PlayCount;
                if (nCount > 2)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True when any sky dungeon reports Enterable.
    /// </summary>
    bool IsDeadTipLowLevelEntrySkyDungeon()
    {
        for (int i = 0; i < Config.instance.SkyDungeonList.Count; i++)
        {
            if (Config.instance.SkyDungeonList[i].Enterable)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when no daily exchange product has been exchanged yet. One exchange anywhere gives
    /// false, and an empty product list gives true.
    /// </summary>
    bool IsDeadTipLowLevelEntryExchange()
    {
        for (int i = 0; i < Config.instance.DailyExchangeProductList.Count; i++)
        {
            DailyExchangeProduct dailyExchangeProduct = Config.instance.DailyExchangeProductList[i];
            if (dailyExchangeProduct.ExchangedCount > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Looks only at the first exp dungeon and returns true while its EnterCount exceeds its
    /// PlayCount. Index 0 requires the list to hold at least one entry.
    /// </summary>
    bool IsDeadTipLowLevelEntryExpDungeon()
    {
        if (Config.instance.ExpDungeonList[0].EnterCount > Config.instance.ExpDungeonList[0].PlayCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// EnterCount plus the VIP bonus AdditionalTombEnterCount must exceed PlayCount, and the bonus
    /// is added only when VIPLevel is above zero. Example: EnterCount 2, bonus 1 and PlayCount 2
    /// give 3 &gt; 2, so true.
    /// </summary>
    bool IsDeadTipLowLevelEntryAnkouTomb()
    {
        int nPlayCount = 0;
        if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
        {
            nPlayCount = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTombEnterCount;
        }
        if (Config.instance.AnkouTomb.EnterCount + nPlayCount > Config.instance.AnkouTomb.PlayCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same rule as the tomb check, using AdditionalTradeShipEnterCount and the
    /// TradeShip counts.
    /// </summary>
    bool IsDeadTipLowLevelEntryTradeShip()
    {
        int nPlayCount = 0;
        if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
        {
            nPlayCount = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTradeShipEnterCount;
        }
        if (Config.instance.TradeShip.EnterCount + nPlayCount > Config.instance.TradeShip.PlayCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// False when there is no daily quest or no current round. Otherwise it is true while
    /// DailyQuestRoundCount is greater than CurrentRound.No - 1. Example: 10 rounds with current No
    /// 10 give 10 &gt; 9, true; No 11 gives false.
    /// </summary>
    bool IsDeadTipLowLevelEntryDailyQuest()
    {
        if (Config.instance.SelectedPlayCharacter.DailyQuest == null)
            return false;
        if (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound == null)
            return false;
        if (Config.instance.GameConfig.DailyQuestRoundCount > Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No - 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same round rule as the daily quest, using SuppressionQuestRoundCount and the
    /// suppression quest's current round.
    /// </summary>
    bool IsDeadTipLowLevelEntrySuppressionQuest()
    {
        if (Config.instance.SelectedPlayCharacter.SuppressionQuest == null)
            return false;
        if (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound == null)
            return false;
        if (Config.instance.GameConfig.SuppressionQuestRoundCount > Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.No - 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Dividing by 60 and truncating to int makes this true only when RemainTime is at least 60; a
    /// value of 59 yields 0 and false.
    /// </summary>
    bool IsDeadTipLowLevelEntryActualTraining()
    {
        if ((int)(Config.instance.ActualTraining.RemainTime / 60) > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True while PlayCount is below MaxPlayCount.
    /// </summary>
    bool IsDeadTipLowLevelEntryBossAnnihilation()
    {
        if (Config.instance.BossAnnihilation.MaxPlayCount > Config.instance.BossAnnihilation.PlayCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads only the GameConfig value, so the result does not depend on the character.
    /// </summary>
    bool IsDeadTipLowLevelEntryGouthanMineMining()
    {
        if (Config.instance.GameConfig.GouthanMineMiningCount > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True when any task entry flagged IsLastTask has a positive count from
    /// GetPastAssignmentCount.
    /// </summary>
    bool IsDeadTipLowLevelEntryPastAssignment()
    {
        for (int i = 0; i < Config.instance.TaskEntryList.Count; i++)
        {
            if (Config.instance.TaskEntryList[i].IsLastTask)
            {
                int nCount = GetPastAssignmentCount(Config.instance.TaskEntryList[i]);
                if (nCount > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the low-level candidates: entries whose MinLevel..MaxLevel range (both ends
    /// inclusive) contains TotalLevel and whose repeat limit is not used up, minus those gated by
    /// an inactive menu. RepeatCount 0 means no limit; otherwise an entry drops out once
    /// CurrentCount reaches it. Example: RepeatCount 3 drops out after the third display.
    /// </summary>
    List<DeadTipLowLevelEntry> GetDeadTipLowLevelEntryList()
    {
        List<DeadTipLowLevelEntry> list = Config.instance.DeadTipLowLevelEntryList.FindAll(a => a.MinLevel <= Config.instance.SelectedPlayCharacter.TotalLevel && a.MaxLevel >= Config.instance.SelectedPlayCharacter.TotalLevel && (a.RepeatCount == 0 || a.RepeatCount > a.CurrentCount));

        // Ids are gathered first and removed in a second pass, so the list is not changed while it
        // is being indexed.
        List<int> removeEntryIdList = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].RequiredMenuActivationNo == 0)
                continue;
            MenuActivation menuActivation = Config.instance.MenuActivationList.Find(a => a.ActivationNo == list[i].RequiredMenuActivationNo);
            // A RequiredMenuActivationNo with no matching MenuActivation keeps the entry; only a
            // found, inactive menu removes it.
            if (menuActivation != null && !menuActivation.IsMenuActivated)
            {
                removeEntryIdList.Add(list[i].EntryId);
            }
        }

        for (int i = 0; i < removeEntryIdList.Count; i++)
        {
            list.RemoveAll(a => a.EntryId == removeEntryIdList[i]);
        }
        return list;
    }

    /// <summary>
    /// Opens the screen for the entry chosen by DisplayDeadTipLowLevelEntry, then clears it so the
    /// same tip opens once per selection. It does nothing when no entry is stored.
    /// </summary>
    void ShowDeadTipLowLevel()
    {
        if (m_DeadTipLowLevelEntry != null)
        {
            switch (m_DeadTipLowLevelEntry.EntryId)
            {
                case (int)DeadTipLowLevelEntryType.EquipItem:
                    OpenCharacterPopup((int)CharacterPopupState.InventorySlotList);
                    break;
                case (int)DeadTipLowLevelEntryType.WeaponEnchant:
                case (int)DeadTipLowLevelEntryType.ClothEnchant:
                case (int)DeadTipLowLevelEntryType.ShoesEnchant:
                case (int)DeadTipLowLevelEntryType.NecklaceEnchant:
                case (int)DeadTipLowLevelEntryType.RingEnchant:
                case (int)DeadTipLowLevelEntryType.HelmetEnchant:
                    // All six slot enchant types lead to the same shortcut, and the slot that
                    // qualified is not passed on here.
                    ShortCutRefinery((int)ShortCutCommandType.ChainEnhance, string.Empty);
                    break;
                case (int)DeadTipLowLevelEntryType.InheritEnchant:
                    ShortCutRefinery((int)ShortCutCommandType.EnchantInherit);
                    break;
                case (int)DeadTipLowLevelEntryType.Compose:
                    ShortCutRefinery((int)ShortCutCommandType.Compose);
                    break;
                case (int)DeadTipLowLevelEntryType.MountEnchant:
                case (int)DeadTipLowLevelEntryType.MountEvolution:
                    OpenCharacterPopup((int)CharacterPopupState.CharacterMountUpgrade);
                    break;
                case (int)DeadTipLowLevelEntryType.AttrEnchant:
                    ShortCutRefinery((int)ShortCutCommandType.AttrEnhance);
                    break;
                case (int)DeadTipLowLevelEntryType.RuneEnchant:
                    ShortCutRefinery((int)ShortCutCommandType.RuneEnhance);
                    break;
                case (int)DeadTipLowLevelEntryType.SkillLevelUp:
                    OpenCharacterPopup((int)CharacterPopupState.CharacterSkill);
                    break;
                case (int)DeadTipLowLevelEntryType.FreeCacha:
                    OpenGachaMarketPopup((int)GachaMarketPopupState.GachaStone);
                    break;
                case (int)DeadTipLowLevelEntryType.FreePet:
                    // The pet popup is opened first, then its inventory view through m_popPetCtrl.
                    OpenPetPopup();
                    m_popPetCtrl.OpenPetInventory();
                    break;
                case (int)DeadTipLowLevelEntryType.Constellation:
                    OpenCharacterPopup((int)CharacterPopupState.CharacterConstellAttribute);
                    break;
                case (int)DeadTipLowLevelEntryType.Fame:
                    OpenHonorPopup();
                    break;
                case (int)DeadTipLowLevelEntryType.Achieve:
                    OpenAchievePopup((int)AchievePopupState.ProgressAchieveList);
                    break;
                case (int)DeadTipLowLevelEntryType.Stat:
                    OpenCharacterPopup((int)CharacterPopupState.CharacterUpBasicApti);
                    break;
                case (int)DeadTipLowLevelEntryType.UseMarble:
                    OpenCharacterPopup((int)CharacterPopupState.InventorySlotList);
                    break;
                case (int)DeadTipLowLevelEntryType.MonsterBook:
                    OpenIllustedPopup();
                    break;
                case (int)DeadTipLowLevelEntryType.Potion:
                    OpenVarietyMarketPopup((int)VarietyMarketPopupState.ShortageElixir);
                    break;
                case (int)DeadTipLowLevelEntryType.StoryDungeon:
                    OpenDungeonPopup((int)DungeonPopupState.StoryMode);
                    break;
                case (int)DeadTipLowLevelEntryType.SkyDungeon:
                    OpenDungeonPopup((int)DungeonPopupState.SkyDungeon);
                    break;
                case (int)DeadTipLowLevelEntryType.Exchange:
                    OpenDailyExchangeShopPopup((int)DailyExchangeShopState.DailyExchange);
                    break;
                case (int)DeadTipLowLevelEntryType.ExpDungeon:
                    OpenDungeonPopup((int)DungeonPopupState.Experience);
                    break;
                // Tomb and trade ship tips, like boss annihilation below, all land on the
                // DailyZone tab of the training popup.
                case (int)DeadTipLowLevelEntryType.AnkouTomb:
                case (int)DeadTipLowLevelEntryType.TradeShip:
                    OpenTrainingPopup((int)TrainingPopupState.DailyZone);
                    break;
                case (int)DeadTipLowLevelEntryType.DailyQuest:
                    OpenQuestPopup((int)QuestPopupState.DailyQuest_ListAndInfo);
                    break;
                case (int)DeadTipLowLevelEntryType.SuppressionQuest:
                    OpenQuestPopup((int)QuestPopupState.SuppressionQuest_ListAndInfo);
                    break;
                case (int)DeadTipLowLevelEntryType.ActualTraining:
                    OpenTrainingPopup((int)TrainingPopupState.ActualTraining);
                    break;
                case (int)DeadTipLowLevelEntryType.BossAnnihilation:
                    OpenTrainingPopup((int)TrainingPopupState.DailyZone);
                    break;
                case (int)DeadTipLowLevelEntryType.GouthanMineMining:
                    OpenTrainingPopup((int)TrainingPopupState.SpecialZone);
                    break;
                case (int)DeadTipLowLevelEntryType.PastAssignment:
                    GoToLastTaskReward();
                    break;
                case (int)DeadTipLowLevelEntryType.PotentializeEnchant:
                    OpenExchangeEssencePopup();
                    break;
                default: break;
            }
            // Because the entry is cleared here, a second call without a new selection opens
            // nothing.
            m_DeadTipLowLevelEntry = null;
        }
    }

    /// <summary>
    /// Opens the growth popup whenever a high-level entry is stored, whichever entry it is, then
    /// clears the entry.
    /// </summary>
    void ShowDeadTipHighLevel()
    {
        if (m_DeadTipHighLevelEntry != null)
        {
            OpenGrowthPopup();
            m_DeadTipHighLevelEntry = null;
        }
    }
    #endregion

    /// <summary>
    /// Passes the changed slots, the optional gear list and the popup flag unchanged to
    /// _controller. gearList defaults to null and bUsePopup to true.
    /// </summary>
    public void UpdateInventorySlots(PDInventorySlot[] changedInventorySlots, List<HeroGear> gearList = null, bool bUsePopup = true)
    {
        _controller.UpdateInventorySlots(changedInventorySlots, gearList, bUsePopup);
    }
}
