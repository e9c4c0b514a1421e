/*
 * Builds every section of the equipment info panel under _panelEquipmentInfo from one HeroGear,
 * top to bottom: header texts, class and level requirement, stat requirement rows, up to three
 * base stat rows, a stat-difference list, rare options, attribute enchant, rune sockets and
 * blessing. The requirement checks read the _character field and
 * Config.instance.SelectedPlayCharacter. Localized strings, grade, gear type and rune tables all
 * come from Config.instance. List rows in the difference and rare sections are produced through
 * MakeTextOptRare, each given an attribute id, a value and two colors. Locals such as trnfSection
 * and nRow are reused from one section to the next, so their reassignment points matter when
 * sections are reordered.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public partial class PopupGachaShopControl : MonoBehaviour {

    /// <summary>
    /// Fills the equipment info panel for one gear item. bInven true means the item is in the
    /// inventory: the image is drawn in inventory mode and a stat-difference list against the
    /// currently equipped gear is built. Every section either sets or hides its own widgets, so the
    /// panel can be refilled for another item without stale rows, provided each section keeps
    /// resetting what it may have shown before.
    /// </summary>
    private void DisplayHeroGear(HeroGear heroGear, bool bInven)
    {
        // Every widget below is reached by a path string relative to this panel. Unity's
        // Transform.Find returns null for a path that does not exist, and the chained GetComponent
        // call then throws, so these strings must match the prefab hierarchy exactly.
        Transform trnfImageEqmt = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        trnfImageEqmt.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
        // The custom format "#,##0" drops decimals and groups digits with the current culture's
        // separator. For example, 1234567 becomes "1,234,567".
        trnfImageEqmt.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString("#,##0");
        // The format string under A03_TXT_051 receives three arguments in this order: item color,
        // tier and grade name. Its placeholders must follow that order.
        trnfImageEqmt.Find("Item/TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

        // Gear types below 200 get the hand and weapon-type rows. All other types hide those rows.
        // The weapon text is filled only at the end of the method, and it is hidden here for
        // non-weapons.
        if (heroGear.GearType < 200)
        {
            // These rows are switched back on here because an earlier call for gear of type 200 or
            // more may have left them hidden.
            trnfImageEqmt.Find("Item/TextHand").gameObject.SetActive(true);
            trnfImageEqmt.Find("Item/Image").gameObject.SetActive(true);
            trnfImageEqmt.Find("Item/TextWeapon").gameObject.SetActive(true);
            // Only the hand label is chosen here, from one of two localized strings picked by
            // TwoHand.
            if (heroGear.TwoHand) trnfImageEqmt.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
            else trnfImageEqmt.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
        }
        else
        {
            // Hiding the three rows is the only change for these types. The hand text keeps
            // whatever it last held, but it is not visible.
            trnfImageEqmt.Find("Item/TextHand").gameObject.SetActive(false);
            trnfImageEqmt.Find("Item/Image").gameObject.SetActive(false);
            trnfImageEqmt.Find("Item/TextWeapon").gameObject.SetActive(false);
        }

        // The inventory flag is forwarded unchanged as the third argument, together with the Item
        // transform that holds the image.
        if (bInven) this.DisplayHeroGearImage(trnfImageEqmt.Find("Item"), heroGear, true);
        else this.DisplayHeroGearImage(trnfImageEqmt.Find("Item"), heroGear, false);

        // This color is shared by the class and level warnings only. The stat requirement rows
        // below pick their own color per row.
        string HTMLColor = "FF0000";
        // trnfSection points at the requirement block first. It is reassigned to the TextOption
        // block before the base stat rows.
        Transform trnfSection = trnfImageEqmt.Find("TextOptionCnd");

        // A CharacterId of 0 means the gear is usable by any class. Otherwise it must match the
        // viewed character, or the class requirement is colored red through A03_TXT_211.
        if (heroGear.CharacterId == 0 || heroGear.CharacterId == this._character.CharacterId)
        {
            // Both the label and its value are rewritten in each branch, so red text left from a
            // previously shown item is replaced.
            trnfSection.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
            trnfSection.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
        }
        else
        {
            trnfSection.Find("TextJob").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, Config.instance.Dic["A03_TXT_057"]);
            trnfSection.Find("TextJob/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, heroGear.CharacterName);
        }

        // The level requirement turns red only when it is above the character's level. An equal
        // level passes.
        if (heroGear.RequiredHeroLevel <= this._character.Level)
        {
            // As with the class row, label and value are both set in either branch.
            trnfSection.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
            // The level number is passed through the A03_TXT_059 format before display, so the row
            // shows that format's text, not the bare number.
            trnfSection.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel);
        }
        else
        {
            trnfSection.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, Config.instance.Dic["A03_TXT_058"]);
            // The formats nest here. The level is first formatted by A03_TXT_059, and that result
            // is then wrapped in A03_TXT_211 with the red color.
            trnfSection.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel));
        }

        // Both requirement rows start hidden, and only stats with a nonzero requirement fill them,
        // in this order: strength, agility, intelligence, stamina. nRow counts the filled rows.
        // There are only two rows, so a third nonzero requirement overwrites TextStat2.
        trnfSection.Find("TextStat1").gameObject.SetActive(false);
        trnfSection.Find("TextStat2").gameObject.SetActive(false);

        // nRow only decides which of the two rows a requirement lands in: TextStat1 while it is 0,
        // TextStat2 afterwards. For example, requirements of strength 0, agility 15 and
        // intelligence 20 put agility in TextStat1 and intelligence in TextStat2.
        int nRow = 0;
        // A requirement of zero or less adds no row at all.
        if (heroGear.RequiredStrength > 0)
        {
            // The row color starts white and is used for both the attribute name and the number,
            // so the whole row turns red together.
            string sColor = "FFFFFF";
            // These checks compare against Config.instance.SelectedPlayCharacter, while the class
            // and level checks above use this._character. The two can differ.
            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
                sColor = "FF0000";

            // The first filled requirement always goes to TextStat1. Each later one goes to
            // TextStat2.
            if (nRow == 0)
            {
                // A03_TXT_278 receives the color and then the attribute name. GetAttrName(1) is
                // the same attribute id this method pairs with strength elsewhere.
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(1));
                // The required amount is put into A03_TXT_211 as the raw number, not passed
                // through FormatAttributeValue as the base stat rows are.
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStrength);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(1));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStrength);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            // Incremented only after a row is written, so the next requirement sees whether
            // TextStat1 is already taken.
            nRow++;
        }

        // Agility follows the same pattern with attribute id 2, compared with the selected play
        // character's agility.
        if (heroGear.RequiredAgility > 0)
        {
            string sColor = "FFFFFF";
            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
                sColor = "FF0000";

            if (nRow == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(2));
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredAgility);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(2));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredAgility);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            // After this point nRow is 0, 1 or 2, and any nonzero value sends the next requirement
            // to TextStat2.
            nRow++;
        }

        // Intelligence uses attribute id 3 and the selected play character's intelligence.
        if (heroGear.RequiredIntelligence > 0)
        {
            string sColor = "FFFFFF";
            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
                sColor = "FF0000";

            if (nRow == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(3));
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredIntelligence);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(3));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredIntelligence);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            // Incremented so that stamina, if also required, goes to TextStat2.
            nRow++;
        }

        // Stamina is the last requirement checked, so its block does not advance nRow.
        if (heroGear.RequiredStamina > 0)
        {
            // Each requirement block declares its own sColor, so one red row does not carry its
            // color over to the next.
            string sColor = "FFFFFF";
            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
                sColor = "FF0000";

            if (nRow == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(4));
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStamina);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(4));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStamina);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
        }

        // From here trnfSection refers to the base stat block. The requirement block is not
        // touched again.
        trnfSection = trnfImageEqmt.Find("TextOption");
        // The three base-stat rows start hidden. nRow is 1-based because the rows are named
        // TextOpt1 to TextOpt3. Positive stats after the third are not shown.
        for (int i = 0; i < 3; i++) trnfSection.Find("TextOpt" + (i + 1)).gameObject.SetActive(false);
        // nRow now names the next free row. When it reaches 4, all three rows TextOpt1 to TextOpt3
        // are in use.
        nRow = 1;

        // Strength, agility and stamina are checked without the nRow < 4 guard. As the first three
        // candidates they can raise nRow to at most 4, so none of them can reach a fourth row.
        if (heroGear.Strength > 0)
        {
            // The row name is built from nRow, for example "TextOpt2" when one row is already
            // filled.
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(1);
            // The number is first formatted by FormatAttributeValue for attribute id 1, then
            // wrapped by A03_TXT_207. All base stat rows use this same pair of calls.
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.Strength));
            nRow++;
        }

        // Agility (id 2) is placed in the next free row, whichever that is.
        if (heroGear.Agility > 0)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(2);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.Agility));
            nRow++;
        }

        // Stamina (id 4) is checked before intelligence (id 3). Gear with positive strength,
        // agility, stamina and intelligence therefore shows the first three, and intelligence is
        // left out.
        if (heroGear.Stamina > 0)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(4);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.Stamina));
            nRow++;
        }

        // From this candidate on, each check carries nRow < 4, so once three rows are filled the
        // remaining positive stats are skipped in this section.
        if (heroGear.Intelligence > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(3);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.Intelligence));
            nRow++;
        }

        // Max HP uses attribute id 5 and keeps the same row pattern.
        if (heroGear.MaxHp > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(5);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(5, heroGear.MaxHp));
            nRow++;
        }

        // Max MP uses attribute id 6.
        if (heroGear.MaxMp > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(6);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(6, heroGear.MaxMp));
            nRow++;
        }

        // Physical and magical offense use ids 7 and 8.
        if (heroGear.PhysicalOffense > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(7);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(7, heroGear.PhysicalOffense));
            nRow++;
        }

        if (heroGear.MagicalOffense > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(8);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(8, heroGear.MagicalOffense));
            nRow++;
        }

        // Physical and magical defense use ids 9 and 10.
        if (heroGear.PhysicalDefense > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(9);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(9, heroGear.PhysicalDefense));
            nRow++;
        }

        if (heroGear.MagicalDefense > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(10);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(10, heroGear.MagicalDefense));
            nRow++;
        }

        // Accuracy, dodge, critical and block follow with ids 11 to 14.
        if (heroGear.Accuracy > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(11);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(11, heroGear.Accuracy));
            nRow++;
        }

        if (heroGear.Dodge > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(12);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(12, heroGear.Dodge));
            nRow++;
        }

        if (heroGear.Critical > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(13);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.Critical));
            nRow++;
        }

        if (heroGear.Block > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(14);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(14, heroGear.Block));
            nRow++;
        }

        // Attack speed is compared with the float literal 0f rather than the integer 0 used for
        // the stats above.
        if (heroGear.AttackSpeed > 0f && nRow < 4)
        {
            // Writes the raw attack speed to the Unity console each time this row is filled.
            Debug.Log(heroGear.AttackSpeed);
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(15);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
            nRow++;
        }

        // Move speed uses id 16 and the same 0f comparison.
        if (heroGear.MoveSpeed > 0f && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(16);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(16, heroGear.MoveSpeed));
            nRow++;
        }

        // In this base section the amp value goes to FormatAttributeValue exactly as stored on the
        // gear, with no scaling.
        if (heroGear.PhysicalOffenseAmp > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(17);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(17, heroGear.PhysicalOffenseAmp));
            nRow++;
        }

        // Magical offense amp uses id 18.
        if (heroGear.MagicalOffenseAmp > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(18);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(18, heroGear.MagicalOffenseAmp));
            nRow++;
        }

        if (heroGear.PhysicalDefenseAmp > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            // The defense amps use attribute ids 29 and 30, not the next ids in sequence, and they
            // are checked before HpAmp (id 19). The display order follows this code, not the id
            // order.
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(29);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(29, heroGear.PhysicalDefenseAmp));
            nRow++;
        }

        if (heroGear.MagicalDefenseAmp > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(30);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(30, heroGear.MagicalDefenseAmp));
            nRow++;
        }

        // HpAmp is the last candidate in this section, and no MpAmp row is offered here.
        if (heroGear.HpAmp > 0 && nRow < 4)
        {
            trnfSection.Find("TextOpt" + nRow).gameObject.SetActive(true);
            trnfSection.Find("TextOpt" + nRow).GetComponent<Text>().text = Config.instance.GetAttrName(19);
            trnfSection.Find("TextOpt" + nRow + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(19, heroGear.HpAmp));
            nRow++;
        }

        // The disassembly reward is shown with thousands separators, for example 12345 as
        // "12,345".
        trnfImageEqmt.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,##0");

        // The scroll view content holds, in turn, the difference list, rare options, attribute
        // enchant, rune sockets and blessing sections. Most of them have an ImageSplit divider
        // that is toggled together with them.
        Transform trnfTextOptionChng = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        // The header text is set before the inventory check, so it is written whether or not the
        // list is built.
        trnfTextOptionChng.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];

        // Always removes child 0, not child j, because DestroyImmediate detaches the child at once
        // and the rest shift down. The count is captured first for the same reason. Every child
        // goes, so this list is rebuilt from scratch on each call.
        for (int i = trnfTextOptionChng.childCount, j = 0; j < i; j++) UnityEngine.Object.DestroyImmediate(trnfTextOptionChng.GetChild(0).gameObject);

        // When bInven is false this block is skipped, so the header and ImageSplit1 keep whatever
        // active state they already had, and only their children were cleared above.
        if (bInven)
        {
            // Turned on first. The branches below may hide it again when there is nothing to
            // compare against.
            trnfTextOptionChng.gameObject.SetActive(true);
            // The inventory item's EquippedSlotId chooses which of the character's equipped items
            // it is compared with.
            int equippedSlotId = heroGear.EquippedSlotId;
            // A null result means nothing is equipped in that slot, which the null check below
            // handles.
            HeroGear equippedHeroGear = this._character.GetEquippedHeroGear(equippedSlotId);
            HeroGear equippedHeroGear2 = null;

            // For slots 2 and 4, the comparison also looks at the next slot (3 or 5). When the
            // matching slot is empty but the paired one is filled, that paired item becomes the
            // comparison target, so the difference list still appears.
            if (equippedSlotId == 2 || equippedSlotId == 4)
            {
                // For example, for slot 4 this reads slot 5. If slots 4 and 5 both hold items, the
                // slot 4 item stays the comparison target, and equippedHeroGear2 is not read
                // again.
                equippedHeroGear2 = this._character.GetEquippedHeroGear(equippedSlotId + 1);
                if (equippedHeroGear == null && equippedHeroGear2 != null) equippedHeroGear = equippedHeroGear2;
            }

            // With nothing equipped in the slot, and in its pair, there is nothing to compare
            // against, so the difference list and its divider are hidden and no rows are built.
            if (equippedHeroGear == null)
            {
                // The header and its divider are hidden together, so no empty list heading is left
                // visible.
                trnfTextOptionChng.gameObject.SetActive(false);
                this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(false);
            }
            else
            {
                // Both are shown again here because a previous item with no comparison target may
                // have hidden them.
                trnfTextOptionChng.gameObject.SetActive(true);
                this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(true);

                // Green-toned and red hex colors, both handed to MakeTextOptRare for it to choose
                // by sign.
                string increaseHTMLColor = "74E521";
                string decreaseHTMLColor = "FF0000";
                // Each difference is the shown item's total minus the equipped item's total, so a
                // positive value means the shown item is higher. For example, totals of 30 and 25
                // give 5.
                float fDiff = heroGear.TotalStrength - equippedHeroGear.TotalStrength;
                // A zero difference adds no row, so only stats that change appear. Positive values
                // use the increase color and negative ones the decrease color, as picked inside
                // MakeTextOptRare.
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 1, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // The attribute ids passed here match those of the base stat rows: 2 agility, 3
                // intelligence, 4 stamina.
                fDiff = heroGear.TotalAgility - equippedHeroGear.TotalAgility;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 2, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalIntelligence - equippedHeroGear.TotalIntelligence;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 3, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalStamina - equippedHeroGear.TotalStamina;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 4, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // Max HP and max MP differences use ids 5 and 6.
                fDiff = heroGear.TotalMaxHp - equippedHeroGear.TotalMaxHp;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 5, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalMaxMp - equippedHeroGear.TotalMaxMp;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 6, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // Offense and defense differences use ids 7 to 10, with the same order as the base
                // stat rows.
                fDiff = heroGear.TotalPhysicalOffense - equippedHeroGear.TotalPhysicalOffense;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 7, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalMagicalOffense - equippedHeroGear.TotalMagicalOffense;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 8, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalPhysicalDefense - equippedHeroGear.TotalPhysicalDefense;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 9, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalMagicalDefense - equippedHeroGear.TotalMagicalDefense;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 10, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // Accuracy, dodge, critical and block differences use ids 11 to 14.
                fDiff = heroGear.TotalAccuracy - equippedHeroGear.TotalAccuracy;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 11, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalDodge - equippedHeroGear.TotalDodge;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 12, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalCritical - equippedHeroGear.TotalCritical;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 13, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalBlock - equippedHeroGear.TotalBlock;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 14, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // Speed differences are ids 15 and 16 and are passed unscaled.
                fDiff = heroGear.TotalAttackSpeed - equippedHeroGear.TotalAttackSpeed;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 15, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalMoveSpeed - equippedHeroGear.TotalMoveSpeed;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 16, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // The Amp totals are scaled by 10000 before being passed, so the same formatter
                // for attribute ids 17 to 20, 29 and 30 gets the same units as the rare option
                // values below, which are passed unscaled. For example, a difference of 0.05
                // becomes 500. Keep this scaling in step with how the Opt*Amp fields are stored.
                fDiff = (heroGear.TotalPhysicalOffenseAmp - equippedHeroGear.TotalPhysicalOffenseAmp) * 10000f;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 17, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = (heroGear.TotalMagicalOffenseAmp - equippedHeroGear.TotalMagicalOffenseAmp) * 10000f;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 18, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = (heroGear.TotalHpAmp - equippedHeroGear.TotalHpAmp) * 10000f;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 19, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = (heroGear.TotalMpAmp - equippedHeroGear.TotalMpAmp) * 10000f;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 20, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // From id 21 on, differences are passed without scaling, like ids 1 to 16.
                fDiff = heroGear.TotalHpPerSecond - equippedHeroGear.TotalHpPerSecond;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 21, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalMpPerSecond - equippedHeroGear.TotalMpPerSecond;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 22, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalHpPerHit - equippedHeroGear.TotalHpPerHit;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 23, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalMpPerHit - equippedHeroGear.TotalMpPerHit;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 24, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // Additional damage, damage reduction and reflex use ids 25 to 27. Reflex reads
                // the TotalOptDamageReflex total.
                fDiff = heroGear.TotalAddDamage - equippedHeroGear.TotalAddDamage;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 25, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalDamageReduction - equippedHeroGear.TotalDamageReduction;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 26, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = heroGear.TotalOptDamageReflex - equippedHeroGear.TotalOptDamageReflex;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 27, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // The all-stat difference uses id 28.
                fDiff = heroGear.TotalAllStat - equippedHeroGear.TotalAllStat;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 28, fDiff, increaseHTMLColor, decreaseHTMLColor);
                // The defense amps, ids 29 and 30, get the same 10000 scaling as the other amp
                // differences.
                fDiff = (heroGear.TotalPhysicalDefenseAmp - equippedHeroGear.TotalPhysicalDefenseAmp) * 10000f;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 29, fDiff, increaseHTMLColor, decreaseHTMLColor);
                fDiff = (heroGear.TotalMagicalDefenseAmp - equippedHeroGear.TotalMagicalDefenseAmp) * 10000f;
                if (fDiff != 0f) MakeTextOptRare(trnfTextOptionChng, 30, fDiff, increaseHTMLColor, decreaseHTMLColor);
            }
        }

        // The rare options header text is set on every call, whatever the item and the inventory
        // flag.
        Transform trnfTextOptionRare = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        trnfTextOptionRare.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];

        // The count is read once before the loop, so destroying children does not change the loop
        // bounds.
        int nChildCount = trnfTextOptionRare.childCount;
        // Runs down to index 1 and stops before 0, so the first child survives. Counting from the
        // end avoids index shift while destroying. The surviving first child must be the
        // template-like row, since TextNo is looked up right after.
        for (int k = nChildCount - 1; k > 0; k--)
        {
            Transform child = trnfTextOptionRare.GetChild(k);
            UnityEngine.Object.DestroyImmediate(child.gameObject);
        }
        // TextNo is hidden first and shown again at the end only if no rare option row was added.
        trnfTextOptionRare.Find("TextNo").gameObject.SetActive(false);

        // Rare options are always drawn white in both directions because they are absolute values,
        // not differences.
        if (heroGear.OptStrength > 0) MakeTextOptRare(trnfTextOptionRare, 1, heroGear.OptStrength, "FFFFFF", "FFFFFF");
        if (heroGear.OptAgility > 0) MakeTextOptRare(trnfTextOptionRare, 2, heroGear.OptAgility, "FFFFFF", "FFFFFF");
        if (heroGear.OptIntelligence > 0) MakeTextOptRare(trnfTextOptionRare, 3, heroGear.OptIntelligence, "FFFFFF", "FFFFFF");
        if (heroGear.OptStamina > 0) MakeTextOptRare(trnfTextOptionRare, 4, heroGear.OptStamina, "FFFFFF", "FFFFFF");
        if (heroGear.OptMaxHp > 0) MakeTextOptRare(trnfTextOptionRare, 5, heroGear.OptMaxHp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMaxMp > 0) MakeTextOptRare(trnfTextOptionRare, 6, heroGear.OptMaxMp, "FFFFFF", "FFFFFF");
        if (heroGear.OptPhysicalOffense > 0) MakeTextOptRare(trnfTextOptionRare, 7, heroGear.OptPhysicalOffense, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalOffense > 0) MakeTextOptRare(trnfTextOptionRare, 8, heroGear.OptMagicalOffense, "FFFFFF", "FFFFFF");
        if (heroGear.OptPhysicalDefense > 0) MakeTextOptRare(trnfTextOptionRare, 9, heroGear.OptPhysicalDefense, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalDefense > 0) MakeTextOptRare(trnfTextOptionRare, 10, heroGear.OptMagicalDefense, "FFFFFF", "FFFFFF");
        if (heroGear.OptAccuracy > 0) MakeTextOptRare(trnfTextOptionRare, 11, heroGear.OptAccuracy, "FFFFFF", "FFFFFF");
        if (heroGear.OptDodge > 0) MakeTextOptRare(trnfTextOptionRare, 12, heroGear.OptDodge, "FFFFFF", "FFFFFF");
        if (heroGear.OptCritical > 0) MakeTextOptRare(trnfTextOptionRare, 13, heroGear.OptCritical, "FFFFFF", "FFFFFF");
        if (heroGear.OptBlock > 0) MakeTextOptRare(trnfTextOptionRare, 14, heroGear.OptBlock, "FFFFFF", "FFFFFF");
        // Attack and move speed options use the 0f comparison, like their base stat counterparts.
        if (heroGear.OptAttackSpeed > 0f) MakeTextOptRare(trnfTextOptionRare, 15, heroGear.OptAttackSpeed, "FFFFFF", "FFFFFF");
        if (heroGear.OptMoveSpeed > 0f) MakeTextOptRare(trnfTextOptionRare, 16, heroGear.OptMoveSpeed, "FFFFFF", "FFFFFF");
        // The amp options are passed as stored, which is the unit that the 10000 scaling in the
        // difference list matches.
        if (heroGear.OptPhysicalOffenseAmp > 0) MakeTextOptRare(trnfTextOptionRare, 17, heroGear.OptPhysicalOffenseAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalOffenseAmp > 0) MakeTextOptRare(trnfTextOptionRare, 18, heroGear.OptMagicalOffenseAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptHpAmp > 0) MakeTextOptRare(trnfTextOptionRare, 19, heroGear.OptHpAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMpAmp > 0) MakeTextOptRare(trnfTextOptionRare, 20, heroGear.OptMpAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptHpPerSecond > 0) MakeTextOptRare(trnfTextOptionRare, 21, heroGear.OptHpPerSecond, "FFFFFF", "FFFFFF");
        if (heroGear.OptMpPerSecond > 0) MakeTextOptRare(trnfTextOptionRare, 22, heroGear.OptMpPerSecond, "FFFFFF", "FFFFFF");
        if (heroGear.OptHpPerHit > 0) MakeTextOptRare(trnfTextOptionRare, 23, heroGear.OptHpPerHit, "FFFFFF", "FFFFFF");
        if (heroGear.OptMpPerHit > 0) MakeTextOptRare(trnfTextOptionRare, 24, heroGear.OptMpPerHit, "FFFFFF", "FFFFFF");
        if (heroGear.OptAddDamage > 0) MakeTextOptRare(trnfTextOptionRare, 25, heroGear.OptAddDamage, "FFFFFF", "FFFFFF");
        if (heroGear.OptDamageReduction > 0) MakeTextOptRare(trnfTextOptionRare, 26, heroGear.OptDamageReduction, "FFFFFF", "FFFFFF");
        if (heroGear.OptDamageReflex > 0) MakeTextOptRare(trnfTextOptionRare, 27, heroGear.OptDamageReflex, "FFFFFF", "FFFFFF");
        // The all-stat option uses id 28, as in the difference list.
        if (heroGear.OptAllStat > 0) MakeTextOptRare(trnfTextOptionRare, 28, heroGear.OptAllStat, "FFFFFF", "FFFFFF");
        if (heroGear.OptPhysicalDefenseAmp > 0) MakeTextOptRare(trnfTextOptionRare, 29, heroGear.OptPhysicalDefenseAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalDefenseAmp > 0) MakeTextOptRare(trnfTextOptionRare, 30, heroGear.OptMagicalDefenseAmp, "FFFFFF", "FFFFFF");
        // A single child means nothing was added beyond the kept row, so the "none" row is
        // shown. This relies on the reset above leaving exactly one child, the TextNo row,
        // under the rare options header.
        if (trnfTextOptionRare.childCount < 2) trnfTextOptionRare.Find("TextNo").gameObject.SetActive(true);

        // trnfContent is the shared parent of the attribute, rune and divider widgets used below.
        Transform trnfContent = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        Transform trnfTextOptionAttr = trnfContent.Find("TextOptionAttr");

        // This flag controls the whole attribute enchant section together with ImageSplit2.
        if (heroGear.attrEnchantEnabled)
        {
            // Grade.Find returns null when no grade matches heroGear.Grade. Reading
            // MaxGearAttrEnchantLevel from that result would then throw, so every gear grade needs
            // an entry in GradeList.
            int maxGearAttrEnchantLevel = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
            // A03_TXT_138 receives the current enchant level and then the grade's maximum, in that
            // order.
            trnfTextOptionAttr.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, maxGearAttrEnchantLevel);
            trnfTextOptionAttr.gameObject.SetActive(true);
            trnfContent.Find("ImageSplit2").gameObject.SetActive(true);
            // At enchant level 0, "none" is shown and both attribute rows are hidden. At higher
            // levels, up to two rows are filled from the list, and any unused row is hidden.
            if (heroGear.AttrEnchantLevel == 0)
            {
                // At level 0 only TextNo is visible in this section.
                trnfTextOptionAttr.Find("TextNo").gameObject.SetActive(true);
                for (int m = 0; m < 2; m++)
                {
                    trnfTextOptionAttr.Find("TextAttr" + m).gameObject.SetActive(false);
                }
            }
            else
            {
                trnfTextOptionAttr.Find("TextNo").gameObject.SetActive(false);
                // Only the first two entries of this list are displayed, because just TextAttr0
                // and TextAttr1 exist. For example, a list of three shows its first two entries.
                List<GearAttrEnchantLevelAttr> gearAttrEnchantLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList();
                for (int n = 0; n < 2; n++)
                {
                    if (n < gearAttrEnchantLevelAttrList.Count)
                    {
                        // These rows are numbered from 0, unlike TextOpt1 to TextOpt3 above.
                        Transform trnfAttr = trnfTextOptionAttr.Find("TextAttr" + n);
                        trnfAttr.gameObject.SetActive(true);
                        // The row label comes from the attribute id of the list entry, not from a
                        // fixed id.
                        trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(gearAttrEnchantLevelAttrList[n].AttrId);
                        // The element icon name comes from the last two decimal digits of the gear
                        // type's enchant material item id. For example, an id of 40203 gives
                        // "elem_3".
                        trnfAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + Config.instance.GearTypeList.Find((GearType a) => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
                        // The value uses the same FormatAttributeValue plus A03_TXT_207 pair as
                        // the base stat rows.
                        trnfAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(gearAttrEnchantLevelAttrList[n].AttrId, gearAttrEnchantLevelAttrList[n].Value));
                    }
                    else
                    {
                        // An unused row is hidden so that a second row from an earlier item does
                        // not remain.
                        trnfTextOptionAttr.Find("TextAttr" + n).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            trnfTextOptionAttr.gameObject.SetActive(false);
            trnfContent.Find("ImageSplit2").gameObject.SetActive(false);
        }

        // The rune section header is looked up under trnfContent, like the attribute section.
        Transform trnfTextOptionPiercing = trnfContent.Find("TextOptionPiercing");
        // This lookup runs whether or not attribute enchant is enabled, since the earlier grade
        // lookup happens only inside that branch.
        Grade grade = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade);
        // Rune sockets show only when both the item and its grade allow rune enchanting. grade is
        // used without a null check here as well.
        if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
        {
            // Header and divider are enabled together, and both are disabled together in the else
            // branch.
            trnfTextOptionPiercing.gameObject.SetActive(true);
            trnfContent.Find("ImageSplit3").gameObject.SetActive(true);
            trnfTextOptionPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
            // FindAll returns an empty list when no rune is defined for the gear type. The row
            // loop then runs zero times and only the header shows.
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll((GearTypeRune a) => a.GearType == heroGear.GearType);

            // The same activation is repeated from just above, so it has no further effect.
            trnfContent.Find("ImageSplit3").gameObject.SetActive(true);
            trnfTextOptionPiercing.gameObject.SetActive(true);
            // Rows shown for an earlier gear with more runes are hidden first.
            for (int j = 0; j < trnfTextOptionPiercing.childCount; j++)
            {
                // Only children whose names begin with TextP are touched, so any other child of
                // the header keeps its state.
                if (trnfTextOptionPiercing.GetChild(j).name.StartsWith("TextP"))
                {
                    trnfTextOptionPiercing.GetChild(j).gameObject.SetActive(false);
                }
            }
            // One row per rune defined for this gear type, using rows TextP0, TextP1 and so on.
            // The prefab needs at least as many rows as the largest rune list.
            for (int j = 0; j < listRune.Count; j++)
            {
                Transform trnfRune = trnfTextOptionPiercing.Find("TextP" + j);
                trnfRune.gameObject.SetActive(true);

                // The lambda captures the loop variable j. This is used only inside Find during
                // the current iteration, so each call sees the current index.
                HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find((HeroGearRune a) => a.RuneId == listRune[j].RuneId);
                // A socket that already holds a rune shows that rune's own attribute and value. An
                // empty socket takes its attribute from the GearRune definition instead and shows
                // "0".
                if (heroGearRune != null)
                {
                    trnfRune.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
                    // The socket icon name comes from the last two decimal digits of the rune's
                    // material item id. For example, 70105 gives "socket_5".
                    GearRune gearRune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == heroGearRune.RuneId);
                    trnfRune.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
                    // The current rune value is shown as formatted by FormatAttributeValue,
                    // without the A03_TXT_207 wrapper.
                    trnfRune.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

                    // The setting must match gear id, grade and rune id together, so the same rune
                    // on the same gear at another grade uses a different setting.
                    GearRuneEnchantSetting geasRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
                    if (geasRuneEnchantSetting != null)
                    {
                        // The maximum is written first and replaced right below when it is zero or
                        // less, so the A03_TXT_398 text appears only for a positive maximum.
                        trnfRune.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, geasRuneEnchantSetting.MaxValue));

                        // A missing setting, or a max of zero or less, shows the A05_TXT_236 text
                        // instead of a maximum value.
                        if (geasRuneEnchantSetting.MaxValue <= 0)
                        {
                            trnfRune.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfRune.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
                else
                {
                    // With no rune on this gear, the definition is found by the socket's rune id,
                    // and its attribute id drives the label and the value formatting.
                    GearRune gearRune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == listRune[j].RuneId);
                    trnfRune.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);
                    trnfRune.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
                    // The literal "0" is written directly, without going through
                    // FormatAttributeValue.
                    trnfRune.Find("Text").GetComponent<Text>().text = "0";

                    // The lookup keys on listRune[j].RuneId because heroGearRune is null in this
                    // branch.
                    GearRuneEnchantSetting geasRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[j].RuneId);
                    if (geasRuneEnchantSetting != null)
                    {
                        // The maximum is formatted with the definition's attribute id, the same id
                        // used for the row label.
                        trnfRune.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gearRune.AttrId, geasRuneEnchantSetting.MaxValue));

                        if (geasRuneEnchantSetting.MaxValue <= 0)
                        {
                            trnfRune.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfRune.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
            }
        }
        else
        {
            // Hidden when either the item or its grade disallows runes. Rows inside keep their
            // previous content but are not visible.
            trnfTextOptionPiercing.gameObject.SetActive(false);
            trnfContent.Find("ImageSplit3").gameObject.SetActive(false);
        }

        // The blessing header text is set on every call, before the visibility is decided.
        Transform trnfTextOptionBless = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionBless");
        trnfTextOptionBless.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];
        // Blessings are hidden only when all five values add up to zero. Only the first positive
        // one, checked in the order strength, agility, stamina, intelligence, critical, is shown,
        // because there is a single TextBless row.
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical == 0)
        {
            // The section and its ImageSplit4 divider are hidden together.
            trnfTextOptionBless.gameObject.SetActive(false);
            this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(false);
        }
        else
        {
            trnfTextOptionBless.gameObject.SetActive(true);
            this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(true);
            if (heroGear.BlessStrength > 0)
            {
                // The attribute ids used here match those of the base stats: 1 strength, 2
                // agility, 4 stamina, 3 intelligence and 13 critical.
                trnfTextOptionBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(1);
                trnfTextOptionBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.BlessStrength));
            }
            else if (heroGear.BlessAgility > 0)
            {
                trnfTextOptionBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(2);
                trnfTextOptionBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.BlessAgility));
            }
            else if (heroGear.BlessStamina > 0)
            {
                trnfTextOptionBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(4);
                trnfTextOptionBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.BlessStamina));
            }
            else if (heroGear.BlessIntelligence > 0)
            {
                trnfTextOptionBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(3);
                trnfTextOptionBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.BlessIntelligence));
            }
            else if (heroGear.BlessCritical > 0)
            {
                // Critical is reached only when all four stat blessings are zero or less.
                trnfTextOptionBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(13);
                trnfTextOptionBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.BlessCritical));
            }
        }

        // The weapon-type text is written even for gear types of 200 and above, where the row was
        // hidden earlier, so it has no visible effect for them.
        trnfImageEqmt.Find("Item/TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
    }
}
