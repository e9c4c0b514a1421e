/*
 * Picks the first high-level death tip the player still falls short of and fills the dead panel
 * with it. DisplayDeadTipHightLevelEntry walks the entries from
 * GetHeroLevelDeadTipHighLevelEntryList in EntryId order and runs the check for each EntryId
 * against the selected play character. On the first hit it writes the title through
 * ShowDeadTipHighLevelTitle and the details through SetDeadTipHighLevelItem or
 * SetDeadTipHighLevelIcon. The Find helpers look up equipped gear by slot and config gear by type
 * and tier, while the Is checks compare equipped tier or enchant level with the entry's Value. The
 * chosen entry is kept in m_DeadTipHighLevelEntry; when none applies, that field is cleared and a
 * low-level entry is picked instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameUI : MonoBehaviour {
  private void DisplayDeadTipHightLevelEntry () {
    List<HeroLevelDeadTipHighLevelEntry> list = GetHeroLevelDeadTipHighLevelEntryList();
    // Sorting by EntryId sets the priority: a lower id wins, because the loop stops at the first
    // entry that is found.
    list.Sort((a, b) => a.EntryId.CompareTo(b.EntryId));

    bool bDisplayed = false;
    for (int i = 0; i < list.Count; i++) {
      HeroLevelDeadTipHighLevelEntry tip = list[i];
      bool bFound = false;
      // The config entry supplies the title format and is the object stored when found; tip.Value
      // is the target the player is compared against.
      DeadTipHighLevelEntry entry = Config.instance.DeadTipHighLevelEntryList.Find(a => a.EntryId == tip.EntryId);

      switch (tip.EntryId) {
      case 1: {
          // Returns -1 when some equipped gear already reaches the target tier, -2 when nothing is
          // equipped, and otherwise the highest equipped tier, which becomes the current-value
          // text beside the target.
          int nCurrentTier = IsDeadTipHightLevelEntryEquippedGearTier(tip.Value);
          if (nCurrentTier != -1) {
            bFound = true;
            ShowDeadTipHighLevelTitle(entry, tip.Value, false);
            SetDeadTipHighLevelIcon(Config.instance.LoadBundleAsset<Sprite>("gui_game", "ico_recomm_05"), entry,
              nCurrentTier == -2 ? string.Empty : string.Format(Config.instance.Dic["A02_TXT_159"], nCurrentTier),
              string.Format(Config.instance.Dic["A02_TXT_159"], tip.Value));
          }
        }
        break;
      case 2:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 6)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          EquippedHeroGear mainHand = FindEquippedHeroGear(6);
          // With slot 6 empty this is true only if slot 7 is empty too; otherwise it copies the
          // TwoHand flag of the gear in slot 6.
          bool bTwoHand = mainHand == null ? FindEquippedHeroGear(7) == null : mainHand.HeroGear.TwoHand;
          // The weapon gear type depends on character id and two-handedness; the target is that
          // character's gear of this type at tier tip.Value.
          int nGearType = GetDeadTipWeaponGearType(bTwoHand);
          SetDeadTipHighLevelItem(entry, mainHand, FindCharacterGear(nGearType, tip.Value), 0);
        }
        break;
      case 3:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 8)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          // Cases 3 to 6 each pair one slot, 8 to 11, with a fixed character gear type, 301 to
          // 304, and pass 0 as the enchant value.
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(8), FindCharacterGear(301, tip.Value), 0);
        }
        break;
      case 4:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 9)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(9), FindCharacterGear(302, tip.Value), 0);
        }
        break;
      case 5:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 10)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(10), FindCharacterGear(303, tip.Value), 0);
        }
        break;
      case 6:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 11)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(11), FindCharacterGear(304, tip.Value), 0);
        }
        break;
      case 7:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 1)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          // Cases 7 to 9 take the target from FindCommonGear, types 401 to 403, so it does not
          // depend on the character.
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(1), FindCommonGear(401, tip.Value), 0);
        }
        break;
      case 8:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 2)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          // Slot 3 is only checked when slot 2 already meets the target; both slots map to gear
          // type 402.
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(2), FindCommonGear(402, tip.Value), 0);
        } else if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 3)) {
          bFound = true;
          // The second slot of the pair refreshes the title text and slot toggle the same way as
          // the first slot.
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(3), FindCommonGear(402, tip.Value), 0);
        }
        break;
      case 9:
        if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 4)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(4), FindCommonGear(403, tip.Value), 0);
        } else if (IsDeadTipHightLevelEntryEquippedGear(tip.Value, 5)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(5), FindCommonGear(403, tip.Value), 0);
        }
        break;
      case 10:
        // Enchant cases compare EnchantLevel instead of Tier, show tier 1 gear of the matching
        // type as the target and pass tip.Value as the enchant level.
        if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 6)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          EquippedHeroGear mainHand = FindEquippedHeroGear(6);
          // Here two-handedness depends only on whether slot 7 is empty, unlike case 2.
          bool bTwoHand = FindEquippedHeroGear(7) == null;
          int nGearType = GetDeadTipWeaponGearType(bTwoHand);
          SetDeadTipHighLevelItem(entry, mainHand, FindCharacterGear(nGearType, 1), tip.Value);
        }
        break;
      case 11:
        // Slots are tried in the order 8, 9, 10, 11, and the first one below the target enchant is
        // the one shown.
        if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 8)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(8), FindCharacterGear(301, 1), tip.Value);
        } else if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 9)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(9), FindCharacterGear(302, 1), tip.Value);
        } else if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 10)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(10), FindCharacterGear(303, 1), tip.Value);
        } else if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 11)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(11), FindCharacterGear(304, 1), tip.Value);
        }
        break;
      case 12:
        if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 1)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(1), FindCommonGear(401, 1), tip.Value);
        } else if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 2)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(2), FindCommonGear(402, 1), tip.Value);
        } else if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 3)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(3), FindCommonGear(402, 1), tip.Value);
        } else if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 4)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(4), FindCommonGear(403, 1), tip.Value);
        } else if (IsDeadTipHightLevelEntryEquippedGearEnchant(tip.Value, 5)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, FindEquippedHeroGear(5), FindCommonGear(403, 1), tip.Value);
        }
        break;
      case 13: {
          // Same sentinel scheme as case 1: -1 skips the entry and -2 shows no current value.
          int nCurrentEnchant = IsDeadTipHightLevelEntryEquippedAttrEnchant(tip.Value);
          if (nCurrentEnchant != -1) {
            bFound = true;
            ShowDeadTipHighLevelTitle(entry, tip.Value, false);
            SetDeadTipHighLevelIcon(Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_47001"), entry,
              nCurrentEnchant == -2 ? string.Empty : string.Format(Config.instance.Dic["A02_TXT_160"], nCurrentEnchant),
              string.Format(Config.instance.Dic["A02_TXT_160"], tip.Value));
          }
        }
        break;
      case 14:
        if (IsDeadTipHightLevelEntryMountTier(tip.Value)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          // No gear objects are passed here; only tip.Value reaches the item view.
          SetDeadTipHighLevelItem(entry, null, null, tip.Value);
        }
        break;
      case 15:
        if (IsDeadTipHightLevelEntryEuippedPet(tip.Value)) {
          bFound = true;
          ShowDeadTipHighLevelTitle(entry, tip.Value, true);
          SetDeadTipHighLevelItem(entry, null, null, tip.Value);
        }
        break;
      case 16: {
          int nCurrentConstellation = IsDeadTipHightLevelEntryConstellation(tip.Value);
          if (nCurrentConstellation != -1) {
            bFound = true;
            ShowDeadTipHighLevelTitle(entry, tip.Value, false);
            SetDeadTipHighLevelIcon(Config.instance.LoadBundleAsset<Sprite>("gui_game", "ico_recomm_01"), entry,
              nCurrentConstellation == -2 ? string.Empty : string.Format(Config.instance.Dic["A02_TXT_162"], nCurrentConstellation),
              string.Format(Config.instance.Dic["A02_TXT_162"], tip.Value));
          }
        }
        break;
      case 17:
        if (IsDeadTipHightLevelEntryFame(tip.Value)) {
          bFound = true;
          Fame targetFame = Config.instance.FameList.Find(a => a.FameId == tip.Value);
          // For fame, achieve and continent entries the title argument is the target's title or
          // name rather than the raw Value.
          ShowDeadTipHighLevelTitle(entry, targetFame.Title, false);
          int nCurrentFameId = Config.instance.SelectedPlayCharacter.FameId;
          SetDeadTipHighLevelIcon(Config.instance.LoadBundleAsset<Sprite>("gui_game", "ico_recomm_03"), entry,
            nCurrentFameId == 0 ? string.Empty : Config.instance.FameList.Find(a => a.FameId == nCurrentFameId).Title,
            targetFame.Title);
        }
        break;
      case 18:
        if (IsDeadTipHightLevelEntryAchieve(tip.Value)) {
          bFound = true;
          Achieve targetAchieve = Config.instance.AchieveList.Find(a => a.AchieveId == tip.Value);
          ShowDeadTipHighLevelTitle(entry, targetAchieve.Title, false);
          int nCurrentAchieveId = Config.instance.SelectedPlayCharacter.AchieveId;
          SetDeadTipHighLevelIcon(Config.instance.LoadBundleAsset<Sprite>("gui_game", "ico_recomm_02"), entry,
            nCurrentAchieveId == 0 ? string.Empty : Config.instance.AchieveList.Find(a => a.AchieveId == nCurrentAchieveId).Title,
            targetAchieve.Title);
        }
        break;
      case 19:
        if (IsDeadTipHightLevelEntryMonsterBook(tip.Value)) {
          bFound = true;
          Continent targetContinent = Config.instance.ContinentList.Find(a => a.ContinentId == tip.Value);
          ShowDeadTipHighLevelTitle(entry, targetContinent.Name, false);
          // Finds the highest ContinentId that has at least one monster book entry with IsEnd set;
          // the inner break stops scanning a continent after its first such entry. For example,
          // ended entries in continents 1 and 2 but not 3 give 2, and none at all gives 0, which
          // shows as empty text.
          int nContinentId = 0;
          for (int c = 0; c < Config.instance.ContinentList.Count; c++) {
            Continent continent = Config.instance.ContinentList[c];
            for (int m = 0; m < continent.MonsterBookList.Count; m++) {
              if (continent.MonsterBookList[m].IsEnd) {
                if (nContinentId < continent.ContinentId) {
                  nContinentId = continent.ContinentId;
                }
                break;
              }
            }
          }
          SetDeadTipHighLevelIcon(Config.instance.LoadBundleAsset<Sprite>("gui_game", "ico_recomm_04"), entry,
            nContinentId == 0 ? string.Empty : Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId).Name,
            targetContinent.Name);
        }
        break;
      }

      // Only the first found entry is shown; stopping here leaves later entries unchecked, so
      // their IsDiaplayed flags stay as they were.
      if (bFound) {
        bDisplayed = true;
        m_DeadTipHighLevelEntry = entry;
        break;
      }
    }

    if (!bDisplayed) {
      // The reset runs only when the list obtained here differs in count from the config list.
      if (list.Count != Config.instance.DeadTipHighLevelEntryList.Count) {
        ResetDeadTipHighLevelEntryList();
      }
      m_DeadTipHighLevelEntry = null;
      // Falls back to the low-level entry whose EntryId is 36.
      m_DeadTipLowLevelEntry = Config.instance.DeadTipLowLevelEntryList.Find(a => a.EntryId == 36);
    }
  }

  private void ShowDeadTipHighLevelTitle (DeadTipHighLevelEntry entry, object titleArg, bool bShowSlot) {
    // Flags the config entry as displayed before any text changes.
    entry.IsDiaplayed = true;
    // entry.Name is used as a format string, so any placeholder in it is filled from titleArg,
    // such as the target tier or a title.
    m_trnfPanelDead.Find("Image2/Text0").GetComponent<Text>().text = string.Format(entry.Name, titleArg);
    // The caller passes true for item-style tips and false for icon-style tips.
    ToggleDeadTipHighLevelSlot(bShowSlot);
  }

  private EquippedHeroGear FindEquippedHeroGear (int nSlotId) {
    // Returns null when the selected character has nothing in that slot.
    return Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == nSlotId);
  }

  private Gear FindCharacterGear (int nGearType, int nTier) {
    int nCharacterId = Config.instance.SelectedPlayCharacter.CharacterId;
    // Only gear of the selected character matches; the result is null when no config gear has this
    // type and tier.
    return Config.instance.GearList.Find(a => a.CharacterId == nCharacterId && a.GearType == nGearType && a.Tier == nTier);
  }

  private Gear FindCommonGear (int nGearType, int nTier) {
    // Shared gear matches only with CharacterId 0 and a GearId above 20000.
    return Config.instance.GearList.Find(a => a.GearId > 20000 && a.CharacterId == 0 && a.GearType == nGearType && a.Tier == nTier);
  }

  /// <summary>
  /// Characters 1 to 3 each have a one-handed and a two-handed type; any other character gets 0.
  /// </summary>
  private int GetDeadTipWeaponGearType (bool bTwoHand) {
    switch (Config.instance.SelectedPlayCharacter.CharacterId) {
    case 1:
      return bTwoHand ? 102 : 101;
    case 2:
      return bTwoHand ? 104 : 103;
    case 3:
      return bTwoHand ? 106 : 105;
    default:
      return 0;
    }
  }

  /// <summary>
  /// Example: with target 5 and equipped tiers 3 and 4 this returns 4; with tiers 3 and 6 it
  /// returns -1.
  /// </summary>
  private int IsDeadTipHightLevelEntryEquippedGearTier (int nValue) {
    int nHighestTier = -2;
    List<EquippedHeroGear> gearList = Config.instance.SelectedPlayCharacter.EquippedHeroGearList;
    for (int i = 0; i < gearList.Count; i++) {
      int nTier = gearList[i].HeroGear.Tier;
      // One item at or above the target is enough to return -1, even if other slots are lower.
      if (nTier >= nValue) {
        return -1;
      }
      if (nHighestTier < nTier) {
        nHighestTier = nTier;
      }
    }
    // Still -2 when the equipped list is empty.
    return nHighestTier;
  }

  /// <summary>
  /// True means the tip applies: either the slot is empty or its tier is below nValue, as with tier
  /// 4 against target 5.
  /// </summary>
  private bool IsDeadTipHightLevelEntryEquippedGear (int nValue, int nSlotId) {
    EquippedHeroGear equipped = FindEquippedHeroGear(nSlotId);
    if (equipped == null) {
      return true;
    }
    return equipped.HeroGear.Tier < nValue;
  }

  /// <summary>
  /// Same rule as the tier check, using EnchantLevel; an empty slot also returns true.
  /// </summary>
  private bool IsDeadTipHightLevelEntryEquippedGearEnchant (int nValue, int nSlotId) {
    EquippedHeroGear equipped = FindEquippedHeroGear(nSlotId);
    if (equipped == null) {
      return true;
    }
    return equipped.HeroGear.EnchantLevel < nValue;
  }
}
