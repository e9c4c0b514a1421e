/*
 * Fills the equipment detail popup under m_trnfEqmtInfo with one HeroGear's data. The top block
 * gets the name, battle power, tier and hand labels, the wear requirements, up to three base stats
 * and the disassembly powder count. The scroll content then gets sections for the comparison with
 * equipped gear, rare options, attribute enchant, rune sockets and bless. Labels come from
 * Config.instance.Dic format strings and from GetAttrName, keyed by numeric attribute ids that are
 * also passed to FormatAttributeValue and MakeTextOptRare. Job and level requirements are judged
 * against m_character, but the four stat requirements are judged against
 * Config.instance.SelectedPlayCharacter. Rows added on a previous call are destroyed and fixed
 * label rows are hidden before being re-shown, so the popup can be refilled for another item
 * without stale entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public partial class PopupRewardControl : MonoBehaviour
{
	
	/// <summary>
	/// Builds the whole popup for one gear item. bInven decides whether the comparison with
	/// equipped gear is built, and it is also forwarded to DisplayHeroGearImage. heroGear is read
	/// from the first lookups on, so it must not be null. m_character must be set, because its
	/// CharacterId, Level and equipped slots are read.
	/// </summary>
	private void DisplayHeroGear(HeroGear heroGear, bool bInven) 
	{
		// Runs before any Find below. Each path used later resolves under m_trnfEqmtInfo and must
		// exist, otherwise reading gameObject or GetComponent from the null Transform throws.
		DisplayPopupEquipmentInfo();

        // Header, requirement, stat and disassembly lookups go through this transform. The options
        // scroll content is reached by full path from m_trnfEqmtInfo instead.
        Transform trnfPopupEquipInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfPopupItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");

        Transform trnfPopupOpt = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions");

        // The item-info block is switched off and the equipment-info and options blocks are
        // switched on, so only the gear layout is visible.
        trnfPopupItemInfo.gameObject.SetActive(false);
        trnfPopupEquipInfo.gameObject.SetActive(true);
        trnfPopupOpt.gameObject.SetActive(true);

        // 아이템 정보
        ((Text)trnfPopupEquipInfo.Find("ItemName").GetComponent<Text>()).text = heroGear.ItemName;
        ((Text)trnfPopupEquipInfo.Find("Item/TextBattlePower/Text").GetComponent<Text>()).text = heroGear.BattlePoint.ToString("#,##0");
        ((Text)trnfPopupEquipInfo.Find("Item/TextTier").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);
		// Gear types below 200 show the hand, image and weapon-type rows, and the hand label reads
		// the two-handed or one-handed text depending on TwoHand. Types of 200 or more hide all
		// three rows, yet TextWeapon's text is still written at the very end of the method.
		if (heroGear.GearType < 200) {
	        trnfPopupEquipInfo.Find("Item/TextHand").gameObject.SetActive(true);
	        trnfPopupEquipInfo.Find("Item/Image").gameObject.SetActive(true);
	        trnfPopupEquipInfo.Find("Item/TextWeapon").gameObject.SetActive(true);
			if (heroGear.TwoHand == true) {
		        ((Text)trnfPopupEquipInfo.Find("Item/TextHand").GetComponent<Text>()).text = Config.instance.Dic["A03_TXT_206"]; // 양손
			} else {
		        ((Text)trnfPopupEquipInfo.Find("Item/TextHand").GetComponent<Text>()).text = Config.instance.Dic["A03_TXT_205"]; // 한손
			}
		} else {
	        trnfPopupEquipInfo.Find("Item/TextHand").gameObject.SetActive(false);
	        trnfPopupEquipInfo.Find("Item/Image").gameObject.SetActive(false);
	        trnfPopupEquipInfo.Find("Item/TextWeapon").gameObject.SetActive(false);
		}

		// The flag is passed on unchanged; the two branches differ only in the last argument.
		if (bInven == true) {
			DisplayHeroGearImage(trnfPopupEquipInfo.Find("Item"), heroGear, true);
		} else {
			DisplayHeroGearImage(trnfPopupEquipInfo.Find("Item"), heroGear, false);
		}
	
		// Hex color fed with a text into the A03_TXT_211 format to mark a job or level requirement
		// that is not met, and the color a stat requirement switches to when unmet.
		var strColor1 = "FF0000"; //red


		// The job row is plain when CharacterId is 0 or equals m_character's id; any other id
		// wraps both label and value in the red format. The level row is plain when
		// RequiredHeroLevel is at most m_character.Level, so a level-30 character meets a
		// requirement of 30 but not 31.
		Transform trnfPopupItemOptCnd = trnfPopupEquipInfo.Find("TextOptionCnd");

        // 귀속
        if (heroGear.CharacterId == 0 || heroGear.CharacterId == m_character.CharacterId) {
            ((Text)trnfPopupItemOptCnd.Find("TextJob").GetComponent<Text>()).text = Config.instance.Dic["A03_TXT_057"]; // 착용직업
            ((Text)trnfPopupItemOptCnd.Find("TextJob/Text").GetComponent<Text>()).text = heroGear.CharacterName;
        } else {
            ((Text)trnfPopupItemOptCnd.Find("TextJob").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor1, Config.instance.Dic["A03_TXT_057"]); // 착용직업
            ((Text)trnfPopupItemOptCnd.Find("TextJob/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor1, heroGear.CharacterName);
        }
        // 요구레벨
        if (heroGear.RequiredHeroLevel <= m_character.Level) {
            ((Text)trnfPopupItemOptCnd.Find("TextLvl").GetComponent<Text>()).text = Config.instance.Dic["A03_TXT_058"]; // 요구레벨
            ((Text)trnfPopupItemOptCnd.Find("TextLvl/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel);
        } else {
            ((Text)trnfPopupItemOptCnd.Find("TextLvl").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor1, Config.instance.Dic["A03_TXT_058"]); // 요구레벨
            ((Text)trnfPopupItemOptCnd.Find("TextLvl/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor1, string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel));
        }


        // Both stat-requirement rows start hidden, and each positive requirement below shows one.
        // Without this reset, a row filled for a previous item would stay visible.
        trnfPopupItemOptCnd.Find("TextStat1").gameObject.SetActive(false);
        trnfPopupItemOptCnd.Find("TextStat2").gameObject.SetActive(false);
        
        // nStat counts the requirements already placed. The first positive one goes to TextStat1
        // and any later one to TextStat2, so Strength 10 and Intelligence 5 put Strength in
        // TextStat1 and Intelligence in TextStat2.
        int nStat = 0;
        if (heroGear.RequiredStrength > 0) {
            // White is the color for a met requirement and is the starting value for this row.
            var strColor2 = "FFFFFF";
            // The row turns red only when the requirement is strictly greater than the selected
            // play character's stat, so equal values stay white. GetAttrName gets id 1 here;
            // agility, intelligence and stamina use 2, 3 and 4.
            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength) {
                strColor2 = strColor1;
            }

            if (nStat == 0) {
                ((Text)trnfPopupItemOptCnd.Find("TextStat1").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(1));
                ((Text)trnfPopupItemOptCnd.Find("TextStat1/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredStrength);
                trnfPopupItemOptCnd.Find("TextStat1").gameObject.SetActive(true);
            } else {
                ((Text)trnfPopupItemOptCnd.Find("TextStat2").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(1));
                ((Text)trnfPopupItemOptCnd.Find("TextStat2/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredStrength);
                trnfPopupItemOptCnd.Find("TextStat2").gameObject.SetActive(true);
            }

            // Advancing nStat after placing a requirement sends the next positive requirement to
            // TextStat2.
            nStat++;            
        }
        if (heroGear.RequiredAgility > 0) {
            var strColor2 = "FFFFFF";
            // Same rule as strength, applied to CharacterAgility; a requirement equal to the
            // character's agility stays white.
            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility) {
                strColor2 = strColor1;
            }

            if (nStat == 0) {
                ((Text)trnfPopupItemOptCnd.Find("TextStat1").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(2));
                ((Text)trnfPopupItemOptCnd.Find("TextStat1/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredAgility);
                trnfPopupItemOptCnd.Find("TextStat1").gameObject.SetActive(true);
            } else {
                ((Text)trnfPopupItemOptCnd.Find("TextStat2").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(2));
                ((Text)trnfPopupItemOptCnd.Find("TextStat2/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredAgility);
                trnfPopupItemOptCnd.Find("TextStat2").gameObject.SetActive(true);
            }
            
            nStat++;            
        }
        if (heroGear.RequiredIntelligence > 0) {
            var strColor2 = "FFFFFF";
            // Same strict comparison, against CharacterIntelligence with attribute id 3.
            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence) {
                strColor2 = strColor1;
            }

            if (nStat == 0) {
                ((Text)trnfPopupItemOptCnd.Find("TextStat1").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(3));
                ((Text)trnfPopupItemOptCnd.Find("TextStat1/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredIntelligence);
                trnfPopupItemOptCnd.Find("TextStat1").gameObject.SetActive(true);
            } else {
                ((Text)trnfPopupItemOptCnd.Find("TextStat2").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(3));
                ((Text)trnfPopupItemOptCnd.Find("TextStat2/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredIntelligence);
                trnfPopupItemOptCnd.Find("TextStat2").gameObject.SetActive(true);
            }

            nStat++;            

        }
        if (heroGear.RequiredStamina > 0) {
            var strColor2 = "FFFFFF";
            // Same strict comparison, against CharacterStamina with attribute id 4.
            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina) {
                strColor2 = strColor1;
            }

            if (nStat == 0) {
                ((Text)trnfPopupItemOptCnd.Find("TextStat1").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(4));
                ((Text)trnfPopupItemOptCnd.Find("TextStat1/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredStamina);
                trnfPopupItemOptCnd.Find("TextStat1").gameObject.SetActive(true);
            } else {
                ((Text)trnfPopupItemOptCnd.Find("TextStat2").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_278"], strColor2, Config.instance.GetAttrName(4));
                ((Text)trnfPopupItemOptCnd.Find("TextStat2/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor2, heroGear.RequiredStamina);
                trnfPopupItemOptCnd.Find("TextStat2").gameObject.SetActive(true);
            }
        }

        // TextOption holds the base-stat labels TextOpt1 to TextOpt3, each with a child named Text
        // that receives the formatted value.
        Transform trnfPopupItemOpt = trnfPopupEquipInfo.Find("TextOption");
        // Three option labels are hidden, then numbering starts at TextOpt1 for each positive
        // stat. Only the first three positive stats take a label.
        for(int n=0; n<3; n++) {
            trnfPopupItemOpt.Find("TextOpt" + (n+1)).gameObject.SetActive(false);
        }
        // Starts at 1 because the labels are named TextOpt1 to TextOpt3. After each shown stat it
        // names the next free label.
        int nOpt = 1;
        // Strength, Agility and Stamina come first and need no nOpt check, because even if all
        // three are positive nOpt only reaches 4 after them.
        if (heroGear.Strength > 0) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(1);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.Strength));
            // nOpt advances only when a label is used, so a zero stat leaves no gap: Strength 0
            // and Agility 7 put Agility in TextOpt1.
            nOpt++;
        }
        if (heroGear.Agility > 0) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(2);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.Agility));
            nOpt++;
        }
        if (heroGear.Stamina > 0) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(4);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.Stamina));
            nOpt++;
        }
        // From here on, each stat also needs nOpt below 4, so later positive stats are skipped
        // once three labels are used. Example: Strength 5, Stamina 3 and MaxHp 40 fill TextOpt1 to
        // TextOpt3, and a positive PhysicalOffense is then not shown. Intelligence is checked
        // after Stamina, so the display order is not attribute-id order.
        if (heroGear.Intelligence > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(3);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.Intelligence));
            nOpt++;
        }
        if (heroGear.MaxHp > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(5);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(5, heroGear.MaxHp));
            nOpt++;
        }
        if (heroGear.MaxMp > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(6);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(6, heroGear.MaxMp));
            nOpt++;
        }
        if (heroGear.PhysicalOffense > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(7);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(7, heroGear.PhysicalOffense));
            nOpt++;
        }
        if (heroGear.MagicalOffense > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(8);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(8, heroGear.MagicalOffense));
            nOpt++;
        }
        if (heroGear.PhysicalDefense > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(9);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(9, heroGear.PhysicalDefense));
            nOpt++;
        }
        if (heroGear.MagicalDefense > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(10);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(10, heroGear.MagicalDefense));
            nOpt++;
        }
        if (heroGear.Accuracy > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(11);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(11, heroGear.Accuracy));
            nOpt++;
        }
        if (heroGear.Dodge > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(12);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(12, heroGear.Dodge));
            nOpt++;
        }
        if (heroGear.Critical > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(13);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.Critical));
            nOpt++;
        }
        if (heroGear.Block > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(14);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(14, heroGear.Block));
            nOpt++;
        }
        if (heroGear.AttackSpeed > 0 && nOpt < 4) {
            // Writes the attack speed value to the Unity console each time this row is shown.
            Debug.Log(heroGear.AttackSpeed);
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(15);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
            nOpt++;
        }
        if (heroGear.MoveSpeed > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(16);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(16, heroGear.MoveSpeed));
            nOpt++;
        }
        if (heroGear.PhysicalOffenseAmp > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(17);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(17, heroGear.PhysicalOffenseAmp));
            nOpt++;
        }
        if (heroGear.MagicalOffenseAmp > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(18);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(18, heroGear.MagicalOffenseAmp));
            nOpt++;
        }
        // Physical and magical defense amplification use attribute ids 29 and 30 and are checked
        // before HpAmp with id 19. The order of these checks decides which stats get the three
        // labels.
        if (heroGear.PhysicalDefenseAmp > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(29);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(29, heroGear.PhysicalDefenseAmp));
            nOpt++;
        }
        if (heroGear.MagicalDefenseAmp > 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(30);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(30, heroGear.MagicalDefenseAmp));
            nOpt++;
        }
        if (heroGear.HpAmp> 0 && nOpt < 4) {
            trnfPopupItemOpt.Find("TextOpt" + nOpt).gameObject.SetActive(true);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt).GetComponent<Text>()).text = Config.instance.GetAttrName(19);
            ((Text)trnfPopupItemOpt.Find("TextOpt" + nOpt + "/Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(19, heroGear.HpAmp));
            nOpt++;
        }

        // The variable is reused for the disassembly block. MagicPowderCount is formatted with
        // thousands grouping, so 12345 shows as 12,345 under a culture that groups with commas.
        trnfPopupItemOpt = trnfPopupEquipInfo.Find("TextDisassemble");
        ((Text)trnfPopupItemOpt.Find("Text").GetComponent<Text>()).text = heroGear.MagicPowderCount.ToString("#,##0");

		//착용 중인 장비 Option
		Transform trnfPopupOptContent = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        ((Text)trnfPopupOptContent.GetComponent<Text>()).text = Config.instance.Dic["A03_TXT_076"];
    	// childCount is read once, and every pass destroys the current first child.
    	// DestroyImmediate detaches it at once, so the next child moves to index 0. The loop
    	// therefore empties the comparison section of all children before rows are added again.
    	for (int nChildCnt=trnfPopupOptContent.childCount, i=0; i<nChildCnt ; ++i) {
    		DestroyImmediate(trnfPopupOptContent.GetChild(0).gameObject);
    	}

        // When bInven is false, the section keeps its header text, has no rows and stays in
        // whatever active state it already had.
        if (bInven == true) {
            // 인벤토리에서 장비패널 오픈시에는 착용중인 아이템 정보를 표시하고, 더 약하게 나온 부분은 빨간색으로 표기한다.
    		trnfPopupOptContent.gameObject.SetActive(true);

            // The candidate's own EquippedSlotId picks which equipped item it is compared with.
            int nEquippedSlotId = heroGear.EquippedSlotId;
            // A null result here is treated as an empty slot by the checks that follow.
            HeroGear heroGearEquipped = m_character.GetEquippedHeroGear(nEquippedSlotId);
            HeroGear heroGearEquipped2 = null;
			// Slots 2 and 4 are paired with slots 3 and 5. When the first slot of the pair is
			// empty and the second holds gear, the second is used. For example, an empty slot 4
			// with slot 5 filled compares against slot 5, and if both are filled slot 4 wins.
			if (nEquippedSlotId == 2 || nEquippedSlotId == 4) {
				heroGearEquipped2 = m_character.GetEquippedHeroGear(nEquippedSlotId + 1);

				if (heroGearEquipped == null && heroGearEquipped2 != null) {
					heroGearEquipped = heroGearEquipped2;
				}
			}

        	// With nothing to compare against, the comparison header and its divider ImageSplit1
        	// are hidden and no row is added.
        	if (heroGearEquipped == null) {
        		trnfPopupOptContent.gameObject.SetActive(false);
		        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(false);
        	} else {
        		// With gear to compare, the header and divider ImageSplit1 are shown, and rows are
        		// then appended under the header transform.
        		trnfPopupOptContent.gameObject.SetActive(true);
		        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(true);

				// Both colors go to every MakeTextOptRare call below. Each difference is new gear
				// minus equipped gear, so a positive value means the candidate is higher in that
				// stat.
				var strColor3 = "74E521";	//up
				var strColor4 = "FF0000";	//down
				// A row is added only when the difference is not exactly zero, so equal totals
				// give 0 and are skipped. The ids passed match the ones used with GetAttrName
				// elsewhere in this method for the same stats.
				float fTemp = heroGear.TotalStrength - heroGearEquipped.TotalStrength;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 1, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalAgility - heroGearEquipped.TotalAgility;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 2, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalIntelligence - heroGearEquipped.TotalIntelligence;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 3, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalStamina - heroGearEquipped.TotalStamina;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 4, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalMaxHp - heroGearEquipped.TotalMaxHp;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 5, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalMaxMp - heroGearEquipped.TotalMaxMp;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 6, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalPhysicalOffense - heroGearEquipped.TotalPhysicalOffense;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 7, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalMagicalOffense - heroGearEquipped.TotalMagicalOffense;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 8, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalPhysicalDefense - heroGearEquipped.TotalPhysicalDefense;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 9, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalMagicalDefense - heroGearEquipped.TotalMagicalDefense;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 10, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalAccuracy - heroGearEquipped.TotalAccuracy;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 11, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalDodge - heroGearEquipped.TotalDodge;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 12, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalCritical - heroGearEquipped.TotalCritical;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 13, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalBlock - heroGearEquipped.TotalBlock;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 14, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalAttackSpeed - heroGearEquipped.TotalAttackSpeed;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 15, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalMoveSpeed - heroGearEquipped.TotalMoveSpeed;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 16, fTemp, strColor3, strColor4);
				}
				// Amplification totals are scaled by 10000 before the zero check and the call. A
				// difference of 0.0250 minus 0.0100 becomes about 150.
				fTemp = (heroGear.TotalPhysicalOffenseAmp - heroGearEquipped.TotalPhysicalOffenseAmp) * 10000f;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 17, fTemp, strColor3, strColor4);
				}
				fTemp = (heroGear.TotalMagicalOffenseAmp - heroGearEquipped.TotalMagicalOffenseAmp) * 10000f;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 18, fTemp, strColor3, strColor4);
				}
				fTemp = (heroGear.TotalHpAmp - heroGearEquipped.TotalHpAmp) * 10000f;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 19, fTemp, strColor3, strColor4);
				}
				// MpAmp has no base-stat label above, but it is still compared here, with id 20.
				fTemp = (heroGear.TotalMpAmp - heroGearEquipped.TotalMpAmp) * 10000f;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 20, fTemp, strColor3, strColor4);
				}
				// Regeneration, per-hit, added damage, reduction and reflex differences are passed
				// unscaled, like the flat stats.
				fTemp = heroGear.TotalHpPerSecond - heroGearEquipped.TotalHpPerSecond;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 21, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalMpPerSecond - heroGearEquipped.TotalMpPerSecond;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 22, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalHpPerHit - heroGearEquipped.TotalHpPerHit;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 23, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalMpPerHit - heroGearEquipped.TotalMpPerHit;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 24, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalAddDamage - heroGearEquipped.TotalAddDamage;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 25, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalDamageReduction - heroGearEquipped.TotalDamageReduction;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 26, fTemp, strColor3, strColor4);
				}
				fTemp = heroGear.TotalOptDamageReflex - heroGearEquipped.TotalOptDamageReflex;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 27, fTemp, strColor3, strColor4);
				}
				// The all-stat difference uses id 28.
				fTemp = heroGear.TotalAllStat - heroGearEquipped.TotalAllStat;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 28, fTemp, strColor3, strColor4);
				}
				// Defense amplification totals use the same 10000 scaling as the offense and HP
				// amplification rows.
				fTemp = (heroGear.TotalPhysicalDefenseAmp - heroGearEquipped.TotalPhysicalDefenseAmp) * 10000f;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 29, fTemp, strColor3, strColor4);
				}
				fTemp = (heroGear.TotalMagicalDefenseAmp - heroGearEquipped.TotalMagicalDefenseAmp) * 10000f;
				if (fTemp != 0.0f) {
					MakeTextOptRare(trnfPopupOptContent, 30, fTemp, strColor3, strColor4);
				}
			}
        } 

        //기본옵션
        Transform trnfPopupOptRare = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        ((Text)trnfPopupOptRare.GetComponent<Text>()).text = Config.instance.Dic["A03_TXT_109"];
        // The loop runs from the last child down to index 1 and stops there. Child 0 survives,
        // while every row MakeTextOptRare added on the previous call is destroyed. TextNo is
        // looked up afterwards, so it has to be that surviving first child.
        int nChildCnt1 = trnfPopupOptRare.childCount;
        for(int i=nChildCnt1-1; 0 < i; --i) {
            Transform trnf = trnfPopupOptRare.GetChild(i);
            DestroyImmediate(trnf.gameObject);
        }
        // TextNo starts hidden and is re-shown at the end only if no option row was added.
        trnfPopupOptRare.Find("TextNo").gameObject.SetActive(false);

		// Rare options are listed only when positive. Both colors are white, so no up or down
		// coloring applies here, and values are passed as stored, without the 10000 scaling used
		// in the comparison.
		if (heroGear.OptStrength > 0) {
			MakeTextOptRare(trnfPopupOptRare, 1, heroGear.OptStrength, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptAgility > 0) {
			MakeTextOptRare(trnfPopupOptRare, 2, heroGear.OptAgility, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptIntelligence > 0) {
			MakeTextOptRare(trnfPopupOptRare, 3, heroGear.OptIntelligence, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptStamina > 0) {
			MakeTextOptRare(trnfPopupOptRare, 4, heroGear.OptStamina, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMaxHp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 5, heroGear.OptMaxHp, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMaxMp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 6, heroGear.OptMaxMp, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptPhysicalOffense > 0) {
			MakeTextOptRare(trnfPopupOptRare, 7, heroGear.OptPhysicalOffense, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMagicalOffense > 0) {
			MakeTextOptRare(trnfPopupOptRare, 8, heroGear.OptMagicalOffense, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptPhysicalDefense > 0) {
			MakeTextOptRare(trnfPopupOptRare, 9, heroGear.OptPhysicalDefense, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMagicalDefense > 0) {
			MakeTextOptRare(trnfPopupOptRare, 10, heroGear.OptMagicalDefense, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptAccuracy > 0) {
			MakeTextOptRare(trnfPopupOptRare, 11, heroGear.OptAccuracy, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptDodge > 0) {
			MakeTextOptRare(trnfPopupOptRare, 12, heroGear.OptDodge, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptCritical > 0) {
			MakeTextOptRare(trnfPopupOptRare, 13, heroGear.OptCritical, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptBlock > 0) {
			MakeTextOptRare(trnfPopupOptRare, 14, heroGear.OptBlock, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptAttackSpeed > 0.0f) {
			//공격속도
			MakeTextOptRare(trnfPopupOptRare, 15, heroGear.OptAttackSpeed, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMoveSpeed > 0.0f) {
			//이동속도
			MakeTextOptRare(trnfPopupOptRare, 16, heroGear.OptMoveSpeed, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptPhysicalOffenseAmp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 17, heroGear.OptPhysicalOffenseAmp, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMagicalOffenseAmp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 18, heroGear.OptMagicalOffenseAmp, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptHpAmp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 19, heroGear.OptHpAmp, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMpAmp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 20, heroGear.OptMpAmp, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptHpPerSecond > 0) {
			MakeTextOptRare(trnfPopupOptRare, 21, heroGear.OptHpPerSecond, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMpPerSecond > 0) {
			MakeTextOptRare(trnfPopupOptRare, 22, heroGear.OptMpPerSecond, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptHpPerHit > 0) {
			MakeTextOptRare(trnfPopupOptRare, 23, heroGear.OptHpPerHit, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMpPerHit > 0) {
			MakeTextOptRare(trnfPopupOptRare, 24, heroGear.OptMpPerHit, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptAddDamage > 0) {
			MakeTextOptRare(trnfPopupOptRare, 25, heroGear.OptAddDamage, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptDamageReduction > 0) {
			MakeTextOptRare(trnfPopupOptRare, 26, heroGear.OptDamageReduction, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptDamageReflex > 0) {
			MakeTextOptRare(trnfPopupOptRare, 27, heroGear.OptDamageReflex, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptAllStat > 0) {
			MakeTextOptRare(trnfPopupOptRare, 28, heroGear.OptAllStat, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptPhysicalDefenseAmp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 29, heroGear.OptPhysicalDefenseAmp, "FFFFFF", "FFFFFF");
		}
		if (heroGear.OptMagicalDefenseAmp > 0) {
			MakeTextOptRare(trnfPopupOptRare, 30, heroGear.OptMagicalDefenseAmp, "FFFFFF", "FFFFFF");
		}
		// The threshold of 2 counts the one permanent child kept by the clean-up loop besides the
		// rows MakeTextOptRare adds. A single option row makes the count 2 and hides the "none"
		// label. If the prefab's fixed children change, this count must change with them.
		if (trnfPopupOptRare.childCount < 2) {
			trnfPopupOptRare.Find("TextNo").gameObject.SetActive(true);
		}

        //강화옵션
        Transform trnfPopupOptAttrEnhance = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionAttr");
        
		
        // The attribute-enchant section shows only when attrEnchantEnabled is set on the gear;
        // otherwise the section and its divider ImageSplit2 are hidden.
        if (heroGear.attrEnchantEnabled) {
            // The maximum enchant level comes from the GradeList entry whose GradeId equals the
            // gear's Grade. A grade missing from the list yields null and the property read
            // throws, so every enchantable gear grade must be listed.
            int nEnchantMax = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;

            ((Text)trnfPopupOptAttrEnhance.GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nEnchantMax);       // 강화 {0}/{1}
            // The header text comes from A03_TXT_138 with the current level and the grade maximum
            // as its two arguments.
            trnfPopupOptAttrEnhance.gameObject.SetActive(true);
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit2").gameObject.SetActive(true);
            // At level 0, the TextNo placeholder is shown and both rows TextAttr0 and TextAttr1
            // are hidden.
            if (heroGear.AttrEnchantLevel == 0) {
                trnfPopupOptAttrEnhance.Find("TextNo").gameObject.SetActive(true);
                for (int i=0; i<2; ++i) {
                    trnfPopupOptAttrEnhance.Find("TextAttr" + i).gameObject.SetActive(false);
                }
            } else {
                trnfPopupOptAttrEnhance.Find("TextNo").gameObject.SetActive(false);
                
                // Only the first two entries of this list are shown, and a row with no matching
                // entry is hidden. With one entry, TextAttr0 is filled and TextAttr1 is hidden.
                List<GearAttrEnchantLevelAttr> gearAttrEnchantLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList();
                for (int i=0; i<2; ++i) {
                    if (i < gearAttrEnchantLevelAttrList.Count) {
                        Transform trnfPopupOptAttrEnhanceOpt = trnfPopupOptAttrEnhance.Find("TextAttr" + i);
                        // The icon name is elem_ followed by the gear type's
                        // AttrEnchantMaterialItemId modulo 100, since % binds tighter than string
                        // concatenation; an id of 12345 gives elem_45. The gear type must exist in
                        // GearTypeList, or the lookup yields null.
                        trnfPopupOptAttrEnhanceOpt.gameObject.SetActive(true);
                        ((Text)trnfPopupOptAttrEnhanceOpt.GetComponent<Text>()).text = Config.instance.GetAttrName(gearAttrEnchantLevelAttrList[i].AttrId);
                        ((Image)trnfPopupOptAttrEnhanceOpt.Find("Image").GetComponent<Image>()).sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + Config.instance.GearTypeList.Find(a => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
                        ((Text)trnfPopupOptAttrEnhanceOpt.Find("Text").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(gearAttrEnchantLevelAttrList[i].AttrId, gearAttrEnchantLevelAttrList[i].Value));
                    } else {
                        trnfPopupOptAttrEnhance.Find("TextAttr" + i).gameObject.SetActive(false);
                    }
                }
            }
        } else {
            trnfPopupOptAttrEnhance.gameObject.SetActive(false);
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit2").gameObject.SetActive(false);
        }

        //보석옵션
        Transform trnfPopupOptPiercing = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionPiercing");
        // Grade is looked up again for the rune check. Because && short-circuits, grade is read
        // only when the gear itself has RuneEnchantEnabled set, and in that case the grade must
        // exist in GradeList.
        Grade grade = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade);
        if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled) {
            trnfPopupOptPiercing.gameObject.SetActive(true);
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit3").gameObject.SetActive(true);
            trnfPopupOptPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];

            // One row per rune defined for this gear type, named TextP0, TextP1 and so on. The
            // prefab needs as many TextP rows as the longest list. Rows beyond this list's count
            // are hidden here, so a row shown for an earlier item with more runes does not stay
            // visible.
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);

            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit3").gameObject.SetActive(true);
            trnfPopupOptPiercing.gameObject.SetActive(true);

            // Rows are matched by the TextP name prefix, so children with other names keep their
            // current state.
            for (int i = 0; i < trnfPopupOptPiercing.childCount; ++i)
            {
                if (trnfPopupOptPiercing.GetChild(i).name.StartsWith("TextP"))
                {
                    trnfPopupOptPiercing.GetChild(i).gameObject.SetActive(false);
                }
            }

            // Rows are filled by index, TextP0 for listRune[0] and so on, in the order FindAll
            // returns from GearTypeRuneList.
            for (int i = 0; i < listRune.Count; ++i)
            {
                // A row named TextP plus the index must exist; otherwise Find returns null and
                // activating it throws.
                Transform trnfPopupOptPiercingOpt = trnfPopupOptPiercing.Find("TextP" + i);
                trnfPopupOptPiercingOpt.gameObject.SetActive(true);

                // 보유하고 있는 룬정보
                var heroGearRune = heroGear.HeroGearRuneList.Find(a => a.RuneId == listRune[i].RuneId);

                //최대 수치
                if (heroGearRune != null)
                {
                    // The gear holds this rune, so the label and current value come from the owned
                    // rune's AttrId and Value. The icon comes from the GearRuneList entry with the
                    // same RuneId, named socket_ plus MaterialItemId modulo 100.
                    trnfPopupOptPiercingOpt.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
                    GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == heroGearRune.RuneId);
                    ((Image)trnfPopupOptPiercingOpt.Find("Image").GetComponent<Image>()).sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
                    ((Text)trnfPopupOptPiercingOpt.Find("Text").GetComponent<Text>()).text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);
                    
                    // The cap is looked up by gear id, grade and rune id together. When no setting
                    // matches, or when MaxValue is 0 or below, TextMax shows the A05_TXT_236 text
                    // instead of the formatted maximum. A MaxValue of 0 first writes the formatted
                    // cap and then replaces it.
                    GearRuneEnchantSetting setting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
                    if (setting != null)
                    {
                        ((Text)trnfPopupOptPiercingOpt.Find("TextMax").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, setting.MaxValue));
                        if (setting.MaxValue <= 0.0f)
                        {
                            ((Text)trnfPopupOptPiercingOpt.Find("TextMax").GetComponent<Text>()).text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        ((Text)trnfPopupOptPiercingOpt.Find("TextMax").GetComponent<Text>()).text = Config.instance.Dic["A05_TXT_236"];

                    }
                }
                else
                {
                    // The gear lacks this rune, so the attribute and icon come from the
                    // GearRuneList definition and the current value shows as 0. The cap follows
                    // the same setting rule as for owned runes.
                    GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == listRune[i].RuneId);
                    trnfPopupOptPiercingOpt.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);
                    ((Image)trnfPopupOptPiercingOpt.Find("Image").GetComponent<Image>()).sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
                    ((Text)trnfPopupOptPiercingOpt.Find("Text").GetComponent<Text>()).text = "0";

                    GearRuneEnchantSetting setting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);
                    if (setting != null)
                    {
                        ((Text)trnfPopupOptPiercingOpt.Find("TextMax").GetComponent<Text>()).text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gearRune.AttrId, setting.MaxValue));
                        if (setting.MaxValue <= 0.0f)
                        {
                            ((Text)trnfPopupOptPiercingOpt.Find("TextMax").GetComponent<Text>()).text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        ((Text)trnfPopupOptPiercingOpt.Find("TextMax").GetComponent<Text>()).text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
            }
        } else {
            // When runes are disabled on the gear or on its grade, the section and its divider
            // ImageSplit3 are hidden.
            trnfPopupOptPiercing.gameObject.SetActive(false);
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit3").gameObject.SetActive(false);
        }

        //축복간질
		Transform trnfPopupOptBless = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionBless");
		// The header text is set even when the section is hidden just after.
		trnfPopupOptBless.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];

        // The five bless values are summed, and a sum of 0 hides the bless section and its divider
        // ImageSplit4.
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical == 0) {
    		trnfPopupOptBless.gameObject.SetActive(false);
	        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(false);
        } else {
    		trnfPopupOptBless.gameObject.SetActive(true);
	        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(true);

			// Only one bless row exists, so the first positive value in the order Strength,
			// Agility, Stamina, Intelligence, Critical is shown and any later one is not. For
			// example, BlessAgility 3 with BlessCritical 2 shows only agility.
			if (heroGear.BlessStrength > 0) {
				trnfPopupOptBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(1);
				trnfPopupOptBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.BlessStrength));
			} else if (heroGear.BlessAgility > 0) {
				trnfPopupOptBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(2);
				trnfPopupOptBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.BlessAgility));
			} else if (heroGear.BlessStamina > 0) {
				trnfPopupOptBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(4);
				trnfPopupOptBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.BlessStamina));
			} else if (heroGear.BlessIntelligence > 0) {
				trnfPopupOptBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(3);
				trnfPopupOptBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.BlessIntelligence));
			} else if (heroGear.BlessCritical > 0) {
				trnfPopupOptBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(13);
				trnfPopupOptBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.BlessCritical));
			}
		}

        //무기종류
        ((Text)trnfPopupEquipInfo.Find("Item/TextWeapon").GetComponent<Text>()).text = heroGear.GearTypeName;
    }

}
