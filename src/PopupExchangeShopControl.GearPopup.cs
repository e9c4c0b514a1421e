/*
 * Fills and shows the exchange shop's gear information popup for one HeroGear. On the first open
 * it builds the popup and its strings. Every open then finds child transforms by path and rewrites
 * the sections in order: header, qualifications, base options with weapon mastery, disassemble
 * value, a comparison with the gear in the same slot, rare options, elemental enchant, runes and
 * blessing. Each section is hidden or reset before it is filled, because the objects are reused
 * across opens. Shared data comes from Config.instance, and the close button is rewired to
 * CloseGearPopup at the end.
 */
#define UNITY_ASSERTIONS
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using ClientCommon;
using WebCommon;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    /// <summary>
    /// heroGear is read from the first line on, so it must not be null. Every path passed to Find
    /// must exist in the popup hierarchy, because Unity's Find returns null for a missing child and
    /// the chained call would then throw.
    /// </summary>
    private void OpenGearPopup(HeroGear heroGear)
    {
        // The popup and its localized strings are built only on the first open; later opens reuse
        // the same objects and refill them below.
        if (m_bCreateInfoPopup == false)
        {
            CreateInfoPopup();
            InitGearPopupString();
            InitItemPopupString();
        }

        Transform transformPopupInfo = transform.Find("PopupInfo");
        // transformResult is the scroll content that holds the option-change, rare, element, rune
        // and bless sections filled further down.
        Transform transformResult = transform.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        Transform transformEquipmentInfo = transform.Find("PopupInfo/ImageEquipmentInfo");
        // count is reused as a row counter by several sections below, and each section sets it
        // again before use.
        int count = 1;
        // One dictionary serves the base, comparison, rare and bless sections. Each section clears
        // it before adding its own stats.
        Dictionary<Attribute, float> dicAttribute = new Dictionary<Attribute, float>();

        // ItemName
        transformEquipmentInfo.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;

        // ItemSection
        Transform itemSection = transformEquipmentInfo.Find("Sections/ItemSection");
        // The grade is zero-padded to two digits for the sprite name. For example, grade 3 gives
        // "grd_03".
        itemSection.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));
        // The equipment icon name is "eqmt_" plus the unpadded GearId. For example, GearId 1203
        // loads "eqmt_1203".
        itemSection.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId.ToString());
        SetTierTextColor(itemSection.Find("Item/TextCount"), heroGear.Tier);
        // The blessing marker uses a grade-specific sprite and is hidden for unblessed gear, so a
        // marker from an earlier gear is cleared.
        if (GetIsBlessed(heroGear) == true)
        {
            // The option marker uses the same two-digit grade as the frame. For example, grade 5
            // loads "opt_05".
            itemSection.Find("Item/ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("D2"));
            itemSection.Find("Item/ImageOption").gameObject.SetActive(true);
        }
        else
        {
            itemSection.Find("Item/ImageOption").gameObject.SetActive(false);
        }
        // The icon is switched on every time, while ImageBelong shows only for owned gear.
        itemSection.Find("Item/ImageEquipment").gameObject.SetActive(true);
        itemSection.Find("Item/ImageBelong").gameObject.SetActive(heroGear.Owned);
        // The battle power is shown as a plain integer string, with no grouping.
        itemSection.Find("TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString();

        // Except GearType
        itemSection.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);
        
        // GearType
        if (heroGear.GearType / 100 == 1)
        {
            // This branch runs for GearType 100 to 199, because integer division gives 1 there;
            // for example, 105 / 100 = 1, while 205 gives 2. It shows the two-handed or one-handed
            // label and the gear type name.
            itemSection.Find("TextHand").GetComponent<Text>().text = heroGear.TwoHand == true ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"];
            itemSection.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
            itemSection.Find("TextHand").gameObject.SetActive(true);
            itemSection.Find("TextWeapon").gameObject.SetActive(true);
            itemSection.Find("Image").gameObject.SetActive(true);
        }
        else
        {
            // All other gear types hide the hand, weapon and divider rows, so no leftover weapon
            // text from an earlier gear remains.
            itemSection.Find("TextHand").gameObject.SetActive(false);
            itemSection.Find("TextWeapon").gameObject.SetActive(false);
            itemSection.Find("Image").gameObject.SetActive(false);
        }

        // The lock frame shows when the gear cannot be equipped.
        itemSection.Find("Item/ImageLockFrame").gameObject.SetActive(!heroGear.GetGearEquipable());

        // Qualification
        Transform qualificationSection = transformEquipmentInfo.Find("Sections/QualificationSection");

        // A CharacterId of 0 is coloured the same as a match with the selected character. Any
        // other character gets colour 8.
        if (heroGear.CharacterId == 0)
        {
            qualificationSection.Find("TextJob").GetComponent<Text>().color = GetColor32(1);
            qualificationSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(1);
        }
        else if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId)
        {
            qualificationSection.Find("TextJob").GetComponent<Text>().color = GetColor32(1);
            qualificationSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(1);
        }
        else
        {
            qualificationSection.Find("TextJob").GetComponent<Text>().color = GetColor32(8);
            qualificationSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(8);
        }

        // The character name is written in every case; only its colour depends on the check above.
        qualificationSection.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;

        // The level row turns colour 8 only when the requirement is above the character's total
        // level. An equal level counts as met.
        if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            qualificationSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(8);
            qualificationSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
        }
        else
        {
            qualificationSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(1);
            qualificationSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
        }

        // The required level is turned into a string and placed into the localized format.
        qualificationSection.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], heroGear.RequiredHeroLevel.ToString());

        // This counter tracks how many requirement rows are filled. The first positive requirement
        // goes to TextStat1 and the next to TextStat2. Both rows are hidden first, so a gear with
        // no requirements shows neither.
        count = 0;
        qualificationSection.Find("TextStat1").gameObject.SetActive(false);
        qualificationSection.Find("TextStat2").gameObject.SetActive(false);

        // Strength, agility, intelligence and stamina are checked in this fixed order. Because of
        // that order, the first positive requirement takes TextStat1 and every later one goes to
        // TextStat2.
        if (heroGear.RequiredStrength > 0)
        {
            // The hex colour is passed into the rich-text format string. It turns red when the
            // selected character's stat is below the requirement.
            string strBarColor = "FFFFFF";
            // An equal stat counts as met. Only a requirement strictly above the character's stat
            // turns the row red; for example, 50 required against 50 stays white.
            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
            {
                strBarColor = "FF0000";
            }

            // count is 0 only for the first positive requirement. With three positive
            // requirements, the third is written into TextStat2 over the second.
            if (count == 0)
            {
                // Both the label and the value receive strBarColor as their first argument, so
                // they turn red or white together.
                qualificationSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(1));
                qualificationSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredStrength);
                qualificationSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                qualificationSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(1));
                qualificationSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredStrength);
                qualificationSection.Find("TextStat2").gameObject.SetActive(true);
            }

            // The counter goes up only after a row is filled, which sends the next positive
            // requirement to TextStat2.
            count++;
        }

        if (heroGear.RequiredAgility > 0)
        {
            string strBarColor = "FFFFFF";
            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
            {
                strBarColor = "FF0000";
            }

            if (count == 0)
            {
                qualificationSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(2));
                qualificationSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredAgility);
                qualificationSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                qualificationSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(2));
                qualificationSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredAgility);
                qualificationSection.Find("TextStat2").gameObject.SetActive(true);
            }

            count++;
        }

        if (heroGear.RequiredIntelligence > 0)
        {
            string strBarColor = "FFFFFF";
            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
            {
                strBarColor = "FF0000";
            }

            if (count == 0)
            {
                qualificationSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(3));
                qualificationSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredIntelligence);
                qualificationSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                qualificationSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(3));
                qualificationSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredIntelligence);
                qualificationSection.Find("TextStat2").gameObject.SetActive(true);
            }

            count++;
        }

        // Stamina is checked last, so its block does not increase count afterwards.
        if (heroGear.RequiredStamina > 0)
        {
            string strBarColor = "FFFFFF";
            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
            {
                strBarColor = "FF0000";
            }

            if (count == 0)
            {
                qualificationSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(4));
                qualificationSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredStamina);
                qualificationSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                qualificationSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], strBarColor, Config.instance.GetAttrName(4));
                qualificationSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], strBarColor, heroGear.RequiredStamina);
                qualificationSection.Find("TextStat2").gameObject.SetActive(true);
            }
        }

        // Option
        Transform optionSection = transformEquipmentInfo.Find("Sections/OptionSection");
        // The row counter restarts at 1 because TextOpt0 is the weapon mastery row. Base stats
        // fill TextOpt1 to TextOpt3 only.
        count = 1;
        dicAttribute.Clear();
        // Base stats are cast to float so that one dictionary type serves every section. Only
        // positive values among them are shown later.
        dicAttribute.Add(Attribute.Strength, (float)heroGear.Strength);
        dicAttribute.Add(Attribute.Agility, (float)heroGear.Agility);
        dicAttribute.Add(Attribute.Intelligence, (float)heroGear.Intelligence);
        dicAttribute.Add(Attribute.Stamina, (float)heroGear.Stamina);
        dicAttribute.Add(Attribute.MaxHp, (float)heroGear.MaxHp);
        dicAttribute.Add(Attribute.MaxMp, (float)heroGear.MaxMp);
        dicAttribute.Add(Attribute.PhysicalOffense, (float)heroGear.PhysicalOffense);
        dicAttribute.Add(Attribute.MagicalOffense, (float)heroGear.MagicalOffense);
        dicAttribute.Add(Attribute.PhysicalDefense, (float)heroGear.PhysicalDefense);
        dicAttribute.Add(Attribute.MagicalDefense, (float)heroGear.MagicalDefense);
        dicAttribute.Add(Attribute.Accuracy, (float)heroGear.Accuracy);
        dicAttribute.Add(Attribute.Dodge, (float)heroGear.Dodge);
        dicAttribute.Add(Attribute.Critical, (float)heroGear.Critical);
        dicAttribute.Add(Attribute.Block, (float)heroGear.Block);
        dicAttribute.Add(Attribute.AttackSpeed, (float)heroGear.AttackSpeed);
        dicAttribute.Add(Attribute.MoveSpeed, (float)heroGear.MoveSpeed);
        dicAttribute.Add(Attribute.PhysicalOffenseAmp, (float)heroGear.PhysicalOffenseAmp);
        dicAttribute.Add(Attribute.MagicalOffenseAmp, (float)heroGear.MagicalOffenseAmp);
        dicAttribute.Add(Attribute.PhysicalDefenseAmp, (float)heroGear.PhysicalDefenseAmp);
        dicAttribute.Add(Attribute.MagicalDefenseAmp, (float)heroGear.MagicalDefenseAmp);
        dicAttribute.Add(Attribute.HpAmp, (float)heroGear.HpAmp);

        // Weapon Mastery
        if (heroGear.EquippedSlotId == 6)
        {
            // Only gear whose EquippedSlotId is 6 shows the mastery row. For every other slot,
            // TextOpt0 is hidden.
            Transform masterySection = optionSection.Find("TextOpt0");
            masterySection.gameObject.SetActive(true);

            // The step value returned by GetSkillDegreeStep is shown through the A03_TXT_389
            // format.
            int masteryStepValue = heroGear.GetSkillDegreeStep();
            masterySection.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_389"], masteryStepValue);

            // Multiplying by 1f forces float division, so the slider gets a 0..1 fraction. For
            // example, SkillDegree 30 with MaxSkillDegree 120 gives 0.25, which shows as "25%".
            float masteryValue = heroGear.SkillDegree * 1f / heroGear.GetGearGrade().MaxSkillDegree;
            // A MaxSkillDegree of 0 does not throw here. The float division gives infinity, or NaN
            // when SkillDegree is also 0.
            Slider sliderValue = masterySection.Find("Slider").GetComponent<Slider>();
            sliderValue.value = masteryValue;
            // ToString("0") rounds to a whole percent. For example, 0.337 shows as "34%".
            sliderValue.transform.Find("Text").GetComponent<Text>().text = (masteryValue * 100).ToString("0") + "%";
        }
        else
        {
            optionSection.Find("TextOpt0").gameObject.SetActive(false);
        }

        // Rows 1-3 are hidden before filling, so rows left over from a previously shown gear do
        // not stay visible when this gear has fewer positive stats.
        for (int i = 1; i < 4; i++)
        {
            optionSection.Find("TextOpt" + i).gameObject.SetActive(false);
        }

        // Dictionary's Enumerator is a struct, and later sections reuse this variable by assigning
        // a new enumerator to it.
        Dictionary<Attribute, float>.Enumerator dicEnum = dicAttribute.GetEnumerator();
        while (dicEnum.MoveNext())
        {
            KeyValuePair<Attribute, float> kPair = dicEnum.Current;
            // Only positive stats take a row, so zero stats leave no gap.
            if (kPair.Value > 0)
            {
                // The stat's enum value is passed as an int id together with its value, into the
                // row that matches the current count.
                AssembleInfoOpt(optionSection.Find("TextOpt" + count), (int)kPair.Key, kPair.Value);
                optionSection.Find("TextOpt" + count).gameObject.SetActive(true);
                count++;

                // Listing stops after three stats, since only TextOpt1 to TextOpt3 exist. Positive
                // stats after the third are not shown.
                if (count >= 4)
                {
                    break;
                }
            }
        }

        // The disassemble row always shows the MagicPowderCount, whatever the gear's grade or
        // slot.
        Transform disassembleSection = transformEquipmentInfo.Find("Sections/DisassembleSection");
        // The format adds thousands separators and always keeps one digit. For example, 1234567
        // shows as "1,234,567" and 0 shows as "0".
        disassembleSection.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,###,##0");

        // NOTE: OptionChange + DankestOptionRare + AttrEnchant + RuneEnchant (EnchantArea) + BlessOption
        // AssembleStatChange
        HeroGear oldHeroGear = null;
        // The comparison is made against whatever the selected character has equipped in the same
        // slot as this gear. When that slot is empty, the comparison section and its divider are
        // hidden.
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate (EquippedHeroGear gear) { return gear.SlotId == heroGear.EquippedSlotId; }) != null)
        {
            // The same Find runs twice: once to test for a match and once to take the matched
            // entry's HeroGear.
            oldHeroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(delegate (EquippedHeroGear gear) { return gear.SlotId == heroGear.EquippedSlotId; }).HeroGear;
        }

        if (oldHeroGear != null)
        {
            // Clear is required before refilling, because Dictionary.Add throws when a key is
            // already present.
            dicAttribute.Clear();
            // Each value is this gear's total minus the equipped gear's total, so a positive value
            // is a gain over the equipped gear. For example, TotalStrength 40 against 25 gives 15.
            dicAttribute.Add(Attribute.Strength, heroGear.TotalStrength - oldHeroGear.TotalStrength);
            dicAttribute.Add(Attribute.Agility, heroGear.TotalAgility - oldHeroGear.TotalAgility);
            dicAttribute.Add(Attribute.Intelligence, heroGear.TotalIntelligence - oldHeroGear.TotalIntelligence);
            dicAttribute.Add(Attribute.Stamina, heroGear.TotalStamina - oldHeroGear.TotalStamina);
            dicAttribute.Add(Attribute.MaxHp, heroGear.TotalMaxHp - oldHeroGear.TotalMaxHp);
            dicAttribute.Add(Attribute.MaxMp, heroGear.TotalMaxMp - oldHeroGear.TotalMaxMp);
            dicAttribute.Add(Attribute.PhysicalOffense, heroGear.TotalPhysicalOffense - oldHeroGear.TotalPhysicalOffense);
            dicAttribute.Add(Attribute.MagicalOffense, heroGear.TotalMagicalOffense - oldHeroGear.TotalMagicalOffense);
            dicAttribute.Add(Attribute.PhysicalDefense, heroGear.TotalPhysicalDefense - oldHeroGear.TotalPhysicalDefense);
            dicAttribute.Add(Attribute.MagicalDefense, heroGear.TotalMagicalDefense - oldHeroGear.TotalMagicalDefense);
            dicAttribute.Add(Attribute.Accuracy, heroGear.TotalAccuracy - oldHeroGear.TotalAccuracy);
            dicAttribute.Add(Attribute.Dodge, heroGear.TotalDodge - oldHeroGear.TotalDodge);
            dicAttribute.Add(Attribute.Critical, heroGear.TotalCritical - oldHeroGear.TotalCritical);
            dicAttribute.Add(Attribute.Block, heroGear.TotalBlock - oldHeroGear.TotalBlock);
            dicAttribute.Add(Attribute.AttackSpeed, heroGear.TotalAttackSpeed - oldHeroGear.TotalAttackSpeed);
            dicAttribute.Add(Attribute.MoveSpeed, heroGear.TotalMoveSpeed - oldHeroGear.TotalMoveSpeed);
            // Amp totals are fractional, so their difference is scaled by 10000 before display.
            // For example, 0.015 - 0.010 = 0.005, which becomes 50.
            dicAttribute.Add(Attribute.PhysicalOffenseAmp, (heroGear.TotalPhysicalOffenseAmp - oldHeroGear.TotalPhysicalOffenseAmp) * 10000.0f);
            dicAttribute.Add(Attribute.MagicalOffenseAmp, (heroGear.TotalMagicalOffenseAmp - oldHeroGear.TotalMagicalOffenseAmp) * 10000.0f);
            dicAttribute.Add(Attribute.HpAmp, (heroGear.TotalHpAmp - oldHeroGear.TotalHpAmp) * 10000.0f);
            dicAttribute.Add(Attribute.MpAmp, (heroGear.TotalMpAmp - oldHeroGear.TotalMpAmp) * 10000.0f);
            // Per-second, per-hit, damage and all-stat differences are added as plain differences,
            // without the 10000 scaling used for the amp values.
            dicAttribute.Add(Attribute.HpPerSecond, heroGear.TotalHpPerSecond - oldHeroGear.TotalHpPerSecond);
            dicAttribute.Add(Attribute.MpPerSecond, heroGear.TotalMpPerSecond - oldHeroGear.TotalMpPerSecond);
            dicAttribute.Add(Attribute.HpPerHit, heroGear.TotalHpPerHit - oldHeroGear.TotalHpPerHit);
            dicAttribute.Add(Attribute.MpPerHit, heroGear.TotalMpPerHit - oldHeroGear.TotalMpPerHit);
            dicAttribute.Add(Attribute.AddDamage, heroGear.TotalAddDamage - oldHeroGear.TotalAddDamage);
            dicAttribute.Add(Attribute.DamageReduction, heroGear.TotalDamageReduction - oldHeroGear.TotalDamageReduction);
            // The reflex difference is taken from TotalOptDamageReflex on both pieces.
            dicAttribute.Add(Attribute.DamageReflex, heroGear.TotalOptDamageReflex - oldHeroGear.TotalOptDamageReflex);
            dicAttribute.Add(Attribute.AllStat, heroGear.TotalAllStat - oldHeroGear.TotalAllStat);

            dicEnum = dicAttribute.GetEnumerator();
            while (dicEnum.MoveNext())
            {
                KeyValuePair<Attribute, float> kPair = dicEnum.Current;
                // Each stat difference gets its own line: gains use colour 6 and losses use colour
                // 8. Stats that are equal on both pieces produce no line.
                if (kPair.Value > 0)
                {
                    // The gain and loss calls differ only in the colour argument passed with the
                    // same stat and value.
                    CreateInfoOpt(transformResult.Find("TextOptionChange"), (int)kPair.Key, kPair.Value, 6);
                }
                else if (kPair.Value < 0)
                {
                    CreateInfoOpt(transformResult.Find("TextOptionChange"), (int)kPair.Key, kPair.Value, 8);
                }
            }

            // When the two pieces have equal totals, no lines are added, but the section and its
            // divider are still shown.
            transformResult.Find("TextOptionChange").gameObject.SetActive(true);
            transformResult.Find("ImageSplit1").gameObject.SetActive(true);
        }
        else
        {
            transformResult.Find("TextOptionChange").gameObject.SetActive(false);
            transformResult.Find("ImageSplit1").gameObject.SetActive(false);
        }

        // AssembleDankestOptionRare
        if (heroGear.Grade > 1)
        {
            // count here records how many positive rare options were added, and the "none" text
            // depends on it.
            count = 0;
            dicAttribute.Clear();
            // Opt values are cast to float and passed as stored, without the 10000 scaling used
            // for amp values in the comparison.
            dicAttribute.Add(Attribute.Strength, (float)heroGear.OptStrength);
            dicAttribute.Add(Attribute.Agility, (float)heroGear.OptAgility);
            dicAttribute.Add(Attribute.Intelligence, (float)heroGear.OptIntelligence);
            dicAttribute.Add(Attribute.Stamina, (float)heroGear.OptStamina);
            dicAttribute.Add(Attribute.MaxHp, (float)heroGear.OptMaxHp);
            dicAttribute.Add(Attribute.MaxMp, (float)heroGear.OptMaxMp);
            dicAttribute.Add(Attribute.PhysicalOffense, (float)heroGear.OptPhysicalOffense);
            dicAttribute.Add(Attribute.MagicalOffense, (float)heroGear.OptMagicalOffense);
            dicAttribute.Add(Attribute.PhysicalDefense, (float)heroGear.OptPhysicalDefense);
            dicAttribute.Add(Attribute.MagicalDefense, (float)heroGear.OptMagicalDefense);
            dicAttribute.Add(Attribute.Accuracy, (float)heroGear.OptAccuracy);
            dicAttribute.Add(Attribute.Dodge, (float)heroGear.OptDodge);
            dicAttribute.Add(Attribute.Critical, (float)heroGear.OptCritical);
            dicAttribute.Add(Attribute.Block, (float)heroGear.OptBlock);
            dicAttribute.Add(Attribute.AttackSpeed, (float)heroGear.OptAttackSpeed);
            dicAttribute.Add(Attribute.MoveSpeed, (float)heroGear.OptMoveSpeed);
            dicAttribute.Add(Attribute.PhysicalOffenseAmp, (float)heroGear.OptPhysicalOffenseAmp);
            dicAttribute.Add(Attribute.MagicalOffenseAmp, (float)heroGear.OptMagicalOffenseAmp);
            dicAttribute.Add(Attribute.HpAmp, (float)heroGear.OptHpAmp);
            dicAttribute.Add(Attribute.MpAmp, (float)heroGear.OptMpAmp);
            dicAttribute.Add(Attribute.HpPerSecond, (float)heroGear.OptHpPerSecond);
            dicAttribute.Add(Attribute.MpPerSecond, (float)heroGear.OptMpPerSecond);
            dicAttribute.Add(Attribute.HpPerHit, (float)heroGear.OptHpPerHit);
            dicAttribute.Add(Attribute.MpPerHit, (float)heroGear.OptMpPerHit);
            dicAttribute.Add(Attribute.AddDamage, (float)heroGear.OptAddDamage);
            dicAttribute.Add(Attribute.DamageReduction, (float)heroGear.OptDamageReduction);
            dicAttribute.Add(Attribute.DamageReflex, (float)heroGear.OptDamageReflex);
            dicAttribute.Add(Attribute.AllStat, (float)heroGear.OptAllStat);

            dicEnum = dicAttribute.GetEnumerator();
            while (dicEnum.MoveNext())
            {
                KeyValuePair<Attribute, float> kPair = dicEnum.Current;
                if (kPair.Value > 0)
                {
                    // Each positive rare option is added as a line under TextOptionRare, with no
                    // colour argument.
                    CreateInfoOpt(transformResult.Find("TextOptionRare"), (int)kPair.Key, kPair.Value);
                    count++;
                }
            }

            // The "none" text appears when no rare option is positive.
            if (count > 0)
            {
                transformResult.Find("TextOptionRare/TextNo").gameObject.SetActive(false);
            }
            else
            {
                transformResult.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
            }
        }
        else
        {
            // Grade 1 or lower always shows the "none" text and lists no rare options.
            transformResult.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
        }

        // AssembleAttrEnchant
        Transform element = transformResult.Find("TextOptionElement");
        if (heroGear.attrEnchantEnabled == true)
        {
            // The maximum elemental enchant level comes from the grade table entry that matches
            // this gear's grade.
            int maxEnchantLevel = Config.instance.GradeList.Find(delegate (Grade a) { return a.GradeId == heroGear.Grade; }).MaxGearAttrEnchantLevel;
            // The format receives the current enchant level followed by the grade's maximum level.
            element.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, maxEnchantLevel);

            element.gameObject.SetActive(true);
            transformResult.Find("ImageSplit2").gameObject.SetActive(true);

            // At level 0 no attributes are listed and only the "none" text shows.
            if (heroGear.AttrEnchantLevel == 0)
            {
                element.Find("TextNo").gameObject.SetActive(true);
                // Both attribute rows, TextAttr0 and TextAttr1, are hidden while the level is 0.
                for (int i = 0; i < 2; i++)
                {
                    element.Find("TextAttr" + i).gameObject.SetActive(false);
                }
            }
            else
            {
                element.Find("TextNo").gameObject.SetActive(false);
                // Entries are shown in list order in the two slots. A list longer than two shows
                // only its first two entries.
                List<GearAttrEnchantLevelAttr> attrData = heroGear.GetGearAttrEnchantLevelAttrList();
                // There are two attribute slots. Slots beyond the attribute list's count are
                // hidden.
                for (int i = 0; i < 2; i++)
                {
                    if (i < attrData.Count)
                    {
                        Transform transformAttr = element.Find("TextAttr" + i);
                        transformAttr.gameObject.SetActive(true);
                        transformAttr.GetComponent<Text>().text = Config.instance.GetAttrName(attrData[i].AttrId);
                        // The icon suffix is the last two digits of the gear type's enchant
                        // material id. For example, a material id of 12345 gives 45, which loads
                        // "elem_45".
                        transformAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + (Config.instance.GearTypeList.Find(delegate (GearType a) { return a.GearTypeId == heroGear.GearType; }).AttrEnchantMaterialItemId % 100));
                        // FormatAttributeValue turns the raw value into display text for that
                        // attribute before it is placed into the A03_TXT_207 format.
                        transformAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(attrData[i].AttrId, attrData[i].Value));
                    }
                    else
                    {
                        element.Find("TextAttr" + i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            element.gameObject.SetActive(false);
            transformResult.Find("ImageSplit2").gameObject.SetActive(false);
        }

        // AssembleRuneEnchant
        Transform piercing = transformResult.Find("TextOptionPiercing");
        // A missing grade entry would make grade.RuneEnchantEnabled throw. That read happens only
        // when heroGear.RuneEnchantEnabled is true, because && stops early otherwise.
        Grade grade = Config.instance.GradeList.Find(delegate (Grade a) { return a.GradeId == heroGear.Grade; });
        // Runes are shown only when both the gear and its grade allow rune enchanting.
        if (heroGear.RuneEnchantEnabled == true && grade.RuneEnchantEnabled == true)
        {
            piercing.gameObject.SetActive(true);
            transformResult.Find("ImageSplit3").gameObject.SetActive(true);
            piercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
            // Every rune defined for the gear's type is collected, and the number found sets how
            // many TextP rows are filled.
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(delegate (GearTypeRune a) { return a.GearType == heroGear.GearType; });
            // Every child whose name starts with "TextP" is hidden first, so extra rows left from
            // a gear type with more runes do not stay visible.
            foreach (Transform runeRow in piercing)
            {
                if (runeRow.name.StartsWith("TextP"))
                    runeRow.gameObject.SetActive(false);
            }
            transformResult.Find("ImageSplit3").gameObject.SetActive(true);
            piercing.gameObject.SetActive(true);
            // Each rune the gear type allows gets a row TextP{i}. A rune the gear already has
            // shows its attribute and value. A rune it lacks shows the rune's base attribute with
            // a value of "0".
            for (int i = 0; i < listRune.Count; ++i)
            {
                // A TextP{i} child must exist for every rune of the type, because runeObj is used
                // without a null check.
                Transform runeObj = piercing.Find("TextP" + i);

                runeObj.gameObject.SetActive(true);
                // The gear's own rune list is matched by RuneId, and the result decides which
                // branch fills this row.
                HeroGearRune hgr = heroGear.HeroGearRuneList.Find(delegate (HeroGearRune a) { return a.RuneId == listRune[i].RuneId; });
                if (hgr != null)
                {
                    runeObj.GetComponent<Text>().text = Config.instance.GetAttrName(hgr.AttrId);
                    GearRune gr = Config.instance.GearRuneList.Find(delegate (GearRune a) { return a.RuneId == hgr.RuneId; });
                    // As with the elemental icon, the socket sprite uses the last two digits of
                    // the rune material id.
                    runeObj.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gr.MaterialItemId % 100));
                    runeObj.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(hgr.AttrId, hgr.Value);
                    // A setting counts only when its gear id, grade and rune id all match this
                    // gear and rune.
                    GearRuneEnchantSetting gs = Config.instance.GearRuneEnchantSettingList.Find(delegate (GearRuneEnchantSetting a) { return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == hgr.RuneId; });
                    if (gs != null)
                    {
                        runeObj.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(hgr.AttrId, gs.MaxValue));
                        // A missing setting or a non-positive maximum shows fixed text instead of
                        // a maximum value.
                        if (gs.MaxValue <= 0)
                        {
                            runeObj.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        runeObj.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
                else
                {
                    // For a rune the gear lacks, the rune definition supplies the name and icon.
                    // GearRuneList must contain the rune, or reading gr.AttrId throws.
                    GearRune gr = Config.instance.GearRuneList.Find(delegate (GearRune a) { return a.RuneId == listRune[i].RuneId; });
                    runeObj.GetComponent<Text>().text = Config.instance.GetAttrName(gr.AttrId);
                    runeObj.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gr.MaterialItemId % 100));
                    // The value is the literal string "0"; it does not go through
                    // FormatAttributeValue.
                    runeObj.Find("Text").GetComponent<Text>().text = "0";
                    // The setting lookup uses the type's rune id here, because there is no hero
                    // rune to take it from.
                    GearRuneEnchantSetting gs = Config.instance.GearRuneEnchantSettingList.Find(delegate (GearRuneEnchantSetting a) { return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId; });
                    if (gs != null)
                    {
                        runeObj.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gr.AttrId, gs.MaxValue));
                        if (gs.MaxValue <= 0)
                        {
                            runeObj.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        runeObj.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
            }
        }
        else
        {
            piercing.gameObject.SetActive(false);
            transformResult.Find("ImageSplit3").gameObject.SetActive(false);
        }

        // AssembleBlessOption
        dicAttribute.Clear();
        // Only five stats can come from blessing. The dictionary is filled even for unblessed gear
        // but is read only when GetIsBlessed is true.
        dicAttribute.Add(Attribute.Strength, (float)heroGear.BlessStrength);
        dicAttribute.Add(Attribute.Agility, (float)heroGear.BlessAgility);
        dicAttribute.Add(Attribute.Intelligence, (float)heroGear.BlessIntelligence);
        dicAttribute.Add(Attribute.Stamina, (float)heroGear.BlessStamina);
        dicAttribute.Add(Attribute.Critical, (float)heroGear.BlessCritical);
        if (GetIsBlessed(heroGear) == true)
        {
            dicEnum = dicAttribute.GetEnumerator();
            while (dicEnum.MoveNext())
            {
                KeyValuePair<Attribute, float> kPair = dicEnum.Current;
                if (kPair.Value > 0)
                {
                    // Every positive blessing stat is passed to AssembleInfoOpt with the same
                    // TextBless target.
                    AssembleInfoOpt(transformResult.Find("TextOptionBless/TextBless"), (int)kPair.Key, kPair.Value);
                }
            }

            transformResult.Find("TextOptionBless").gameObject.SetActive(true);
            transformResult.Find("ImageSplit4").gameObject.SetActive(true);
        }
        else
        {
            // Unblessed gear hides the bless section and its divider, which matches the hidden
            // marker in the header.
            transformResult.Find("TextOptionBless").gameObject.SetActive(false);
            transformResult.Find("ImageSplit4").gameObject.SetActive(false);
        }

        // The popup is made visible only after every section has been filled.
        transform.Find("PopupInfo").gameObject.SetActive(true);
        transform.Find("PopupInfo/ImageEquipmentOptions").gameObject.SetActive(true);
        transform.Find("PopupInfo/ImageEquipmentInfo").gameObject.SetActive(true);

        // Old listeners are removed first, so opening the popup repeatedly does not stack several
        // close handlers on the button.
        transformEquipmentInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // The new listener calls CloseGearPopup when the close button is clicked.
        transformEquipmentInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseGearPopup();
        });
        // InsertSoundEvent runs on every open, after the button's listeners have been reset.
        InsertSoundEvent(transformEquipmentInfo.Find("ButtonClose"), 1);
    }
}
