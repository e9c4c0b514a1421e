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
        Transform transform = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        transform.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
        transform.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString("#,##0");
        transform.Find("Item/TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

        // Gear types below 200 get the hand and weapon-type rows. All other types hide those rows.
        // The weapon text is filled only at the end of the method, and it is hidden here for
        // non-weapons.
        if (heroGear.GearType < 200)
        {
            transform.Find("Item/TextHand").gameObject.SetActive(true);
            transform.Find("Item/Image").gameObject.SetActive(true);
            transform.Find("Item/TextWeapon").gameObject.SetActive(true);
            if (heroGear.TwoHand) transform.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
            else transform.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
        }
        else
        {
            transform.Find("Item/TextHand").gameObject.SetActive(false);
            transform.Find("Item/Image").gameObject.SetActive(false);
            transform.Find("Item/TextWeapon").gameObject.SetActive(false);
        }

        if (bInven) this.DisplayHeroGearImage(transform.Find("Item"), heroGear, true);
        else this.DisplayHeroGearImage(transform.Find("Item"), heroGear, false);

        string HTMLColor = "FF0000";
        Transform transform2 = transform.Find("TextOptionCnd");

        // A CharacterId of 0 means the gear is usable by any class. Otherwise it must match the
        // viewed character, or the class requirement is colored red through A03_TXT_211.
        if (heroGear.CharacterId == 0 || heroGear.CharacterId == this._character.CharacterId)
        {
            transform2.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
            transform2.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
        }
        else
        {
            transform2.Find("TextJob").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, Config.instance.Dic["A03_TXT_057"]);
            transform2.Find("TextJob/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, heroGear.CharacterName);
        }

        // The level requirement turns red only when it is above the character's level. An equal
        // level passes.
        if (heroGear.RequiredHeroLevel <= this._character.Level)
        {
            transform2.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
            transform2.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel);
        }
        else
        {
            transform2.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, Config.instance.Dic["A03_TXT_058"]);
            transform2.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], HTMLColor, string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel));
        }

        // Both requirement rows start hidden, and only stats with a nonzero requirement fill them,
        // in this order: strength, agility, intelligence, stamina. num counts the filled rows.
        // There are only two rows, so a third nonzero requirement overwrites TextStat2.
        transform2.Find("TextStat1").gameObject.SetActive(false);
        transform2.Find("TextStat2").gameObject.SetActive(false);

        int num = 0;
        if (heroGear.RequiredStrength > 0)
        {
            string text = "FFFFFF";
            // These checks compare against Config.instance.SelectedPlayCharacter, while the class
            // and level checks above use this._character. The two can differ.
            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
                text = "FF0000";

            if (num == 0)
            {
                transform2.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(1));
                transform2.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredStrength);
                transform2.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                transform2.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(1));
                transform2.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredStrength);
                transform2.Find("TextStat2").gameObject.SetActive(true);
            }
            num++;
        }

        if (heroGear.RequiredAgility > 0)
        {
            string text = "FFFFFF";
            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
                text = "FF0000";

            if (num == 0)
            {
                transform2.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(2));
                transform2.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredAgility);
                transform2.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                transform2.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(2));
                transform2.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredAgility);
                transform2.Find("TextStat2").gameObject.SetActive(true);
            }
            num++;
        }

        if (heroGear.RequiredIntelligence > 0)
        {
            string text = "FFFFFF";
            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
                text = "FF0000";

            if (num == 0)
            {
                transform2.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(3));
                transform2.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredIntelligence);
                transform2.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                transform2.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(3));
                transform2.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredIntelligence);
                transform2.Find("TextStat2").gameObject.SetActive(true);
            }
            num++;
        }

        if (heroGear.RequiredStamina > 0)
        {
            string text = "FFFFFF";
            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
                text = "FF0000";

            if (num == 0)
            {
                transform2.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(4));
                transform2.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredStamina);
                transform2.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                transform2.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], text, Config.instance.GetAttrName(4));
                transform2.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], text, heroGear.RequiredStamina);
                transform2.Find("TextStat2").gameObject.SetActive(true);
            }
        }

        transform2 = transform.Find("TextOption");
        // The three base-stat rows start hidden. num is 1-based because the rows are named
        // TextOpt1 to TextOpt3. A fourth positive stat would look up TextOpt4, which does not
        // exist among the three rows reset here.
        for (int i = 0; i < 3; i++) transform2.Find("TextOpt" + (i + 1)).gameObject.SetActive(false);
        num = 1;

        if (heroGear.Strength > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(1);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.Strength));
            num++;
        }

        if (heroGear.Agility > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(2);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.Agility));
            num++;
        }

        if (heroGear.Stamina > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(4);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.Stamina));
            num++;
        }

        if (heroGear.Intelligence > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(3);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.Intelligence));
            num++;
        }

        if (heroGear.MaxHp > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(5);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(5, heroGear.MaxHp));
            num++;
        }

        if (heroGear.MaxMp > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(6);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(6, heroGear.MaxMp));
            num++;
        }

        if (heroGear.PhysicalOffense > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(7);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(7, heroGear.PhysicalOffense));
            num++;
        }

        if (heroGear.MagicalOffense > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(8);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(8, heroGear.MagicalOffense));
            num++;
        }

        if (heroGear.PhysicalDefense > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(9);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(9, heroGear.PhysicalDefense));
            num++;
        }

        if (heroGear.MagicalDefense > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(10);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(10, heroGear.MagicalDefense));
            num++;
        }

        if (heroGear.Accuracy > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(11);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(11, heroGear.Accuracy));
            num++;
        }

        if (heroGear.Dodge > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(12);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(12, heroGear.Dodge));
            num++;
        }

        if (heroGear.Critical > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(13);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.Critical));
            num++;
        }

        if (heroGear.Block > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(14);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(14, heroGear.Block));
            num++;
        }

        if (heroGear.AttackSpeed > 0f)
        {
            Debug.Log(heroGear.AttackSpeed);
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(15);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
            num++;
        }

        if (heroGear.MoveSpeed > 0f)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(16);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(16, heroGear.MoveSpeed));
            num++;
        }

        if (heroGear.PhysicalOffenseAmp > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(17);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(17, heroGear.PhysicalOffenseAmp));
            num++;
        }

        if (heroGear.MagicalOffenseAmp > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(18);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(18, heroGear.MagicalOffenseAmp));
            num++;
        }

        if (heroGear.PhysicalDefenseAmp > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            // The defense amps use attribute ids 29 and 30, not the next ids in sequence, and they
            // are checked before HpAmp (id 19). The display order follows this code, not the id
            // order.
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(29);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(29, heroGear.PhysicalDefenseAmp));
            num++;
        }

        if (heroGear.MagicalDefenseAmp > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(30);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(30, heroGear.MagicalDefenseAmp));
            num++;
        }

        if (heroGear.HpAmp > 0)
        {
            transform2.Find("TextOpt" + num).gameObject.SetActive(true);
            transform2.Find("TextOpt" + num).GetComponent<Text>().text = Config.instance.GetAttrName(19);
            transform2.Find("TextOpt" + num + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(19, heroGear.HpAmp));
            num++;
        }

        // The disassembly reward is shown with thousands separators, for example 12345 as
        // "12,345".
        transform.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,##0");

        Transform transform3 = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        transform3.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];

        // Always removes child 0, not child j, because DestroyImmediate detaches the child at once
        // and the rest shift down. The count is captured first for the same reason. Every child
        // goes, so this list is rebuilt from scratch on each call.
        for (int i = transform3.childCount, j = 0; j < i; j++) UnityEngine.Object.DestroyImmediate(transform3.GetChild(0).gameObject);

        if (bInven)
        {
            transform3.gameObject.SetActive(true);
            int equippedSlotId = heroGear.EquippedSlotId;
            HeroGear equippedHeroGear = this._character.GetEquippedHeroGear(equippedSlotId);
            HeroGear equippedHeroGear2 = null;

            // For slots 2 and 4, the comparison also looks at the next slot (3 or 5). When the
            // matching slot is empty but the paired one is filled, that paired item becomes the
            // comparison target, so the difference list still appears.
            if (equippedSlotId == 2 || equippedSlotId == 4)
            {
                equippedHeroGear2 = this._character.GetEquippedHeroGear(equippedSlotId + 1);
                if (equippedHeroGear == null && equippedHeroGear2 != null) equippedHeroGear = equippedHeroGear2;
            }

            // With nothing equipped in the slot, and in its pair, there is nothing to compare
            // against, so the difference list and its divider are hidden and no rows are built.
            if (equippedHeroGear == null)
            {
                transform3.gameObject.SetActive(false);
                this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(false);
            }
            else
            {
                transform3.gameObject.SetActive(true);
                this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(true);

                string increaseHTMLColor = "74E521";
                string decreaseHTMLColor = "FF0000";
                float num2 = heroGear.TotalStrength - equippedHeroGear.TotalStrength;
                // A zero difference adds no row, so only stats that change appear. Positive values
                // use the increase color and negative ones the decrease color, as picked inside
                // MakeTextOptRare.
                if (num2 != 0f) MakeTextOptRare(transform3, 1, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalAgility - equippedHeroGear.TotalAgility;
                if (num2 != 0f) MakeTextOptRare(transform3, 2, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalIntelligence - equippedHeroGear.TotalIntelligence;
                if (num2 != 0f) MakeTextOptRare(transform3, 3, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalStamina - equippedHeroGear.TotalStamina;
                if (num2 != 0f) MakeTextOptRare(transform3, 4, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalMaxHp - equippedHeroGear.TotalMaxHp;
                if (num2 != 0f) MakeTextOptRare(transform3, 5, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalMaxMp - equippedHeroGear.TotalMaxMp;
                if (num2 != 0f) MakeTextOptRare(transform3, 6, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalPhysicalOffense - equippedHeroGear.TotalPhysicalOffense;
                if (num2 != 0f) MakeTextOptRare(transform3, 7, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalMagicalOffense - equippedHeroGear.TotalMagicalOffense;
                if (num2 != 0f) MakeTextOptRare(transform3, 8, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalPhysicalDefense - equippedHeroGear.TotalPhysicalDefense;
                if (num2 != 0f) MakeTextOptRare(transform3, 9, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalMagicalDefense - equippedHeroGear.TotalMagicalDefense;
                if (num2 != 0f) MakeTextOptRare(transform3, 10, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalAccuracy - equippedHeroGear.TotalAccuracy;
                if (num2 != 0f) MakeTextOptRare(transform3, 11, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalDodge - equippedHeroGear.TotalDodge;
                if (num2 != 0f) MakeTextOptRare(transform3, 12, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalCritical - equippedHeroGear.TotalCritical;
                if (num2 != 0f) MakeTextOptRare(transform3, 13, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalBlock - equippedHeroGear.TotalBlock;
                if (num2 != 0f) MakeTextOptRare(transform3, 14, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalAttackSpeed - equippedHeroGear.TotalAttackSpeed;
                if (num2 != 0f) MakeTextOptRare(transform3, 15, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalMoveSpeed - equippedHeroGear.TotalMoveSpeed;
                if (num2 != 0f) MakeTextOptRare(transform3, 16, num2, increaseHTMLColor, decreaseHTMLColor);
                // The Amp totals are scaled by 10000 before being passed, so the same formatter
                // for attribute ids 17 to 20, 29 and 30 gets the same units as the rare option
                // values below, which are passed unscaled. For example, a difference of 0.05
                // becomes 500. Keep this scaling in step with how the Opt*Amp fields are stored.
                num2 = (heroGear.TotalPhysicalOffenseAmp - equippedHeroGear.TotalPhysicalOffenseAmp) * 10000f;
                if (num2 != 0f) MakeTextOptRare(transform3, 17, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = (heroGear.TotalMagicalOffenseAmp - equippedHeroGear.TotalMagicalOffenseAmp) * 10000f;
                if (num2 != 0f) MakeTextOptRare(transform3, 18, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = (heroGear.TotalHpAmp - equippedHeroGear.TotalHpAmp) * 10000f;
                if (num2 != 0f) MakeTextOptRare(transform3, 19, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = (heroGear.TotalMpAmp - equippedHeroGear.TotalMpAmp) * 10000f;
                if (num2 != 0f) MakeTextOptRare(transform3, 20, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalHpPerSecond - equippedHeroGear.TotalHpPerSecond;
                if (num2 != 0f) MakeTextOptRare(transform3, 21, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalMpPerSecond - equippedHeroGear.TotalMpPerSecond;
                if (num2 != 0f) MakeTextOptRare(transform3, 22, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalHpPerHit - equippedHeroGear.TotalHpPerHit;
                if (num2 != 0f) MakeTextOptRare(transform3, 23, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalMpPerHit - equippedHeroGear.TotalMpPerHit;
                if (num2 != 0f) MakeTextOptRare(transform3, 24, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalAddDamage - equippedHeroGear.TotalAddDamage;
                if (num2 != 0f) MakeTextOptRare(transform3, 25, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalDamageReduction - equippedHeroGear.TotalDamageReduction;
                if (num2 != 0f) MakeTextOptRare(transform3, 26, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalOptDamageReflex - equippedHeroGear.TotalOptDamageReflex;
                if (num2 != 0f) MakeTextOptRare(transform3, 27, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = heroGear.TotalAllStat - equippedHeroGear.TotalAllStat;
                if (num2 != 0f) MakeTextOptRare(transform3, 28, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = (heroGear.TotalPhysicalDefenseAmp - equippedHeroGear.TotalPhysicalDefenseAmp) * 10000f;
                if (num2 != 0f) MakeTextOptRare(transform3, 29, num2, increaseHTMLColor, decreaseHTMLColor);
                num2 = (heroGear.TotalMagicalDefenseAmp - equippedHeroGear.TotalMagicalDefenseAmp) * 10000f;
                if (num2 != 0f) MakeTextOptRare(transform3, 30, num2, increaseHTMLColor, decreaseHTMLColor);
            }
        }

        Transform transform4 = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        transform4.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];

        int num3 = transform4.childCount;
        // Runs down to index 1 and stops before 0, so the first child survives. Counting from the
        // end avoids index shift while destroying. The surviving first child must be the
        // template-like row, since TextNo is looked up right after.
        for (int k = num3 - 1; k > 0; k--)
        {
            Transform child = transform4.GetChild(k);
            UnityEngine.Object.DestroyImmediate(child.gameObject);
        }
        transform4.Find("TextNo").gameObject.SetActive(false);

        // Rare options are always drawn white in both directions because they are absolute values,
        // not differences.
        if (heroGear.OptStrength > 0) MakeTextOptRare(transform4, 1, heroGear.OptStrength, "FFFFFF", "FFFFFF");
        if (heroGear.OptAgility > 0) MakeTextOptRare(transform4, 2, heroGear.OptAgility, "FFFFFF", "FFFFFF");
        if (heroGear.OptIntelligence > 0) MakeTextOptRare(transform4, 3, heroGear.OptIntelligence, "FFFFFF", "FFFFFF");
        if (heroGear.OptStamina > 0) MakeTextOptRare(transform4, 4, heroGear.OptStamina, "FFFFFF", "FFFFFF");
        if (heroGear.OptMaxHp > 0) MakeTextOptRare(transform4, 5, heroGear.OptMaxHp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMaxMp > 0) MakeTextOptRare(transform4, 6, heroGear.OptMaxMp, "FFFFFF", "FFFFFF");
        if (heroGear.OptPhysicalOffense > 0) MakeTextOptRare(transform4, 7, heroGear.OptPhysicalOffense, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalOffense > 0) MakeTextOptRare(transform4, 8, heroGear.OptMagicalOffense, "FFFFFF", "FFFFFF");
        if (heroGear.OptPhysicalDefense > 0) MakeTextOptRare(transform4, 9, heroGear.OptPhysicalDefense, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalDefense > 0) MakeTextOptRare(transform4, 10, heroGear.OptMagicalDefense, "FFFFFF", "FFFFFF");
        if (heroGear.OptAccuracy > 0) MakeTextOptRare(transform4, 11, heroGear.OptAccuracy, "FFFFFF", "FFFFFF");
        if (heroGear.OptDodge > 0) MakeTextOptRare(transform4, 12, heroGear.OptDodge, "FFFFFF", "FFFFFF");
        if (heroGear.OptCritical > 0) MakeTextOptRare(transform4, 13, heroGear.OptCritical, "FFFFFF", "FFFFFF");
        if (heroGear.OptBlock > 0) MakeTextOptRare(transform4, 14, heroGear.OptBlock, "FFFFFF", "FFFFFF");
        if (heroGear.OptAttackSpeed > 0f) MakeTextOptRare(transform4, 15, heroGear.OptAttackSpeed, "FFFFFF", "FFFFFF");
        if (heroGear.OptMoveSpeed > 0f) MakeTextOptRare(transform4, 16, heroGear.OptMoveSpeed, "FFFFFF", "FFFFFF");
        if (heroGear.OptPhysicalOffenseAmp > 0) MakeTextOptRare(transform4, 17, heroGear.OptPhysicalOffenseAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalOffenseAmp > 0) MakeTextOptRare(transform4, 18, heroGear.OptMagicalOffenseAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptHpAmp > 0) MakeTextOptRare(transform4, 19, heroGear.OptHpAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMpAmp > 0) MakeTextOptRare(transform4, 20, heroGear.OptMpAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptHpPerSecond > 0) MakeTextOptRare(transform4, 21, heroGear.OptHpPerSecond, "FFFFFF", "FFFFFF");
        if (heroGear.OptMpPerSecond > 0) MakeTextOptRare(transform4, 22, heroGear.OptMpPerSecond, "FFFFFF", "FFFFFF");
        if (heroGear.OptHpPerHit > 0) MakeTextOptRare(transform4, 23, heroGear.OptHpPerHit, "FFFFFF", "FFFFFF");
        if (heroGear.OptMpPerHit > 0) MakeTextOptRare(transform4, 24, heroGear.OptMpPerHit, "FFFFFF", "FFFFFF");
        if (heroGear.OptAddDamage > 0) MakeTextOptRare(transform4, 25, heroGear.OptAddDamage, "FFFFFF", "FFFFFF");
        if (heroGear.OptDamageReduction > 0) MakeTextOptRare(transform4, 26, heroGear.OptDamageReduction, "FFFFFF", "FFFFFF");
        if (heroGear.OptDamageReflex > 0) MakeTextOptRare(transform4, 27, heroGear.OptDamageReflex, "FFFFFF", "FFFFFF");
        if (heroGear.OptAllStat > 0) MakeTextOptRare(transform4, 28, heroGear.OptAllStat, "FFFFFF", "FFFFFF");
        if (heroGear.OptPhysicalDefenseAmp > 0) MakeTextOptRare(transform4, 29, heroGear.OptPhysicalDefenseAmp, "FFFFFF", "FFFFFF");
        if (heroGear.OptMagicalDefenseAmp > 0) MakeTextOptRare(transform4, 30, heroGear.OptMagicalDefenseAmp, "FFFFFF", "FFFFFF");
        // A single child means nothing was added beyond the kept row, so the "none" row is
        // shown. This relies on the reset above leaving exactly one child, the TextNo row,
        // under the rare options header.
        if (transform4.childCount < 2) transform4.Find("TextNo").gameObject.SetActive(true);

        Transform transform5 = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        Transform transform6 = transform5.Find("TextOptionAttr");

        if (heroGear.attrEnchantEnabled)
        {
            // Grade.Find returns null when no grade matches heroGear.Grade. Reading
            // MaxGearAttrEnchantLevel from that result would then throw, so every gear grade needs
            // an entry in GradeList.
            int maxGearAttrEnchantLevel = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
            transform6.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, maxGearAttrEnchantLevel);
            transform6.gameObject.SetActive(true);
            transform5.Find("ImageSplit2").gameObject.SetActive(true);
            // At enchant level 0, "none" is shown and both attribute rows are hidden. At higher
            // levels, up to two rows are filled from the list, and any unused row is hidden.
            if (heroGear.AttrEnchantLevel == 0)
            {
                transform6.Find("TextNo").gameObject.SetActive(true);
                for (int m = 0; m < 2; m++)
                {
                    transform6.Find("TextAttr" + m).gameObject.SetActive(false);
                }
            }
            else
            {
                transform6.Find("TextNo").gameObject.SetActive(false);
                List<GearAttrEnchantLevelAttr> gearAttrEnchantLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList();
                for (int n = 0; n < 2; n++)
                {
                    if (n < gearAttrEnchantLevelAttrList.Count)
                    {
                        Transform transform7 = transform6.Find("TextAttr" + n);
                        transform7.gameObject.SetActive(true);
                        transform7.GetComponent<Text>().text = Config.instance.GetAttrName(gearAttrEnchantLevelAttrList[n].AttrId);
                        // The element icon name comes from the last two decimal digits of the gear
                        // type's enchant material item id. For example, an id of 40203 gives
                        // "elem_3".
                        transform7.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + Config.instance.GearTypeList.Find((GearType a) => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
                        transform7.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(gearAttrEnchantLevelAttrList[n].AttrId, gearAttrEnchantLevelAttrList[n].Value));
                    }
                    else
                    {
                        transform6.Find("TextAttr" + n).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            transform6.gameObject.SetActive(false);
            transform5.Find("ImageSplit2").gameObject.SetActive(false);
        }

        Transform transform8 = transform5.Find("TextOptionPiercing");
        Grade grade = Config.instance.GradeList.Find((Grade a) => a.GradeId == heroGear.Grade);
        // Rune sockets show only when both the item and its grade allow rune enchanting. grade is
        // used without a null check here as well.
        if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
        {
            transform8.gameObject.SetActive(true);
            transform5.Find("ImageSplit3").gameObject.SetActive(true);
            transform8.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll((GearTypeRune a) => a.GearType == heroGear.GearType);

            // The same activation is repeated from just above, so it has no further effect.
            transform5.Find("ImageSplit3").gameObject.SetActive(true);
            transform8.gameObject.SetActive(true);
            // Rows shown for an earlier gear with more runes are hidden first.
            for (int j = 0; j < transform8.childCount; j++)
            {
                if (transform8.GetChild(j).name.StartsWith("TextP"))
                {
                    transform8.GetChild(j).gameObject.SetActive(false);
                }
            }
            // One row per rune defined for this gear type, using rows TextP0, TextP1 and so on.
            // The prefab needs at least as many rows as the largest rune list.
            for (int j = 0; j < listRune.Count; j++)
            {
                Transform transform12 = transform8.Find("TextP" + j);
                transform12.gameObject.SetActive(true);

                // The lambda captures the loop variable j. This is used only inside Find during
                // the current iteration, so each call sees the current index.
                HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find((HeroGearRune a) => a.RuneId == listRune[j].RuneId);
                if (heroGearRune != null)
                {
                    transform12.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
                    GearRune gearRune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == heroGearRune.RuneId);
                    transform12.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
                    transform12.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

                    GearRuneEnchantSetting geasRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
                    if (geasRuneEnchantSetting != null)
                    {
                        transform12.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, geasRuneEnchantSetting.MaxValue));

                        // A missing setting, or a max of zero or less, shows the A05_TXT_236 text
                        // instead of a maximum value.
                        if (geasRuneEnchantSetting.MaxValue <= 0)
                        {
                            transform12.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        transform12.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
                else
                {
                    GearRune gearRune = Config.instance.GearRuneList.Find((GearRune a) => a.RuneId == listRune[j].RuneId);
                    transform12.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);
                    transform12.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
                    transform12.Find("Text").GetComponent<Text>().text = "0";

                    GearRuneEnchantSetting geasRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[j].RuneId);
                    if (geasRuneEnchantSetting != null)
                    {
                        transform12.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gearRune.AttrId, geasRuneEnchantSetting.MaxValue));

                        if (geasRuneEnchantSetting.MaxValue <= 0)
                        {
                            transform12.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        transform12.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
            }
        }
        else
        {
            transform8.gameObject.SetActive(false);
            transform5.Find("ImageSplit3").gameObject.SetActive(false);
        }

        Transform transform9 = this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionBless");
        transform9.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];
        // Blessings are hidden only when all five values add up to zero. Only the first positive
        // one, checked in the order strength, agility, stamina, intelligence, critical, is shown,
        // because there is a single TextBless row.
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical == 0)
        {
            transform9.gameObject.SetActive(false);
            this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(false);
        }
        else
        {
            transform9.gameObject.SetActive(true);
            this._panelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(true);
            if (heroGear.BlessStrength > 0)
            {
                transform9.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(1);
                transform9.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.BlessStrength));
            }
            else if (heroGear.BlessAgility > 0)
            {
                transform9.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(2);
                transform9.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.BlessAgility));
            }
            else if (heroGear.BlessStamina > 0)
            {
                transform9.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(4);
                transform9.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.BlessStamina));
            }
            else if (heroGear.BlessIntelligence > 0)
            {
                transform9.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(3);
                transform9.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.BlessIntelligence));
            }
            else if (heroGear.BlessCritical > 0)
            {
                transform9.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(13);
                transform9.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.BlessCritical));
            }
        }

        // The weapon-type text is written even for gear types of 200 and above, where the row was
        // hidden earlier, so it has no visible effect for them.
        transform.Find("Item/TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
    }
}
