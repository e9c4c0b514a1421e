/*
 * Builds and drives the pet screen's popups and its pet commands. The bead-info, step-help, alert
 * and pet-buff popups are each made from a bundle prefab on first open, filled with text once, and
 * refreshed each time they are shown. The Send methods check local rules, show a toast and stop on
 * failure, or else raise an event. The matching public Update methods take the result and apply it
 * to the local pet lists and slot views. Fields such as m_nUnEquipPetSlotId and
 * m_pastPetInventoryList carry context from a Send call to its Update call, so each Send must run
 * before its Update.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public partial class PopupPetControl : MonoBehaviour
{
    /// <summary>
    /// Shows one bead's details and rebuilds its button handlers for that bead. The popup is built
    /// only on the first call, guarded by m_bCreateBeadInfo. After that it is reused, so every
    /// field and listener below is overwritten on each open.
    /// </summary>
    void OpenBeadInfoPopup(HeroBead heroBead)
    {
        // Create must come before Init, because Init looks up by name the objects that Create
        // adds.
        if (!m_bCreateBeadInfo)
        {
            CreateBeadInfoPopup();
            InitBeadInfoPopup();

            m_bCreateBeadInfo = true;
        }

        Transform trnfBeadInfo = transform.Find("PopupBeadInfo/PopupBackground");

        // The format string comes from the localized dictionary and takes two arguments, {0} the
        // bead's name and {1} its rank id.
        trnfBeadInfo.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_041"], heroBead.BeadLevel.Name, heroBead.BeadRankId);
        trnfBeadInfo.Find("TextName").GetComponent<Text>().color = this.GetGradeColor32(heroBead.BeadLevel.Grade);

        // bead grade, img, value
        trnfBeadInfo.Find("Sections/BeadSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("equipments", "grd_" + heroBead.BeadLevel.Grade.ToString("D2"));
        // The frame sprite name uses a two-digit grade, so grade 3 loads "grd_03". The bead sprite
        // name is "Beads_" followed by the bead id.
        trnfBeadInfo.Find("Sections/BeadSection/Slot/ImageBead").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "Beads_" + heroBead.BeadId);
        // The "#,###,##0" format groups digits and still prints a single 0 when the value is zero,
        // so 1234567 shows as "1,234,567".
        trnfBeadInfo.Find("Sections/BeadSection/TextBP/TextValue").GetComponent<Text>().text = heroBead.BeadLevel.BattlePower.ToString("#,###,##0");
        trnfBeadInfo.Find("Sections/BeadSection/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_043"], heroBead.Level.ToString());
        
        trnfBeadInfo.Find("Sections/DescriptionSection/TextDescription0").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_045"], Config.instance.GetAttrName(heroBead.BeadLevel.AttrId));

        trnfBeadInfo.Find("Sections/OptionSection/TextOption0").GetComponent<Text>().text = Config.instance.GetAttrName(heroBead.BeadLevel.AttrId);
        trnfBeadInfo.Find("Sections/OptionSection/TextOption0/TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroBead.BeadLevel.AttrId, heroBead.BeadLevel.Value);

        // button event set

        trnfBeadInfo.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners are cleared before each AddListener because the popup object is reused.
        // Without the clear, each open would stack another handler, and one click would send the
        // request several times.
        trnfBeadInfo.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendBeadEquip();
        });

        trnfBeadInfo.Find("Sections/ButtonSection/ButtonUnEquip").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfBeadInfo.Find("Sections/ButtonSection/ButtonUnEquip").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendBeadUnEquip();
        });

        trnfBeadInfo.Find("Sections/ButtonSection/ButtonLevelUp").GetComponent<Button>().onClick.RemoveAllListeners();
        // The lambda captures heroBead, so the level-up view works on the bead this popup was
        // opened for. It switches the inventory toggle and sets m_selectedLevelUpBead before the
        // display refresh reads it, then hides this popup.
        trnfBeadInfo.Find("Sections/ButtonSection/ButtonLevelUp").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_trnfBeadInventory.Find("ToggleFabricating").GetComponent<Toggle>().isOn = true;
            m_selectedLevelUpBead = heroBead;
            ActivateBeadLeftDisplay(1);
            UpdateBeadLevelUpDisplay();

            CloseBeadInfoPopup();
        });

        InsertSoundEvent(trnfBeadInfo.Find("Sections/ButtonSection/ButtonEquip"));
        InsertSoundEvent(trnfBeadInfo.Find("Sections/ButtonSection/ButtonUnEquip"));
        InsertSoundEvent(trnfBeadInfo.Find("Sections/ButtonSection/ButtonLevelUp"));

        // m_bIsInvenBead picks which of the equip and unequip buttons is visible. Exactly one of
        // the two is shown and the other is hidden.
        if (m_bIsInvenBead)
        {
            trnfBeadInfo.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(true);
            trnfBeadInfo.Find("Sections/ButtonSection/ButtonUnEquip").gameObject.SetActive(false);
        }
        else
        {            
            trnfBeadInfo.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(false);
            trnfBeadInfo.Find("Sections/ButtonSection/ButtonUnEquip").gameObject.SetActive(true);
        }

        // trnfBeadInfo points at the PopupBackground child, so its parent, the PopupBeadInfo root,
        // is the object that gets activated.
        trnfBeadInfo.parent.gameObject.SetActive(true);
    }

    void CloseBeadInfoPopup()
    {
        Transform trnfBeadInfo = transform.Find("PopupBeadInfo");

        trnfBeadInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only hides PopupAlert. If the alert has never been created, Find returns null and this
    /// throws.
    /// </summary>
    void ClosePopIpAlert()
    {
        Transform trnfPetAlert = transform.Find("PopupAlert");
        trnfPetAlert.gameObject.SetActive(false);
    }

    void CreateBeadStepHelpPopup()
    {
        // The clone is renamed so later transform.Find calls can locate it by a fixed path. Zero
        // offsets make its edges sit exactly on its anchors inside this transform.
        RectTransform trnfBeadStepHelp = MonoBehaviour.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_pet", "PopupBeadStepHelp")).GetComponent<RectTransform>();
        trnfBeadStepHelp.name = "PopupBeadStepHelp";
        trnfBeadStepHelp.SetParent(this.transform);
        trnfBeadStepHelp.anchoredPosition3D = Vector3.zero;
        trnfBeadStepHelp.localScale = Vector3.one;
        trnfBeadStepHelp.offsetMin = Vector2.zero;
        trnfBeadStepHelp.offsetMax = Vector2.zero;
    }

    /// <summary>
    /// Fills the step-help popup with static text and prices, and is called only once, right after
    /// it is created.
    /// </summary>
    void InitBeadStepHelpPopup()
    {
        Transform trnfsBeadMakeStepHelp = transform.Find("PopupBeadStepHelp/ImageGradeHelpBg");
        trnfsBeadMakeStepHelp.Find("TextHelp").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_057"];

        // The prefab needs one child named BeadGrade0, BeadGrade1 and so on for each entry in
        // BeadMakeStepList. A missing child makes Find return null, and the GetComponent call then
        // throws.
        for (int i = 0; i < Config.instance.BeadMakeStepList.Count; i++)
        {
            trnfsBeadMakeStepHelp.Find("BeadGrade" + i + "/ImagePriceBg/Text").GetComponent<Text>().text = Config.instance.BeadMakeStepList[i].Make1xBeadPowder.ToString("#,##0");
        }

        trnfsBeadMakeStepHelp = transform.Find("PopupBeadStepHelp/ImageGradeBg");
        trnfsBeadMakeStepHelp.Find("BeadGrade/TextGrade").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_059"], 1);
        // Reads entry 0, so BeadMakeStepList must not be empty here.
        trnfsBeadMakeStepHelp.Find("BeadGrade/ImagePriceBg/Text").GetComponent<Text>().text = Config.instance.BeadMakeStepList[0].Make1xBeadPowder.ToString("#,##0");

        trnfsBeadMakeStepHelp.Find("ButtonUpgrade/Text").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_052"];
        trnfsBeadMakeStepHelp.Find("ButtonUpgrade/ImagePriceBg/Text").GetComponent<Text>().text = Config.instance.GameConfig.BeadMakeStepChangeUnOwnDia.ToString();
                
        trnfsBeadMakeStepHelp = transform.Find("PopupBeadStepHelp/ImageUpgradeBg");
        trnfsBeadMakeStepHelp.Find("TextHelp").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_058"];

        Transform trnfBtnClose = transform.Find("PopupBeadStepHelp/ButtonClose");
        trnfBtnClose.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_023"];
        trnfBtnClose.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfBtnClose.GetComponent<Button>().onClick.AddListener(() => CloseBeadStepHelpPopup());

        InsertSoundEvent(trnfBtnClose);
    }

    void OpenBeadStepHelpPopup()
    {
        // The step-help popup is built lazily, like the bead-info popup, with its own creation
        // flag.
        if (!m_bCreateBeadStepHelp)
        {
            CreateBeadStepHelpPopup();
            InitBeadStepHelpPopup();

            m_bCreateBeadStepHelp = true;
        }

        Transform trnfBeadStepHelp = transform.Find("PopupBeadStepHelp");
        trnfBeadStepHelp.gameObject.SetActive(true);
    }

    void CloseBeadStepHelpPopup()
    {
        Transform trnfBeadStepHelp = transform.Find("PopupBeadStepHelp");
        trnfBeadStepHelp.gameObject.SetActive(false);

    }

    void CreateAlertPopup()
    {
        // This guard relies on m_bCreateAlert, which only OpenAlertPopup sets. The guard therefore
        // stops a second creation only after the alert has been opened once.
        if (m_bCreateAlert)
        {
            return;
        }

        Transform trnfPopupAlert = MonoBehaviour.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_pet", "PopupAlert")).transform;
        trnfPopupAlert.GetComponent<RectTransform>().SetSiblingIndex(2);
        trnfPopupAlert.name = "PopupAlert";
        trnfPopupAlert.SetParent(this.transform);
        trnfPopupAlert.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        trnfPopupAlert.GetComponent<RectTransform>().localScale = Vector3.one;
        trnfPopupAlert.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        trnfPopupAlert.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }

    /// <summary>
    /// Sets the fixed title and button text and attaches the click sounds once. The per-open click
    /// actions are assigned later in OpenAlertPopup.
    /// </summary>
    void InitAlertPopup()
    {
        // set string
        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");
        trnfPopupAlert.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_009"];

        trnfPopupAlert.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_024"];
        trnfPopupAlert.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_025"];

        InsertSoundEvent(trnfPopupAlert.Find("ButtonClose"));
        InsertSoundEvent(trnfPopupAlert.Find("ButtonCancel"));
        InsertSoundEvent(trnfPopupAlert.Find("ButtonApply"));
    }

    /// <summary>
    /// Shows the shared confirm dialog with new text and handlers on each call. Apply always runs
    /// callBack. The close and cancel buttons either just hide the dialog or, when cancelCallBack
    /// is given, call only that. Neither callback hides the dialog itself, so a caller that passes
    /// one must close it when done.
    /// </summary>
    void OpenAlertPopup(string sDisplayText, UnityAction callBack, UnityAction cancelCallBack = null)
    {
        if (!m_bCreateAlert)
        {
            CreateAlertPopup();
            InitAlertPopup();

            m_bCreateAlert = true;
        }

        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");
        // Resets the sibling index to 2 on each open, because a popup created after the alert
        // could otherwise draw on top of it.
        transform.Find("PopupAlert").GetComponent<RectTransform>().SetSiblingIndex(2);

        trnfPopupAlert.Find("Display/Text").GetComponent<Text>().text = sDisplayText;

        // With no cancel handler, both the close and cancel buttons simply hide the dialog.
        if(cancelCallBack == null)
        {
            trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseAlertPopup(); });

            trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() => { CloseAlertPopup(); });
        }
        else
        {
            // With a cancel handler, both buttons call only that handler, and the dialog stays
            // visible unless the handler closes it.
            trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { cancelCallBack(); });

            trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() => { cancelCallBack(); });
        }

        trnfPopupAlert.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupAlert.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
        {
            callBack();
        });

        trnfPopupAlert.parent.gameObject.SetActive(true);
    }

    void CloseAlertPopup()
    {
        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");
        trnfPopupAlert.parent.gameObject.SetActive(false);    
    }

    /// <summary>
    /// The new popup's transform is stored in m_trnfPetBuffPopup. A non-null value there is what
    /// marks this popup as already built, instead of a bool flag.
    /// </summary>
    void CreatePetBuffPopup()
    {
        RectTransform rtPetBuffPopup = null;
        m_trnfPetBuffPopup = CreateObject(this.transform, "PopupBuff").transform;
        rtPetBuffPopup = m_trnfPetBuffPopup.GetComponent<RectTransform>();
        rtPetBuffPopup.name = "PopupPetBuff";
        rtPetBuffPopup.SetParent(this.transform);
        rtPetBuffPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        rtPetBuffPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        rtPetBuffPopup.GetComponent<RectTransform>().localScale = Vector3.one;
        rtPetBuffPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }

    /// <summary>
    /// The ButtonClose handler is set here only once, since it never changes between opens.
    /// </summary>
    void InitPetBuffPopup()
    {
        Transform trnfPopupPetBuff = m_trnfPetBuffPopup.Find("PopupBackground");
        trnfPopupPetBuff.Find("TextName").GetComponent<Text>().text = Config.instance.Dic["A31_NAME_008"];
        trnfPopupPetBuff.Find("TextName/TextDesc").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_069"];
        trnfPopupPetBuff.Find("ScrollView/Viewport/Sections/BaseSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_067"];
        trnfPopupPetBuff.Find("ScrollView/Viewport/Sections/RaritySection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_068"];

        trnfPopupPetBuff.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupPetBuff.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePetBuffPopup);
    }

    /// <summary>
    /// Rebuilds both stat lists from the selected character's current pet buffs on every open. Rows
    /// are reused or added, and any rows not needed stay hidden. The model camera is put to sleep
    /// while the popup shows, and ClosePetBuffPopup revives it.
    /// </summary>
    void OpenPetBuffPopup()
    {
        if (m_trnfPetBuffPopup == null)
        {
            CreatePetBuffPopup();
            InitPetBuffPopup();
        }

        Transform trnfBaseBuffGroup = m_trnfPetBuffPopup.Find("PopupBackground/ScrollView/Viewport/Sections/BaseSection/StatGroup");
        Transform trnfRarityBuffGroup = m_trnfPetBuffPopup.Find("PopupBackground/ScrollView/Viewport/Sections/RaritySection/StatGroup");

        Dictionary<Attribute, float> dicBaseBuff = new Dictionary<Attribute, float>();
        int nBaseBuffObjectIndex = 0;

        List<EquippedPet> equippedPetList = Config.instance.SelectedPlayCharacter.EquippedPetList;

        dicBaseBuff.Clear();
        nBaseBuffObjectIndex = 0;

        // Each attribute may appear only once per dictionary, since Dictionary.Add throws on a
        // duplicate key. Some attributes appear in both the base and the rarity list and are shown
        // in both sections.
        dicBaseBuff.Add(Attribute.PhysicalOffense, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.PhysicalOffense, 0));
        dicBaseBuff.Add(Attribute.MagicalOffense, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.MagicalOffense, 0));
        dicBaseBuff.Add(Attribute.PhysicalDefense, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.PhysicalDefense, 0));
        dicBaseBuff.Add(Attribute.MagicalDefense, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.MagicalDefense, 0));

        dicBaseBuff.Add(Attribute.Accuracy, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.Accuracy, 1));
        dicBaseBuff.Add(Attribute.MaxHp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.MaxHp, 1));
        dicBaseBuff.Add(Attribute.Dodge, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.Dodge, 0));
        dicBaseBuff.Add(Attribute.AddDamage, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.AddDamage, 0));
        dicBaseBuff.Add(Attribute.HpPerHit, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.HpPerHit, 0));
        // The HpAmp buff is divided by 100 before it is formatted, so a returned 1500 is shown as
        // 15.
        dicBaseBuff.Add(Attribute.HpAmp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.HpAmp, 0) / 100);
        dicBaseBuff.Add(Attribute.MoveSpeed, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.MoveSpeed, 0));
        
        // All rows are hidden first, so rows left over from an earlier, longer list stay hidden.
        for (int i = 0; i < trnfBaseBuffGroup.childCount; i++)        
            trnfBaseBuffGroup.GetChild(i).gameObject.SetActive(false);
        
        foreach (KeyValuePair<Attribute, float> pair in dicBaseBuff)
        {
            Transform baseBuffStat = null;

            // Existing children are reused by index, and a new row is added once the index passes
            // childCount. With 5 existing children and 11 entries, rows 0 to 4 are reused and the
            // other six come from CreateObject.
            if (nBaseBuffObjectIndex >= trnfBaseBuffGroup.childCount)
            {
                baseBuffStat = CreateObject(trnfBaseBuffGroup, "TextBuffStat").transform;
            }
            else
            {
                baseBuffStat = trnfBaseBuffGroup.GetChild(nBaseBuffObjectIndex);
            }

            if (baseBuffStat == null)
            {
                baseBuffStat = CreateObject(trnfBaseBuffGroup, "TextBuffStat").transform;
            }

            baseBuffStat.GetComponent<Text>().text = Config.instance.GetAttrName((int)pair.Key);
            baseBuffStat.Find("TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)pair.Key, pair.Value);

            baseBuffStat.gameObject.SetActive(true);
            ++nBaseBuffObjectIndex;
        }

        Dictionary<Attribute, float> dicRarityBuff = new Dictionary<Attribute, float>();
        int nRarityBuffObjectIndex = 0;

        dicRarityBuff.Clear();
        nRarityBuffObjectIndex = 0;

        // The rarity section is filled by the same hide, reuse or create, and show steps as the
        // base section.
        dicRarityBuff.Add(Attribute.DamageReflex, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.DamageReflex, 0));
        dicRarityBuff.Add(Attribute.HpPerHit, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.HpPerHit, 0));
        dicRarityBuff.Add(Attribute.DamageReduction, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.DamageReduction, 0));
        dicRarityBuff.Add(Attribute.HpAmp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.HpAmp, 0) / 100);
        dicRarityBuff.Add(Attribute.Dodge, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.Dodge, 0));
        dicRarityBuff.Add(Attribute.AddDamage, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.AddDamage, 0));
        dicRarityBuff.Add(Attribute.Critical, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.Critical, 0));
        dicRarityBuff.Add(Attribute.MaxHp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.MaxHp, 2));
        dicRarityBuff.Add(Attribute.Accuracy, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.Accuracy, 2));
        dicRarityBuff.Add(Attribute.PhysicalOffenseAmp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.PhysicalOffenseAmp, 0));
        dicRarityBuff.Add(Attribute.MagicalOffenseAmp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.MagicalOffenseAmp, 0));
        dicRarityBuff.Add(Attribute.PhysicalDefenseAmp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.PhysicalDefenseAmp, 0));
        dicRarityBuff.Add(Attribute.MagicalDefenseAmp, Config.instance.SelectedPlayCharacter.GetPetBuff(Attribute.MagicalDefenseAmp, 0));

        for (int i = 0; i < trnfRarityBuffGroup.childCount; i++)
            trnfRarityBuffGroup.GetChild(i).gameObject.SetActive(false);

        foreach (KeyValuePair<Attribute, float> pair in dicRarityBuff)
        {
            Transform rarityBuffStat = null;

            if (nRarityBuffObjectIndex >= trnfRarityBuffGroup.childCount)
            {
                rarityBuffStat = CreateObject(trnfRarityBuffGroup, "TextBuffStat").transform;
            }
            else
            {
                rarityBuffStat = trnfRarityBuffGroup.GetChild(nRarityBuffObjectIndex);
            }

            rarityBuffStat.GetComponent<Text>().text = Config.instance.GetAttrName((int)pair.Key);
            rarityBuffStat.Find("TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)pair.Key, pair.Value);

            rarityBuffStat.gameObject.SetActive(true);
            ++nRarityBuffObjectIndex;
        }

        SleepModelCamera();

        m_trnfPetBuffPopup.gameObject.SetActive(true);
    }

    void ClosePetBuffPopup()
    {
        // Reverses what OpenPetBuffPopup did: it hides the popup and revives the model camera that
        // the open put to sleep.
        m_trnfPetBuffPopup.gameObject.SetActive(false);

        RevivalModelCamera();
    }

    /// <summary>
    /// Refuses to equip when the equipped list has reached the character's slot count, or when
    /// IsEquippablePet rejects the selected inventory pet. In either case it shows a toast and
    /// sends nothing.
    /// </summary>
    void SendEquipPet()
    {
        if (m_equippedPetList.Count >= Config.instance.SelectedPlayCharacter.PetEquipSlotCount)
        {
            ToastingEvent(Config.instance.Dic["A31_TXT_053"]);
            return;
        }

        if(!IsEquippablePet(m_selectedInventoryPet.HeroPet))
        {
            ToastingEvent(Config.instance.Dic["A31_TXT_070"]);
            
            return;
        }
        
        EquipPetEvent(m_selectedInventoryPet.HeroPet.AccountHeroPetId);
    }

    /// <summary>
    /// Applies a successful equip to the local state. The pet is moved from its inventory slot into
    /// equipped slot nEquippedSlotId, replacing whatever the local list held for that slot. It
    /// relies on m_selectedInventoryPet still being the pet chosen when SendEquipPet ran.
    /// </summary>
    public void UpdateEquipPet(int nEquippedSlotId)
    {
        ClosePetInfoPopup();

        // If no pet occupies that slot, Find returns null. Remove(null) then finds nothing and
        // leaves the list unchanged.
        EquippedPet equipPet = m_equippedPetList.Find(ep => ep.SlotId == nEquippedSlotId);
        m_equippedPetList.Remove(equipPet);

        UpdateInventoryPetSlot(m_selectedInventoryPet.SlotNo, null);

        equipPet = new EquippedPet(nEquippedSlotId, m_selectedInventoryPet.HeroPet);
        m_equippedPetList.Add(equipPet);

        UpdateEquippedPetSlot(nEquippedSlotId, equipPet.HeroPet);

        m_petInventoryList.Remove(m_selectedInventoryPet);

        SelectEquippedPet(nEquippedSlotId, false);

        // When this is the only equipped pet, it is sent for participation at once. That call
        // reads m_selectedEquippedPet, so it runs after SelectEquippedPet.
        if (m_equippedPetList.Count == 1)
        {
            SendParticipatePet();
        }
    }

    /// <summary>
    /// Blocks the unequip when the pet in that slot is the character's active pet, or when the pet
    /// inventory is already full. Otherwise it records the slot and raises the event.
    /// </summary>
    void SendUnEquipPet(int nEquippedPetSlotId)
    {
        EquippedPet participatedPet = Config.instance.SelectedPlayCharacter.EquippedPetList.Find(ep => ep.SlotId == nEquippedPetSlotId);

        if (Config.instance.SelectedPlayCharacter.HeroPet != null &&
            Config.instance.SelectedPlayCharacter.ActivatedAccountHeroPetId == participatedPet.HeroPet.AccountHeroPetId)
        {
            ToastingEvent(Config.instance.Dic["A31_TXT_034"]);
            return;
        }

        if (Config.instance.SelectedPlayCharacter.PetInventorySlotList.Count >= Config.instance.GameConfig.PetInventorySlotCount)
        {
            ToastingEvent(Config.instance.Dic["A31_TXT_065"]);
            return;
        }


        // UpdateUnEquipPet receives only the new inventory slot id. It uses this stored value to
        // find which equipped pet left, so it must be set before the event is raised.
        m_nUnEquipPetSlotId = nEquippedPetSlotId;

        UnEquipPetEvent(nEquippedPetSlotId);
    }

    /// <summary>
    /// Moves the pet recorded in m_nUnEquipPetSlotId into inventory slot nInventorySlotId, clears
    /// the selection, and then picks a new one. It picks the participating pet first, or else the
    /// lowest occupied equipped slot. If no pet is equipped, it clears the selection image and both
    /// buff stat lists.
    /// </summary>
    public void UpdateUnEquipPet(int nInventorySlotId)
    {
        EquippedPet unEquipPet = m_equippedPetList.Find(ep => ep.SlotId == m_nUnEquipPetSlotId);

        PetInventorySlot newInventoryPet = new PetInventorySlot(nInventorySlotId, unEquipPet.HeroPet);

        UpdateEquippedPetSlot(m_nUnEquipPetSlotId, null);
        UpdateInventoryPetSlot(nInventorySlotId, newInventoryPet.HeroPet);
        m_petInventoryList.Add(newInventoryPet);
        m_equippedPetList.Remove(unEquipPet);

        m_selectedEquippedPet = null;

        if (m_participatedPet != null)
        {
            SelectEquippedPet(m_participatedPet.SlotId, false);
        }
        else if (m_equippedPetList.Count > 0)
        {
            // Slot ids are scanned from 1 upward, so with slots 2 and 4 occupied, slot 2 is
            // selected.
            for (int i = 1; i <= Config.instance.GameConfig.PetEquipSlotCount; ++i)
            {
                if (m_equippedPetList.Find(ep => ep.SlotId == i) != null)
                {
                    SelectEquippedPet(i, false);
                    break;
                }
            }
        }
        else
        {            
            // With no equipped pet left, the selection image is hidden, the model camera sleeps,
            // and every row in both buff stat groups is hidden.
            m_trnfPetSelectImage.gameObject.SetActive(false);

            SleepModelCamera();
                        
            Transform trnfBaseStatGroup = m_trnfBuff.Find("ImageBaseBg/ScrollView/Viewport/StatGroup");

            for (int i = 0; i < trnfBaseStatGroup.childCount; i++)
                trnfBaseStatGroup.GetChild(i).gameObject.SetActive(false);

            trnfBaseStatGroup = m_trnfBuff.Find("ImageRarityBg/ScrollView/Viewport/StatGroup");

            for (int i = 0; i < trnfBaseStatGroup.childCount; i++)
                trnfBaseStatGroup.GetChild(i).gameObject.SetActive(false);
        }
    }

    void SendParticipatePet()
    {
        // Participation is refused while the character is riding, and the same check guards
        // SendUnParticipatePet.
        if (Config.instance.SelectedPlayCharacter.IsRiding)
        {
            ToastingEvent(Config.instance.Dic["A31_TXT_033"]);
            return;
        }

        ParticipatePetEvent(m_selectedEquippedPet.SlotId);
    }

    /// <summary>
    /// Clears the participate marker on the previous slot, if there is one, and informs the in-game
    /// controller of the newly selected pet. m_participatedPet is read again after that call, so
    /// the new marker and the selection follow the value it holds then.
    /// </summary>
    public void UpdateParticipatePet()
    {
        if (m_participatedPet != null)
            m_trnfEquip.Find("PetSlots/Slot" + m_participatedPet.SlotId + "/ImageParticipate").gameObject.SetActive(false);

        InGameController.Inst.UpdatePlayerParticipatePet(m_selectedEquippedPet.HeroPet.AccountHeroPetId);

        m_trnfEquip.Find("PetSlots/Slot" + m_participatedPet.SlotId + "/ImageParticipate").gameObject.SetActive(true);

        SelectEquippedPet(m_participatedPet.SlotId, false);
    }

    void SendUnParticipatePet()
    {
        if (Config.instance.SelectedPlayCharacter.IsRiding)
        {
            ToastingEvent(Config.instance.Dic["A31_TXT_033"]);
            return;
        }

        UnParticipatePetEvent();
    }

    /// <summary>
    /// The controller call takes no pet id here. The selected slot is then redrawn and reselected
    /// so its view matches the new state.
    /// </summary>
    public void UpdateUnParticipatePet()
    {
        InGameController.Inst.UpdatePlayerParticipatePet();

        UpdateEquippedPetSlot(m_selectedEquippedPet.SlotId, m_selectedEquippedPet.HeroPet);
        SelectEquippedPet(m_selectedEquippedPet.SlotId, false);
    }

    /// <summary>
    /// Does nothing until the inventory slots have been created. The snapshot copies the list of
    /// slot objects, so the old slot numbers survive the rearrangement and
    /// UpdateArrangePetInventory can map them.
    /// </summary>
    void SendArrangePetInventory()
    {
        if (!m_bFinishCreatingPetSlot)
            return;
        
        m_pastPetInventoryList = new List<PetInventorySlot>(m_petInventoryList);

        ArrangePetInventoryEvent();
    }

    /// <summary>
    /// m_nDisassemblePetList holds inventory slot numbers marked for disassembly, and arranging the
    /// inventory changes those numbers. Each old number is looked up in the snapshot to find its
    /// HeroPet, then that same pet object is located in the current list to get its new number. If
    /// a pet sat in slot 7 and is now in slot 2, the entry 7 becomes 2.
    /// </summary>
    public void UpdateArrangePetInventory()
    {
        if(m_nDisassemblePetList.Count > 0)
        {
            List<int> changeNoList = new List<int>();
            changeNoList.Clear();

            for (int i = 0; i < m_nDisassemblePetList.Count; ++i)
            {
                // find pet
                HeroPet targetPet = m_pastPetInventoryList.Find(pp => pp.SlotNo == m_nDisassemblePetList[i]).HeroPet;
                // Matches pets by reference, so each pet in the snapshot must be the same object
                // that appears in m_petInventoryList.
                changeNoList.Add(m_petInventoryList.Find(pi => pi.HeroPet == targetPet).SlotNo);
            }

            m_nDisassemblePetList = new List<int>(changeNoList);

            // The snapshot is cleared only inside this branch. When nothing was marked, it is left
            // as it was.
            m_pastPetInventoryList.Clear();
        }

        UpdateInventoryPetSlots();
        SetDisassembleListDim();
                
    }

    /// <summary>
    /// Does nothing with an empty selection. When ContainTargetPhasePet(3) or
    /// ContainTargetLevelPet(2) reports a match, it asks for confirmation through the alert instead
    /// of sending the request directly.
    /// </summary>
    void SendDisassemblePet()
    {
        if (m_nDisassemblePetList.Count <= 0)
            return;

        if (ContainTargetPhasePet(3) || ContainTargetLevelPet(2))
        {
            // m_bCreatePetInfo is checked first so that Find is never called for a pet info popup
            // that does not exist yet.
            if (m_bCreatePetInfo && transform.Find("PopupPetInfo").gameObject.activeSelf)
                ClosePetInfoPopup();

            diSassembleMode = true;
            // The forced send and cancel handlers become the alert's apply and cancel actions. The
            // model camera is put to sleep while the alert is showing.
            OpenAlertPopup(Config.instance.Dic["A31_TXT_039"], ForcedSendDisassemblePet, ForcedSendDisassembleCancel);
            SleepModelCamera();
        }
        else
        {
            DisassemblePetEvent(m_nDisassemblePetList);
        }
    }
}
