/*
 * Fills in and opens the gear detail popup under m_trnfRefinery's PopupInfo for one HeroGear. It
 * first writes the fixed info panel: item art, requirements checked against the selected play
 * character in Config.instance, up to three base stats and the disassembly count. It then fills
 * the scrolling option list: differences from the gear equipped in the same slot, rare options,
 * element enchant, rune sockets and blessing. A single attrPairs dictionary is cleared and
 * refilled for each stat group. Unless bPreview is set, the action buttons are rebound to jump
 * into other refinery views. The close button is rebound in both cases, and the popup is activated
 * near the end.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using LitJson;

public partial class PopupReinforceControl : MonoBehaviour {

	/// <summary>
	/// Builds every section from heroGear and the selected play character, then shows the popup.
	/// With bPreview true, no action button is bound or shown, so only the close button responds.
	/// Each Transform.Find path must exist in the prefab. Find returns null for a missing child,
	/// and the GetComponent or gameObject call after it then throws.
	/// </summary>
	private void OpenGearPopup(HeroGear heroGear, bool bPreview) {
		CreateInfoPopupEvent();
		// trnfOptionContnet is the scroll content that holds the option groups. trnfRightDisplay
		// is the fixed info panel beside it.
		Transform trnfOptionContnet = m_trnfRefinery.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
		Transform trnfRightDisplay = m_trnfRefinery.Find("PopupInfo/ImageEquipmentInfo");
		// nCurrentRow is reused as a slot counter. The requirement rows start counting at 0 and the
		// base-stat rows at 1.
		int nCurrentRow = 1;
		// One dictionary serves every stat group. Each refill is preceded by Clear, because
		// Dictionary.Add throws when a key is already present.
		Dictionary<Attribute, float> attrPairs = new Dictionary<Attribute, float>();

		trnfRightDisplay.Find ("ItemName").GetComponent<Text>().text = heroGear.ItemName;

		trnfRightDisplay.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
		Transform trnfSection = trnfRightDisplay.Find("Sections/ItemSection");
		// The grade is zero-padded to two digits, so grade 3 loads "grd_03" and grade 12 loads
		// "grd_12". The equipment sprite uses the unpadded GearId.
		trnfSection.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));
		trnfSection.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId.ToString());
		SetTierTextColor(trnfSection.Find("Item/TextCount"), heroGear.Tier);
		// GetIsBlessed drives both this corner icon and the blessing group further down, so the
		// two stay in step.
		if (GetIsBlessed(heroGear)) {
			trnfSection.Find("Item/ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("D2"));
			trnfSection.Find("Item/ImageOption").gameObject.SetActive(true);
		} else {
			trnfSection.Find("Item/ImageOption").gameObject.SetActive(false);
		}
		trnfSection.Find("Item/ImageEquipment").gameObject.SetActive(true);
		// The ownership marker follows heroGear.Owned.
		trnfSection.Find("Item/ImageBelong").gameObject.SetActive(heroGear.Owned);
		trnfSection.Find("TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString();
		// The localized tier line receives three arguments in this order: the item colour, the
		// tier and the grade name.
		trnfSection.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);
		// Integer division groups gear types by hundreds. For example, 105 / 100 gives 1, which
		// shows the hand and weapon-type labels, while 205 gives 2 and hides them. TwoHand chooses
		// which localized hand label appears.
		if (heroGear.GearType / 100 == 1) {
			trnfSection.Find("TextHand").GetComponent<Text>().text = heroGear.TwoHand ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"];
			trnfSection.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
			trnfSection.Find("TextHand").gameObject.SetActive(true);
			trnfSection.Find("TextWeapon").gameObject.SetActive(true);
			trnfSection.Find("Image").gameObject.SetActive(true);
		} else {
			trnfSection.Find("TextHand").gameObject.SetActive(false);
			trnfSection.Find("TextWeapon").gameObject.SetActive(false);
			trnfSection.Find("Image").gameObject.SetActive(false);
		}
		// trnfSection is repointed at each section in turn, so every Find below is relative to the
		// section it was last set to.
		trnfSection = trnfRightDisplay.Find("Sections/QualificationSection");
		// The job label is white when the gear has CharacterId 0 or matches the selected play
		// character, and red for any other character.
		if (heroGear.CharacterId == 0) {
			trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(COLOR.WHITE);
			trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(COLOR.WHITE);
		} else if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId) {
			trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(COLOR.WHITE);
			trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(COLOR.WHITE);
		} else {
			trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(COLOR.RED);
			trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(COLOR.RED);
		}
		trnfSection.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
		// The comparison is strict. A required level of 30 at total level 30 stays white; only a
		// requirement above the total level turns the label red.
		if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel) {
			trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(COLOR.RED);
			trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(COLOR.RED);
		} else {
			trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(COLOR.WHITE);
			trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(COLOR.WHITE);
		}
		trnfSection.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], heroGear.RequiredHeroLevel.ToString());
		// nCurrentRow counts the filled requirement rows. The first positive requirement goes to TextStat1
		// and the next to TextStat2. The check order is strength, agility, intelligence, then
		// stamina, and that order decides which requirements land in the two rows.
		nCurrentRow = 0;
		// Both requirement rows are hidden first, so a gear with fewer stat requirements than the
		// previous one leaves no stale row visible.
		trnfSection.Find("TextStat1").gameObject.SetActive(false);
		trnfSection.Find("TextStat2").gameObject.SetActive(false);
		if (heroGear.RequiredStrength > 0) {
			// The hex colour is passed as the first format argument to both localized templates.
			// It switches to "FF0000" when the character's stat is below the requirement, for
			// example 20 required against 15 strength.
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength) {
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0) {
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(1));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStrength);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(1));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStrength);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
			nCurrentRow++;
		}
		if (heroGear.RequiredAgility > 0) {
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility) {
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0) {
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(2));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredAgility);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(2));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredAgility);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
			nCurrentRow++;
		}
		if (heroGear.RequiredIntelligence > 0) {
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence) {
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0) {
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(3));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredIntelligence);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(3));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredIntelligence);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
			nCurrentRow++;
		}
		if (heroGear.RequiredStamina > 0) {
			string sInputColor = "FFFFFF";
			if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina) {
				sInputColor = "FF0000";
			}
			if (nCurrentRow == 0) {
				trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(4));
				trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStamina);
				trnfSection.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(4));
				trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStamina);
				trnfSection.Find("TextStat2").gameObject.SetActive(true);
			}
		}
		trnfSection = trnfRightDisplay.Find("Sections/OptionSection");
		// Base stats fill TextOpt1 to TextOpt3, so the counter restarts at 1 to match those child
		// names.
		nCurrentRow = 1;
		attrPairs.Clear();
		attrPairs.Add(Attribute.Strength, heroGear.Strength);
		attrPairs.Add(Attribute.Agility, heroGear.Agility);
		attrPairs.Add(Attribute.Intelligence, heroGear.Intelligence);
		attrPairs.Add(Attribute.Stamina, heroGear.Stamina);
		attrPairs.Add(Attribute.MaxHp, heroGear.MaxHp);
		attrPairs.Add(Attribute.MaxMp, heroGear.MaxMp);
		attrPairs.Add(Attribute.PhysicalOffense, heroGear.PhysicalOffense);
		attrPairs.Add(Attribute.MagicalOffense, heroGear.MagicalOffense);
		attrPairs.Add(Attribute.PhysicalDefense, heroGear.PhysicalDefense);
		attrPairs.Add(Attribute.MagicalDefense, heroGear.MagicalDefense);
		attrPairs.Add(Attribute.Accuracy, heroGear.Accuracy);
		attrPairs.Add(Attribute.Dodge, heroGear.Dodge);
		attrPairs.Add(Attribute.Critical, heroGear.Critical);
		attrPairs.Add(Attribute.Block, heroGear.Block);
		attrPairs.Add(Attribute.AttackSpeed, heroGear.AttackSpeed);
		attrPairs.Add(Attribute.MoveSpeed, heroGear.MoveSpeed);
		attrPairs.Add(Attribute.PhysicalOffenseAmp, heroGear.PhysicalOffenseAmp);
		attrPairs.Add(Attribute.MagicalOffenseAmp, heroGear.MagicalOffenseAmp);
		attrPairs.Add(Attribute.PhysicalDefenseAmp, heroGear.PhysicalDefenseAmp);
		attrPairs.Add(Attribute.MagicalDefenseAmp, heroGear.MagicalDefenseAmp);
		attrPairs.Add(Attribute.HpAmp, heroGear.HpAmp);
		// i runs from 1 to 3 and hides all three base-stat rows before they are refilled.
		for (int i = 1; i < 4; i++) {
			trnfSection.Find("TextOpt" + i).gameObject.SetActive(false);
		}
		// Only positive values take a row; zeros and negatives are skipped. Rows are filled in the
		// order the dictionary enumerates the entries, and any positive stat after the third is
		// not shown.
		foreach (KeyValuePair<Attribute, float> pair in attrPairs) {
			if (pair.Value > 0) {
				AssembleInfoOpt(trnfSection.Find("TextOpt" + nCurrentRow), (int)pair.Key, pair.Value);
				trnfSection.Find("TextOpt" + nCurrentRow).gameObject.SetActive(true);
				nCurrentRow++;
				// Stops once nCurrentRow reaches 4, because only three rows exist.
				if (nCurrentRow >= 4) {
					break;
				}
			}
		}

        trnfSection = trnfRightDisplay.Find("Sections/DisassembleSection");
		// The format "#,###,##0" groups thousands and always keeps a final digit. So 1234567 shows
		// as "1,234,567" with the culture's group separator, and 0 shows as "0".
		trnfSection.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,###,##0");

		HeroGear equippedGear = null;
		// Looks for the gear equipped in the slot this gear targets. If nothing is equipped there,
		// equippedGear stays null and the comparison group is hidden.
		if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId == heroGear.EquippedSlotId) != null) {
			equippedGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId == heroGear.EquippedSlotId).HeroGear;
		}

		if (equippedGear != null) {
			attrPairs.Clear();
			// Each entry is this gear's total minus the equipped gear's total. For example, 40
			// strength against 25 gives +15.
			attrPairs.Add(Attribute.Strength, heroGear.TotalStrength - equippedGear.TotalStrength);
			attrPairs.Add(Attribute.Agility, heroGear.TotalAgility - equippedGear.TotalAgility);
			attrPairs.Add(Attribute.Intelligence, heroGear.TotalIntelligence - equippedGear.TotalIntelligence);
			attrPairs.Add(Attribute.Stamina, heroGear.TotalStamina - equippedGear.TotalStamina);
			attrPairs.Add(Attribute.MaxHp, heroGear.TotalMaxHp - equippedGear.TotalMaxHp);
			attrPairs.Add(Attribute.MaxMp, heroGear.TotalMaxMp - equippedGear.TotalMaxMp);
			attrPairs.Add(Attribute.PhysicalOffense, heroGear.TotalPhysicalOffense - equippedGear.TotalPhysicalOffense);
			attrPairs.Add(Attribute.MagicalOffense, heroGear.TotalMagicalOffense - equippedGear.TotalMagicalOffense);
			attrPairs.Add(Attribute.PhysicalDefense, heroGear.TotalPhysicalDefense - equippedGear.TotalPhysicalDefense);
			attrPairs.Add(Attribute.MagicalDefense, heroGear.TotalMagicalDefense - equippedGear.TotalMagicalDefense);
			attrPairs.Add(Attribute.Accuracy, heroGear.TotalAccuracy - equippedGear.TotalAccuracy);
			attrPairs.Add(Attribute.Dodge, heroGear.TotalDodge - equippedGear.TotalDodge);
			attrPairs.Add(Attribute.Critical, heroGear.TotalCritical - equippedGear.TotalCritical);
			attrPairs.Add(Attribute.Block, heroGear.TotalBlock - equippedGear.TotalBlock);
			attrPairs.Add(Attribute.AttackSpeed, heroGear.TotalAttackSpeed - equippedGear.TotalAttackSpeed);
			attrPairs.Add(Attribute.MoveSpeed, heroGear.TotalMoveSpeed - equippedGear.TotalMoveSpeed);
			// The amp differences are scaled by 10000 before display, so a difference of 0.0125 is
			// passed on as 125. The other differences pass through unscaled.
			attrPairs.Add(Attribute.PhysicalOffenseAmp, (heroGear.TotalPhysicalOffenseAmp - equippedGear.TotalPhysicalOffenseAmp) * 10000);
			attrPairs.Add(Attribute.MagicalOffenseAmp, (heroGear.TotalMagicalOffenseAmp - equippedGear.TotalMagicalOffenseAmp) * 10000);
			attrPairs.Add(Attribute.HpAmp, (heroGear.TotalHpAmp - equippedGear.TotalHpAmp) * 10000);
			attrPairs.Add(Attribute.MpAmp, (heroGear.TotalMpAmp - equippedGear.TotalMpAmp) * 10000);
			attrPairs.Add(Attribute.HpPerSecond, heroGear.TotalHpPerSecond - equippedGear.TotalHpPerSecond);
			attrPairs.Add(Attribute.MpPerSecond, heroGear.TotalMpPerSecond - equippedGear.TotalMpPerSecond);
			attrPairs.Add(Attribute.HpPerHit, heroGear.TotalHpPerHit - equippedGear.TotalHpPerHit);
			attrPairs.Add(Attribute.MpPerHit, heroGear.TotalMpPerHit - equippedGear.TotalMpPerHit);
			attrPairs.Add(Attribute.AddDamage, heroGear.TotalAddDamage - equippedGear.TotalAddDamage);
			attrPairs.Add(Attribute.DamageReduction, heroGear.TotalDamageReduction - equippedGear.TotalDamageReduction);
			attrPairs.Add(Attribute.DamageReflex, heroGear.TotalOptDamageReflex - equippedGear.TotalOptDamageReflex);
			attrPairs.Add(Attribute.AllStat, heroGear.TotalAllStat - equippedGear.TotalAllStat);

			// Positive differences go to TextOptionChange in green and negative ones in red. A
			// zero difference makes no CreateInfoOpt call, so comparing a gear with the one
			// already in its slot shows the group with nothing added.
			foreach (KeyValuePair<Attribute, float> pair in attrPairs) {
				if (pair.Value > 0) {
					CreateInfoOpt(trnfOptionContnet.Find("TextOptionChange"), (int)pair.Key, pair.Value, COLOR.GREEN);
				} else if (pair.Value < 0) {
					CreateInfoOpt(trnfOptionContnet.Find("TextOptionChange"), (int)pair.Key, pair.Value, COLOR.RED);
				}
			}
			trnfOptionContnet.Find("TextOptionChange").gameObject.SetActive(true);
			trnfOptionContnet.Find("ImageSplit1").gameObject.SetActive(true);
		} else {
			trnfOptionContnet.Find("TextOptionChange").gameObject.SetActive(false);
			trnfOptionContnet.Find("ImageSplit1").gameObject.SetActive(false);
		}
		// Rare options are read only for grades above 1. For grade 1 or below, the "none" marker
		// TextNo is shown and no Opt value is read.
		if (heroGear.Grade > 1) {
			// nCnt counts the positive options that were added, so TextNo is shown only when none
			// were.
			int nCnt = 0;
			attrPairs.Clear();
			attrPairs.Add(Attribute.Strength, heroGear.OptStrength);
			attrPairs.Add(Attribute.Agility, heroGear.OptAgility);
			attrPairs.Add(Attribute.Intelligence, heroGear.OptIntelligence);
			attrPairs.Add(Attribute.Stamina, heroGear.OptStamina);
			attrPairs.Add(Attribute.MaxHp, heroGear.OptMaxHp);
			attrPairs.Add(Attribute.MaxMp, heroGear.OptMaxMp);
			attrPairs.Add(Attribute.PhysicalOffense, heroGear.OptPhysicalOffense);
			attrPairs.Add(Attribute.MagicalOffense, heroGear.OptMagicalOffense);
			attrPairs.Add(Attribute.PhysicalDefense, heroGear.OptPhysicalDefense);
			attrPairs.Add(Attribute.MagicalDefense, heroGear.OptMagicalDefense);
			attrPairs.Add(Attribute.Accuracy, heroGear.OptAccuracy);
			attrPairs.Add(Attribute.Dodge, heroGear.OptDodge);
			attrPairs.Add(Attribute.Critical, heroGear.OptCritical);
			attrPairs.Add(Attribute.Block, heroGear.OptBlock);
			attrPairs.Add(Attribute.AttackSpeed, heroGear.OptAttackSpeed);
			attrPairs.Add(Attribute.MoveSpeed, heroGear.OptMoveSpeed);
			attrPairs.Add(Attribute.PhysicalOffenseAmp, heroGear.OptPhysicalOffenseAmp);
			attrPairs.Add(Attribute.MagicalOffenseAmp, heroGear.OptMagicalOffenseAmp);
			attrPairs.Add(Attribute.HpAmp, heroGear.OptHpAmp);
			attrPairs.Add(Attribute.MpAmp, heroGear.OptMpAmp);
			attrPairs.Add(Attribute.HpPerSecond, heroGear.OptHpPerSecond);
			attrPairs.Add(Attribute.MpPerSecond, heroGear.OptMpPerSecond);
			attrPairs.Add(Attribute.HpPerHit, heroGear.OptHpPerHit);
			attrPairs.Add(Attribute.MpPerHit, heroGear.OptMpPerHit);
			attrPairs.Add(Attribute.AddDamage, heroGear.OptAddDamage);
            attrPairs.Add(Attribute.DamageReduction, heroGear.OptDamageReduction);
            attrPairs.Add(Attribute.DamageReflex, heroGear.OptDamageReflex);
            attrPairs.Add(Attribute.AllStat, heroGear.OptAllStat);
            foreach (KeyValuePair<Attribute, float> pair in attrPairs) {
				if (pair.Value > 0) {
					CreateInfoOpt(trnfOptionContnet.Find("TextOptionRare"), (int)pair.Key, pair.Value);
					nCnt++;
				}
			}
			if (nCnt > 0) {
				trnfOptionContnet.Find("TextOptionRare/TextNo").gameObject.SetActive(false);
			} else {
				trnfOptionContnet.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
			}
		} else {
			trnfOptionContnet.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
		}
		// The element enchant group appears only when attrEnchantEnabled is set on the gear.
		Transform trnfAttrEnchant = trnfOptionContnet.Find("TextOptionAttr");
		if (heroGear.attrEnchantEnabled) {
			// The maximum enchant level comes from the GradeList entry whose GradeId equals the
			// gear's grade. It is shown next to the current level.
			int maxGearAttrEnchantLevel = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
			trnfAttrEnchant.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], new object[]
			{
				heroGear.AttrEnchantLevel, 
				maxGearAttrEnchantLevel
			});
			trnfAttrEnchant.Find("TextNo/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
			trnfAttrEnchant.gameObject.SetActive(true);
			trnfOptionContnet.Find("ImageSplit2").gameObject.SetActive(true);
			// At level 0, the TextNo line is shown and both TextAttr rows are hidden. Otherwise,
			// TextAttr0 and TextAttr1 show the first two entries of the enchant attribute list,
			// and any row past the list's Count is hidden.
			if (heroGear.AttrEnchantLevel == 0) {
				trnfAttrEnchant.Find("TextNo").gameObject.SetActive(true);
				for (int j = 0; j < 2; j++) {
					trnfAttrEnchant.Find("TextAttr" + j).gameObject.SetActive(false);
				}
			} else {
				trnfAttrEnchant.Find("TextNo").gameObject.SetActive(false);
				List<GearAttrEnchantLevelAttr> gearAttrEnchantLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList();
				for (int k = 0; k < 2; k++) {
					if (k < gearAttrEnchantLevelAttrList.Count) {
						Transform trnfAttr = trnfAttrEnchant.Find("TextAttr" + k);
						trnfAttr.gameObject.SetActive(true);
						trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(gearAttrEnchantLevelAttrList[k].AttrId);
						// The element icon name uses the last two digits of the gear type's
						// enchant material item id, with no padding. For example, 40107 gives
						// "elem_7".
						trnfAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + Config.instance.GearTypeList.Find((GearType a) => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
						trnfAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(gearAttrEnchantLevelAttrList[k].AttrId, gearAttrEnchantLevelAttrList[k].Value));
					} else {
						trnfAttrEnchant.Find("TextAttr" + k).gameObject.SetActive(false);
					}
				}
			}
			// Hides the enchant button at or above the maximum level. When not previewing, the
			// button's visibility is set again further down, and that later setting is the one
			// left in place.
			if (heroGear.AttrEnchantLevel >= maxGearAttrEnchantLevel) {
				trnfAttrEnchant.Find("Button").gameObject.SetActive(false);
			} else {
				trnfAttrEnchant.Find("Button").gameObject.SetActive(true);
			}
		} else {
			trnfAttrEnchant.gameObject.SetActive(false);
			trnfOptionContnet.Find("ImageSplit2").gameObject.SetActive(false);
		}
		Transform trnfPiercing = trnfOptionContnet.Find("TextOptionPiercing");
		// grade is looked up once here and reused for the socket button check near the end.
		Grade grade = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade);
		// Rune sockets are shown only when both the gear and its grade have RuneEnchantEnabled
		// set.
		if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled) {
			trnfPiercing.gameObject.SetActive(true);
			trnfOptionContnet.Find("ImageSplit3").gameObject.SetActive(true);
			trnfPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
			List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll((GearTypeRune a) => a.GearType == heroGear.GearType);
			trnfOptionContnet.Find("ImageSplit3").gameObject.SetActive(true);
			trnfPiercing.gameObject.SetActive(true);
			// Rows shown for an earlier gear with more runes are hidden first.
			for (int i = 0; i < trnfPiercing.childCount; i++) {
				if (trnfPiercing.GetChild(i).name.StartsWith("TextP"))
					trnfPiercing.GetChild(i).gameObject.SetActive(false);
			}
			// One TextP row is shown per rune defined for this gear type, so the panel needs at
			// least that many TextP rows.
			for (int i = 0; i < listRune.Count; i++) {
				// Find runs its lambda before returning, so the captured i still holds this
				// iteration's value in both lookups.
				Transform trnfSocket = trnfPiercing.Find("TextP" + i);
				trnfSocket.gameObject.SetActive(true);
				HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find((HeroGearRune a) => a.RuneId == listRune[i].RuneId);
				// A rune the gear already has shows its own attribute and value. A rune it lacks
				// falls back to the GearRuneList entry for that rune id, with the value shown as
				// "0".
				if (heroGearRune != null) {
					trnfSocket.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
					GearRune gearRune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == heroGearRune.RuneId);
					// The socket icon uses the last two digits of the rune's material item id, the
					// same way as the element icon above.
					trnfSocket.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
					trnfSocket.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
					// The cap text uses A03_TXT_398 only when a setting exists for this gear id,
					// grade and rune and its MaxValue is above zero. Otherwise A05_TXT_236 is
					// shown.
					if (gearRuneEnchantSetting != null) {
						trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, gearRuneEnchantSetting.MaxValue));
						if (gearRuneEnchantSetting.MaxValue <= 0f) {
							trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
						}
					} else {
						trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
					}
				} else {
					GearRune rune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == listRune[i].RuneId);
					trnfSocket.GetComponent<Text>().text = Config.instance.GetAttrName(rune.AttrId);
					trnfSocket.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + rune.MaterialItemId % 100);
					trnfSocket.Find("Text").GetComponent<Text>().text = "0";
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);
					if (gearRuneEnchantSetting != null) {
						trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(rune.AttrId, gearRuneEnchantSetting.MaxValue));
						if (gearRuneEnchantSetting.MaxValue <= 0f) {
							trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
						}
					} else {
						trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
					}
				}
			}
		} else {
			trnfPiercing.gameObject.SetActive(false);
			trnfOptionContnet.Find("ImageSplit3").gameObject.SetActive(false);
		}
		// Blessing values are collected for five stats but are read only when GetIsBlessed returns
		// true.
		attrPairs.Clear();
		attrPairs.Add(Attribute.Strength, heroGear.BlessStrength);
		attrPairs.Add(Attribute.Agility, heroGear.BlessAgility);
		attrPairs.Add(Attribute.Intelligence, heroGear.BlessIntelligence);
		attrPairs.Add(Attribute.Stamina, heroGear.BlessStamina);
		attrPairs.Add(Attribute.Critical, heroGear.BlessCritical);
		if (GetIsBlessed(heroGear)) {
			foreach (KeyValuePair<Attribute, float> pair in attrPairs) {
				if (pair.Value > 0) {
					// Every positive blessing stat is passed to AssembleInfoOpt on the same
					// TextBless transform.
					AssembleInfoOpt(trnfOptionContnet.Find("TextOptionBless/TextBless"), (int)pair.Key, pair.Value);
				}
			}
			trnfOptionContnet.Find("TextOptionBless").gameObject.SetActive(true);
			trnfOptionContnet.Find("ImageSplit4").gameObject.SetActive(true);
		} else {
			trnfOptionContnet.Find("TextOptionBless").gameObject.SetActive(false);
			trnfOptionContnet.Find("ImageSplit4").gameObject.SetActive(false);
		}
		// The buttons are reused between openings, so each one gets RemoveAllListeners before
		// AddListener. This stops an earlier gear's handler from also firing on the same click.
		if (!bPreview) {
			trnfRightDisplay.Find("Buttons/ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
			trnfRightDisplay.Find("Buttons/ButtonApply").GetComponent<Button>().onClick.AddListener(delegate()
			{
				// m_selectedGear is assigned first, so it already holds this gear when
				// ActivateTabEvent runs. The popup is closed last.
				this.m_selectedGear = heroGear;
				this.ActivateTabEvent();
				this.CloseGearPopup(this.m_trnfRefinery.Find("PopupInfo"));
			});
			InsertSoundEvent(trnfRightDisplay.Find("Buttons/ButtonApply"), AudioList.UI.UI_ENHANCE_POPUP_CLICK_OPT);
			trnfRightDisplay.Find("Buttons/ButtonApply").gameObject.SetActive(true);
			// The rare-option shortcut is offered only below grade 5. Its handler closes the popup
			// before calling ShortCutRefineryDetailEvent with this gear's AccountHeroGearId.
			if (heroGear.Grade < 5) {
				trnfOptionContnet.Find("TextOptionRare/Button").GetComponent<Button>().onClick.RemoveAllListeners();
				trnfOptionContnet.Find("TextOptionRare/Button").GetComponent<Button>().onClick.AddListener(delegate()
				{
					this.CloseGearPopup(this.m_trnfRefinery.Find("PopupInfo"));
					this.ShortCutRefineryDetailEvent(22, heroGear.AccountHeroGearId);
				});
				InsertSoundEvent(trnfOptionContnet.Find("TextOptionRare/Button"), AudioList.UI.UI_ENHANCE_POPUP_CLICK_OPT);
				trnfOptionContnet.Find("TextOptionRare/Button").gameObject.SetActive(true);
			} else {
				trnfOptionContnet.Find("TextOptionRare/Button").gameObject.SetActive(false);
			}
			// The button state set here replaces the one chosen in the enchant group, and it
			// depends on heroGear.MaxGearAttrEnchantLevel. The handler stores the selection and
			// calls ShortCutEnchantElement(true) before activating the tab, and closes the popup
			// last.
			if (heroGear.AttrEnchantLevel < heroGear.MaxGearAttrEnchantLevel) {
				trnfOptionContnet.Find("TextOptionAttr/Button").GetComponent<Button>().onClick.RemoveAllListeners();
				trnfOptionContnet.Find("TextOptionAttr/Button").GetComponent<Button>().onClick.AddListener(delegate()
				{
					this.m_selectedGear = heroGear;
					this.ShortCutEnchantElement(true);
					this.ActivateTabEvent();
					this.CloseGearPopup(this.m_trnfRefinery.Find("PopupInfo"));
				});
				InsertSoundEvent(trnfOptionContnet.Find("TextOptionAttr/Button"), AudioList.UI.UI_ENHANCE_POPUP_CLICK_OPT);
				trnfOptionContnet.Find("TextOptionAttr/Button").gameObject.SetActive(true);
			} else {
				trnfOptionContnet.Find("TextOptionAttr/Button").gameObject.SetActive(false);
			}
			// The socket button uses the same two flags as the socket group, so it never appears
			// without its group.
			if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled) {
				trnfOptionContnet.Find("TextOptionPiercing/Button").GetComponent<Button>().onClick.RemoveAllListeners();
				trnfOptionContnet.Find("TextOptionPiercing/Button").GetComponent<Button>().onClick.AddListener(delegate()
				{
					// The popup is closed before the shortcut runs, with this gear's
					// AccountHeroGearId passed along.
					this.CloseGearPopup(this.m_trnfRefinery.Find("PopupInfo"));
					this.ShortCutRefineryDetailEvent(13, heroGear.AccountHeroGearId);
				});
				InsertSoundEvent(trnfOptionContnet.Find("TextOptionPiercing/Button"), AudioList.UI.UI_ENHANCE_POPUP_CLICK_OPT);
				trnfOptionContnet.Find("TextOptionPiercing/Button").gameObject.SetActive(true);
			} else {
				trnfOptionContnet.Find("TextOptionPiercing/Button").gameObject.SetActive(false);
			}
		} else {
			// In preview mode, all four action buttons are hidden.
			trnfRightDisplay.Find("Buttons/ButtonApply").gameObject.SetActive(false);
			trnfOptionContnet.Find("TextOptionRare/Button").gameObject.SetActive(false);
			trnfOptionContnet.Find("TextOptionAttr/Button").gameObject.SetActive(false);
			trnfOptionContnet.Find("TextOptionPiercing/Button").gameObject.SetActive(false);
		}
		// The popup and both of its panels are activated only after every section has been filled.
		m_trnfRefinery.Find("PopupInfo").gameObject.SetActive(true);
		m_trnfRefinery.Find("PopupInfo/ImageEquipmentOptions").gameObject.SetActive(true);
		m_trnfRefinery.Find("PopupInfo/ImageEquipmentInfo").gameObject.SetActive(true);
		
		trnfRightDisplay.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		// trnfRightDisplay's parent is the PopupInfo transform from m_trnfRefinery, so the close
		// button closes the same object as the action buttons do.
		trnfRightDisplay.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate()
		{
			this.CloseGearPopup(trnfRightDisplay.parent);
		});

		// The close button gets the same click sound as the action buttons.
		InsertSoundEvent(trnfRightDisplay.Find("ButtonClose"), AudioList.UI.UI_ENHANCE_POPUP_CLICK_OPT);
	}
}
