/*
 * Drives a four-tab VIP popup whose displays are created on first use from the "gui_vip" asset
 * bundle and filled from Config.instance: localized strings from Dic, per-level data from
 * VIPLevelList, and the selected character. Awake caches transforms, builds the buff-name table
 * and wires the tab toggles. Each tab switch then runs OnValueChangedLeftLeftMenu, which shows or
 * creates the matching display and refreshes it through its InitDisplay method. On the rewards
 * tab, a level toggle calls OnSettingVipPrivilege, which stores the chosen level index in
 * m_nSelectedVip for OnGetVipItem and UpdateAcquireVipReward. The item and pet detail popups are
 * created once and then only shown or hidden, and click sounds go out through the PlaySound event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PopupVipControl : MonoBehaviour
{
    /// <summary>
    /// Resolved once in Awake by looking up the scene object named "GameUI". Every action that
    /// leaves this popup goes through it: opening other popups, showing toasts, closing this popup
    /// and sending the reward claim.
    /// </summary>
    private GameUI _gameUI;
    /// <summary>
    /// Receives a short sound key. This class only ever passes "BTN" for buttons and "CHK" for the
    /// toggle sound type.
    /// </summary>
    public delegate void PlaySoundDelegate(string sSnd);
    /// <summary>
    /// Invoked directly, without a null check, by OnPlaySound, PlayButtonSound and PlayToggleSound.
    /// A handler must be subscribed before the first click, because invoking a null delegate
    /// throws.
    /// </summary>
    public event PlaySoundDelegate PlaySound;
    /// <summary>
    /// The "PopupBackground" child. Almost every UI lookup in this class is a path relative to this
    /// transform, so the prefab's child names and their nesting are part of the contract.
    /// </summary>
    private Transform m_trnfBg;
    /// <summary>
    /// Starts as the "PopupItemInfo" child found in Awake. If that child is absent, DisplayItemInfo
    /// builds one from the bundle on first use and keeps it here for reuse.
    /// </summary>
    private Transform m_trnfEqmt;
    /// <summary>
    /// Captured once in Awake. OnGetVipItem and DisplayItemInfo read it, while the display code
    /// reads Config.instance.SelectedPlayCharacter fresh on every call. A character switch while
    /// this component is alive therefore affects only the latter.
    /// </summary>
    private Character m_character;
    /// <summary>
    /// A position-indexed table of localized buff names. CreateDisplay1Items labels row i with
    /// entry i, and OnSettingVipPrivilege picks entries by hard-coded index. Callers rely on array
    /// positions rather than key numbers, and the keys are not in numeric order: the key at
    /// position 3 sits out of sequence with its neighbours.
    /// </summary>
    private string[] m_arrVipBuffName;
    /// <summary>
    /// Zero-based index into VIPLevelList of the level shown on the rewards tab. It is 0 until
    /// OnSettingVipPrivilege runs. OnGetVipItem sends it plus one as the level number, so index 4
    /// claims level 5.
    /// </summary>
    private int m_nSelectedVip;
    /// <summary>
    /// Becomes true after the first OnPetInfoPopup call creates and labels the pet popup, so later
    /// calls reuse that instance.
    /// </summary>
    private bool m_bCreatePetInfo;

    /// <summary>
    /// The order matters here: m_trnfBg must be assigned before InitString and OnSettingToggle,
    /// because both resolve paths under it. No tab is opened here; DisplayPrivilege does that.
    /// </summary>
    void Awake()
    {
        // GameObject.Find returns only active objects, so the "GameUI" object must exist and be
        // active when this popup wakes.
        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();

        m_character = Config.instance.SelectedPlayCharacter;
        m_trnfBg = transform.Find("PopupBackground");
        m_trnfEqmt = transform.Find("PopupItemInfo");
        // Entries are resolved from Dic once, at wake time. Text shown later will not follow a
        // language change made while this component is alive.
        m_arrVipBuffName = new string[]
                    {Config.instance.Dic["A23_TXT_036"], 
                     Config.instance.Dic["A23_TXT_037"], 
                     Config.instance.Dic["A23_TXT_038"],
                     Config.instance.Dic["A23_TXT_069"],
                     Config.instance.Dic["A23_TXT_039"],
                     Config.instance.Dic["A23_TXT_040"],
                     Config.instance.Dic["A23_TXT_041"],
                     Config.instance.Dic["A23_TXT_042"],
                     Config.instance.Dic["A23_TXT_043"],
                     Config.instance.Dic["A23_TXT_044"],
                     Config.instance.Dic["A23_TXT_045"],
                     Config.instance.Dic["A23_TXT_046"],
                     Config.instance.Dic["A23_TXT_047"],
                     Config.instance.Dic["A23_TXT_048"],
                     Config.instance.Dic["A23_TXT_049"],
                     Config.instance.Dic["A23_TXT_050"],
                     Config.instance.Dic["A23_TXT_051"],
                     Config.instance.Dic["A23_TXT_052"],
                     Config.instance.Dic["A23_TXT_053"],
                     Config.instance.Dic["A23_TXT_054"],
                     Config.instance.Dic["A23_TXT_060"],
                     Config.instance.Dic["A23_TXT_063"],
                    };

        // Only the left tab labels and the title are set here. Each display's own labels are
        // written when that tab is first shown, because the displays do not exist yet.
        InitString();

        // Listeners must be attached before DisplayPrivilege toggles Toggle0; otherwise the first
        // tab would never create its display.
        OnSettingToggle();
    }

    /// <summary>
    /// Opens the popup on the first tab.
    /// </summary>
    public void DisplayPrivilege()
    {
        // Setting isOn raises onValueChanged only when the value actually changes.
        var tmpToggle = m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>();
        tmpToggle.isOn = true;

        // This explicit call makes sure display 0 is shown and refreshed even when Toggle0 was
        // already on. When Toggle0 was off, the listener from OnSettingToggle has already run the
        // same handler once, so display 0 is initialized twice.
        OnValueChangedLeftLeftMenu(tmpToggle);
    }

    #region String initialization
    /// <summary>
    /// 텍스트 초기화
    /// </summary>
    private void InitString()
    {
        // Each line looks up a child path and a Dic key. A missing child or key throws here, which
        // stops the rest of Awake.
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A23_NAME_001"];

        m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_001"];
        m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_002"];
        m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_003"];
        m_trnfBg.Find("Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_004"];
    }

    /// <summary>
    /// Refreshes the privileges tab: static labels, the twelve level-toggle labels and the progress
    /// gauge toward the next VIP level. It runs on every visit to the tab, so the gauge reflects
    /// the current purchase totals each time.
    /// </summary>
    private void InitDisplay0()
    {
        var tmpTrnfDisplay = m_trnfBg.Find("Displays/Display0");

        tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ButtonCharge/Text").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_006"];

        var vipToggle = tmpTrnfDisplay.Find("ImageBottomLeft/Scroll View/Viewport/Content");
        // Assumes the content holds exactly Toggle0 to Toggle11. The label shows i + 1, so Toggle0
        // reads as level 1.
        for (int i = 0; i < 12; i++)
        {
            vipToggle.Find("Toggle" + i + "/Label").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_BTN_005"], i + 1);
        }

        tmpTrnfDisplay.Find("ImageBottomRight/ImageVipGiftPack/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_005"];
        tmpTrnfDisplay.Find("ImageBottomRight/ImageVipGiftPack/ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_007"];
        tmpTrnfDisplay.Find("ImageBottomRight/ImageVipGiftPack/ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_070"];

        // Level 12 is treated as the cap. Both this method and InitDisplay3 compare against the
        // literal 12 rather than VIPLevelList.Count.
        tmpTrnfDisplay.Find("ImageTop/ImageVipLevel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_001"], Config.instance.SelectedPlayCharacter.VIPLevel);
        if (Config.instance.SelectedPlayCharacter.VIPLevel < 12)//레벨 미달 상태
        {
            // Looks up the entry for the next level. Progress counts purchased diamonds plus
            // VIPPoint together.
            var vipLevelD = Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel + 1);

            // The first format gets the remaining amount, RequiredTotalPurchasedDia minus
            // TotalPurchasedDia minus VIPPoint. For example, with a requirement of 1000, 300
            // purchased and 200 points, it shows 500; the second format adds the next level
            // number.
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageVipExplain/Text").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A23_TXT_003"], (vipLevelD.RequiredTotalPurchasedDia - Config.instance.SelectedPlayCharacter.TotalPurchasedDia - Config.instance.SelectedPlayCharacter.VIPPoint))
                + string.Format(Config.instance.Dic["A23_TXT_004"], Config.instance.SelectedPlayCharacter.VIPLevel + 1);

            // Shows current over required, e.g. 500 and 1000 for the numbers above. The entry is
            // looked up a second time here instead of reusing vipLevelD, but it is the same entry.
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_002"], (Config.instance.SelectedPlayCharacter.TotalPurchasedDia + Config.instance.SelectedPlayCharacter.VIPPoint), Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel + 1).RequiredTotalPurchasedDia);
            // Both operands are cast to float, so 500 / 1000 gives 0.5 instead of the integer 0.
            // Values past the requirement are clamped by the Slider to its maximum.
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg").GetComponent<Slider>().value =
                (float)(Config.instance.SelectedPlayCharacter.TotalPurchasedDia + Config.instance.SelectedPlayCharacter.VIPPoint) / (float)vipLevelD.RequiredTotalPurchasedDia;
        }
        else//레벨 넘김
        {
            // At the cap there is no next entry to look up, so the explanation switches to a fixed
            // string, the count text is cleared and the gauge is shown full.
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageVipExplain/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_059"];
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg/Text").GetComponent<Text>().text = string.Empty;
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg").GetComponent<Slider>().value = 1;
        }
    }

    /// <summary>
    /// Refreshes the comparison table tab. Only the title is relabelled each time; the table itself
    /// is built once.
    /// </summary>
    private void InitDisplay1()
    {
        var tmpTrnfDisplay = m_trnfBg.Find("Displays/Display1");
        tmpTrnfDisplay.Find("ImageVipTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_009"];

        var tmpTrnfParent = tmpTrnfDisplay.Find("ImageVipDetail/Scroll View/Viewport/Content");
        // The table is built only when VIP data exists and the content is still empty.
        // CreateDisplay1Items adds all rows before its first yield, so re-entering the tab while
        // the coroutine is still filling columns does not start a second build.
        if ((Config.instance.VIPLevelList.Count != 0) && (tmpTrnfParent.childCount == 0))
        {
            // Runs on this MonoBehaviour, so the build stops if this object is disabled or
            // destroyed before it finishes.
            StartCoroutine(CreateDisplay1Items());
        }
    }

    /// <summary>
    /// Writes only text. The two buttons on this display are wired in OnCreateDisplay when it is
    /// instantiated.
    /// </summary>
    private void InitDisplay2()
    {
        m_trnfBg.Find("Displays/Display2/ImageWarehouse/ButtonOpenWarehouse/Text").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_008"];
        m_trnfBg.Find("Displays/Display2/ImagePotionShop/ButtonOpenShop/Text").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_011"];

        m_trnfBg.Find("Displays/Display2/ImageWarehouse/Text0").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_019"];
        m_trnfBg.Find("Displays/Display2/ImageWarehouse/Text1").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_020"];

        m_trnfBg.Find("Displays/Display2/ImagePotionShop/Text0").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_065"];
        m_trnfBg.Find("Displays/Display2/ImagePotionShop/Text1").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_066"];
    }

    /// <summary>
    /// Refreshes the buff tab: the same level gauge as display 0, plus one card per VIP level
    /// listing that level's attribute buffs, with cards above the character's level dimmed.
    /// </summary>
    private void InitDisplay3()
    {
        Transform tmpTrnfDisplay = m_trnfBg.Find("Displays/Display3");

        tmpTrnfDisplay.Find("ImageTop/ImageVipLevel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_001"], Config.instance.SelectedPlayCharacter.VIPLevel);
        if (Config.instance.SelectedPlayCharacter.VIPLevel < 12)//레벨 미달 상태
        {
            var vipLevelD = Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel + 1);
            // Unlike InitDisplay0, the first format here receives the full
            // RequiredTotalPurchasedDia of the next level, not the remaining amount.
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageVipExplain/Text").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A23_TXT_003"], vipLevelD.RequiredTotalPurchasedDia) + string.Format(Config.instance.Dic["A23_TXT_004"], Config.instance.SelectedPlayCharacter.VIPLevel + 1);

            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_002"], (Config.instance.SelectedPlayCharacter.TotalPurchasedDia + Config.instance.SelectedPlayCharacter.VIPPoint), vipLevelD.RequiredTotalPurchasedDia);
            // Same float ratio as in InitDisplay0: with a requirement of 1000 and a total of 250,
            // the gauge sits at 0.25.
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg").GetComponent<Slider>().value = (float)(Config.instance.SelectedPlayCharacter.TotalPurchasedDia + Config.instance.SelectedPlayCharacter.VIPPoint) / (float)vipLevelD.RequiredTotalPurchasedDia;
        }
        else//레벨 넘김
        {
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageVipExplain/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_059"];
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg/Text").GetComponent<Text>().text = string.Empty;
            tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/ImageGaugeBg").GetComponent<Slider>().value = 1;
        }

        tmpTrnfDisplay.Find("ImageTop/ImageVipGauge/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A23_BTN_010"];

        // Cards are built only while the content is empty, so they reflect VIPLevelList as it was
        // on the first visit. Later visits only update dimming.
        Transform tmpTrnfParent = tmpTrnfDisplay.Find("ImageBottom/Scroll View/Viewport/Content");

        if (tmpTrnfParent.childCount == 0)
        {
            for (int i = 0; i < Config.instance.VIPLevelList.Count; i++)
            {
                // One card per VIPLevelList entry, named item0, item1 and so on in list order. The
                // dimming loop below relies on child i pairing with VIPLevelList[i].
                var tmpTrnfItems = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "ImageVipBuff"))).transform;
                // SetParent keeps world position by default, which is why the anchored position
                // and scale are reset on the next lines.
                tmpTrnfItems.SetParent(tmpTrnfParent);
                tmpTrnfItems.name = "item" + i;
                RectTransform rctTrnf = tmpTrnfItems.GetComponent<RectTransform>();
                rctTrnf.anchoredPosition3D = Vector3.zero;
                rctTrnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                tmpTrnfItems.Find("ImageTitle/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_028"], Config.instance.VIPLevelList[i].VipLevel);

                // Buff j is written into the slot named Attr j. The card prefab must provide at
                // least as many Attr slots as the longest buff list, or Find returns null.
                for (int j = 0; j < Config.instance.VIPLevelList[i].VipLevelBuffList.Count; j++)
                {
                    // Resolves the display name by AttrId. An AttrId with no entry in AttrList
                    // makes Find return null, and reading Name throws.
                    var attrName = Config.instance.AttrList.Find(a => a.AttrId == Config.instance.VIPLevelList[i].VipLevelBuffList[j].AttrId).Name;

                    // The card is located again through the parent by its "item" + i name, which
                    // works because the name was assigned just above.
                    tmpTrnfParent.Find("item" + i + "/TextAttr/Attr" + j + "/TextTitle").GetComponent<Text>().text = attrName;
                    tmpTrnfParent.Find("item" + i + "/TextAttr/Attr" + j + "/TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue(Config.instance.VIPLevelList[i].VipLevelBuffList[j].AttrId, Config.instance.VIPLevelList[i].VipLevelBuffList[j].Value);
                }
            }
        }

        // Runs on every visit. A level greater than the character's VIPLevel is dimmed, so a
        // character at level 3 sees cards for levels 4 and up dimmed.
        for (int i = 0; i < tmpTrnfParent.childCount; i++)
        {
            if (Config.instance.VIPLevelList[i].VipLevel > Config.instance.SelectedPlayCharacter.VIPLevel)
            {
                tmpTrnfParent.Find("item" + i + "/ImageDim").gameObject.SetActive(true);
            }
            else
            {
                tmpTrnfParent.Find("item" + i + "/ImageDim").gameObject.SetActive(false);
            }
        }

    }
    #endregion

    #region UI event handling

    /// <summary>
    /// Hooks every child of "Toggles" to the tab handler. The children must be named Toggle0 to
    /// ToggleN-1 in that order, because they are looked up by index.
    /// </summary>
    private void OnSettingToggle()
    {
        int nLeftToggle = m_trnfBg.Find("Toggles").childCount;
        for (int i = 0; i < nLeftToggle; i++)
        {
            Toggle tmpToggle = m_trnfBg.Find("Toggles/Toggle" + i).GetComponent<Toggle>();
            // Clearing first means a second call replaces the handlers instead of stacking
            // duplicates.
            tmpToggle.onValueChanged.RemoveAllListeners();
            // tmpToggle is declared inside the loop, so each lambda captures its own toggle rather
            // than the last one.
            tmpToggle.onValueChanged.AddListener((bool value) => { OnValueChangedLeftLeftMenu(tmpToggle); });
            // Type 1 attaches the "BTN" sound to pointer clicks. InsertSoundEvent clears existing
            // EventTrigger entries on the toggle first.
            InsertSoundEvent(tmpToggle.transform, 1);
        }
    }

    /// <summary>
    /// Instantiates the prefab "Display" + nDisplayNum under "Displays" and wires its buttons. It
    /// is called only when the display is not already present, so each display is built once and
    /// then only toggled active.
    /// </summary>
    private void OnCreateDisplay(int nDisplayNum)
    {
        var tmpTrnfParent = m_trnfBg.Find("Displays");
        var tmpTrnfDisplay0 = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "Display" + nDisplayNum))).transform;
        tmpTrnfDisplay0.SetParent(tmpTrnfParent);
        // The instance must carry this exact name, because OnValueChangedLeftLeftMenu and the
        // InitDisplay methods find it by the path "Displays/Display" + n. Instantiate would
        // otherwise append "(Clone)".
        tmpTrnfDisplay0.name = "Display" + nDisplayNum;
        RectTransform tmpRctTrnf = tmpTrnfDisplay0.GetComponent<RectTransform>();
        tmpRctTrnf.anchoredPosition3D = Vector3.zero;
        tmpRctTrnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // Display 1 has no case here: its content is built by CreateDisplay1Items, and it has no
        // buttons to wire.
        if (nDisplayNum == 0)
        {
            var tmpTrnfParentVip = tmpTrnfDisplay0.Find("ImageBottomLeft/Scroll View/Viewport/Content");

            // Every level toggle joins the content's ToggleGroup, so at most one level is
            // selected. Each lambda captures its own loop-local toggle.
            for (int i = 0; i < tmpTrnfParentVip.childCount; i++)
            {
                var toggle = tmpTrnfParentVip.Find("Toggle" + i).GetComponent<Toggle>();
                toggle.onValueChanged.RemoveAllListeners();
                toggle.onValueChanged.AddListener((bool value) => { OnValueChangedVipToggle(toggle); });
                toggle.group = tmpTrnfParentVip.GetComponent<ToggleGroup>();
            }
            tmpTrnfDisplay0.Find("ImageBottomRight/ImageVipGiftPack/ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
            // Listeners fire in the order they were added, so the sound plays before the claim
            // check. The same pattern is used for every button below.
            tmpTrnfDisplay0.Find("ImageBottomRight/ImageVipGiftPack/ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN"); });
            tmpTrnfDisplay0.Find("ImageBottomRight/ImageVipGiftPack/ButtonGetItem").GetComponent<Button>().onClick.AddListener(() => { OnGetVipItem(); });
            tmpTrnfDisplay0.Find("ImageTop/ImageVipGauge/ButtonCharge").GetComponent<Button>().onClick.RemoveAllListeners();
            tmpTrnfDisplay0.Find("ImageTop/ImageVipGauge/ButtonCharge").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN"); });
            tmpTrnfDisplay0.Find("ImageTop/ImageVipGauge/ButtonCharge").GetComponent<Button>().onClick.AddListener(() => { DisplayChargeDia(); });

            // Switching Toggle0 on, if it was off, runs OnValueChangedVipToggle and then
            // OnSettingVipPrivilege(0), so the reward panel opens on level 1.
            m_trnfBg.Find("Displays/Display0/ImageBottomLeft/Scroll View/Viewport/Content/Toggle0").GetComponent<Toggle>().isOn = true;
        }
        else if (nDisplayNum == 2)
        {
            tmpTrnfDisplay0.Find("ImageWarehouse/ButtonOpenWarehouse").GetComponent<Button>().onClick.RemoveAllListeners();
            tmpTrnfDisplay0.Find("ImageWarehouse/ButtonOpenWarehouse").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN"); });
            tmpTrnfDisplay0.Find("ImageWarehouse/ButtonOpenWarehouse").GetComponent<Button>().onClick.AddListener(() => { DisplayWearhouse(); });
            tmpTrnfDisplay0.Find("ImagePotionShop/ButtonOpenShop").GetComponent<Button>().onClick.RemoveAllListeners();
            tmpTrnfDisplay0.Find("ImagePotionShop/ButtonOpenShop").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN"); });
            tmpTrnfDisplay0.Find("ImagePotionShop/ButtonOpenShop").GetComponent<Button>().onClick.AddListener(() => { DisplayShop(); });
        }
        else if (nDisplayNum == 3)
        {
            tmpTrnfDisplay0.Find("ImageTop/ImageVipGauge/Button").GetComponent<Button>().onClick.RemoveAllListeners();
            tmpTrnfDisplay0.Find("ImageTop/ImageVipGauge/Button").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN"); });
            tmpTrnfDisplay0.Find("ImageTop/ImageVipGauge/Button").GetComponent<Button>().onClick.AddListener(() => { DisplayChargeDia(); });
        }
    }

    /// <summary>
    /// Handles both the on and off transitions of a tab toggle. When on, it highlights the label,
    /// activates the matching display (creating it if needed), hides the other three and refreshes
    /// the active one. When off, it only restores the label style.
    /// </summary>
    public void OnValueChangedLeftLeftMenu(Toggle toggle)
    {
        int tmpNum = 0;
        Text tmpText = toggle.transform.Find("Label").GetComponent<Text>();

        // Only the last character of the name is parsed, so "Toggle2" gives 2. The scheme holds
        // for Toggle0 to Toggle9, and a name ending in a non-digit throws FormatException.
        tmpNum = int.Parse(toggle.name.Substring(toggle.name.Length - 1));

        if (toggle.isOn == true)
        {
            tmpText.fontSize = 32;
            tmpText.resizeTextMaxSize = 32;
            tmpText.color = new Color32(109, 60, 30, 255);
            tmpText.transform.GetComponent<Outline>().enabled = true;

            // The tab count is fixed at four, matching Display0 to Display3. A display that has
            // never been created is skipped when hiding.
            for (int i = 0; i < 4; i++)
            {
                if (i == tmpNum)
                {
                    if (m_trnfBg.Find("Displays/Display" + i) != null)
                    {
                        m_trnfBg.Find("Displays/Display" + i).gameObject.SetActive(true);
                    }
                    else
                    {
                        OnCreateDisplay(i);
                    }
                }
                else
                {
                    if (m_trnfBg.Find("Displays/Display" + i) != null)
                    {
                        m_trnfBg.Find("Displays/Display" + i).gameObject.SetActive(false);
                    }
                }
            }

            // Initialization runs after the display is created or activated, because the
            // InitDisplay methods find it by path. Indices outside 0 to 3 change only the label
            // style.
            switch (tmpNum)
            {
                case 0:
                    InitDisplay0();
                    break;
                case 1:
                    InitDisplay1();
                    break;
                case 2:
                    InitDisplay2();
                    break;
                case 3:
                    InitDisplay3();
                    break;
                default:
                    break;
            }

        }
        else
        {
            // The unselected style: 30-point text with the outline off, versus the selected 32
            // points and outline on.
            tmpText.fontSize = 30;
            tmpText.resizeTextMaxSize = 30;
            tmpText.color = new Color32(219, 167, 113, 255);
            tmpText.transform.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Handles a level toggle on the rewards tab. Turning it on highlights the label and loads that
    /// level's rewards; turning it off only resets the label colour.
    /// </summary>
    public void OnValueChangedVipToggle(Toggle toggle)
    {
        int tmpNum = 0;
        Text tmpText = toggle.transform.Find("Label").GetComponent<Text>();

        // Strips the "Toggle" prefix so that "Toggle11" gives 11, unlike the single-character
        // parse in the tab handler. If parsing fails, TryParse leaves tmpNum at 0, which loads the
        // level 1 rewards.
        int.TryParse(toggle.name.Replace("Toggle", string.Empty), out tmpNum);

        if (toggle.isOn == true)
        {
            tmpText.color = new Color32(109, 60, 30, 255);
            tmpText.transform.GetComponent<Outline>().enabled = true;

            // Acts only when tmpNum falls between 0 and 11. Any other index highlights the label
            // without changing the reward panel.
            for (int i = 0; i < 12; i++)
            {
                if (i == tmpNum)
                {
                    OnSettingVipPrivilege(i);
                }
            }
        }
        else
        {
            tmpText.color = new Color32(219, 167, 113, 255);
            tmpText.transform.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Opens the luxury market on its first tab (argument 0), then closes this popup, so the charge
    /// flow replaces the VIP screen.
    /// </summary>
    public void DisplayChargeDia()
    {
        _gameUI.OpenLuxuryMarketPopup(0);
        _gameUI.CloseVipPopup();
    }

    public void DisplayWearhouse()
    {
        // Uses the first entry in list order that has RemoteWarehouseEnabled as the unlock level.
        // With the first such entry at level 3, a level 2 character gets a toast naming level 3.
        var tmpVipLevel = Config.instance.VIPLevelList.Find(match => match.RemoteWarehouseEnabled == true).VipLevel;

        if (Config.instance.SelectedPlayCharacter.VIPLevel >= tmpVipLevel)
        {
            _gameUI.OpenWarehousePopup();
        }
        else
        {
            _gameUI.DisplayToastMessage(String.Format(Config.instance.Dic["A23_TXT_023"], tmpVipLevel), (int)ToastTypeNew.Notification, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Opens the remote potion shop when the character's own level entry enables it. Otherwise, in
    /// town, it names the lowest level that does; anywhere else it shows the alert popup instead.
    /// </summary>
    public void DisplayShop()
    {
        bool isExistRemotePotionShopEnabled = false;
        // Level 0 is never looked up, so a character with no VIP level always falls through to the
        // message path.
        if (Config.instance.SelectedPlayCharacter.VIPLevel != 0)
        {
            // Only the character's exact level entry is checked, not lower ones. Access depends on
            // that one entry's flag.
            if (Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel).RemotePotionShopEnabled == true)
            {
                _gameUI.OpenVarietyMarketPopup(2);
                isExistRemotePotionShopEnabled = true;
            }
        }
        if (isExistRemotePotionShopEnabled == false) // 마을 외에서는 상점이 나타나지 않도록 함
        {
            if (InGameController.Inst.Location == PlayerLocation.Town)
            { // 마을 위치라면, 상점 열 수 있는 가장 낮은 vip 레벨을 알려주도록 함
                // Searches levels 1 to Count - 1 by VipLevel value and stops at the first one with
                // the shop enabled. With 12 entries this checks levels 1 to 11, and if none
                // qualifies, no toast is shown.
                for (int j = 1; j < Config.instance.VIPLevelList.Count; j++)
                {
                    if (Config.instance.VIPLevelList.Find(a => a.VipLevel == j).RemotePotionShopEnabled == true)
                    {
                        _gameUI.DisplayToastMessage(String.Format(Config.instance.Dic["A23_TXT_068"], j), (int)ToastTypeNew.System, ToastPosition.Center);
                        break;
                    }
                }
            }
            else
            { // 포탈을 사용할 수 없는 맵 위치라면, 포탈을 사용 할 수 없음을 알려주도록 함
                _gameUI.openVIPPopupAlert();
            }
        }
    }

    /// <summary>
    /// Claims the selected level's gift pack only when the inventory can hold it. Otherwise it
    /// shows a full-inventory notice and sends nothing.
    /// </summary>
    public void OnGetVipItem()
    {
        // Free slots are the total slot count minus the number of occupied entries. With 40 slots
        // and 38 items, 2 slots are free.
        var emptyInventoryCount = m_character.InventorySlotCount - m_character.InventoryList.Count;
        // Compares the number of reward entries, not their stack counts, against free slots. A
        // three-entry reward with 2 free slots is refused.
        if (Config.instance.VIPLevelList[m_nSelectedVip].VipLevelRewardList.Count <= emptyInventoryCount)
        {
            _gameUI.SendAcquireVipLevelReward(m_nSelectedVip + 1);
        }
        else
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A24_TXT_028"], (int)ToastTypeNew.Notification, ToastPosition.Center);
        }
    }
    #endregion

    #region Display0
    /// <summary>
    /// Fills the right-hand reward panel for the level at index nNum: up to three item or pet
    /// slots, two fixed currency counts, the claim button state and the three privilege icons and
    /// texts. It also records nNum as the current selection.
    /// </summary>
    public void OnSettingVipPrivilege(int nNum)
    {
        Transform tmpTrnfParent = m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageItems");
        m_nSelectedVip = nNum;

        // Slots item0 to item2 take the first three reward entries. Slots without an entry are
        // cleared and hidden, including their click handlers.
        for (int i = 0; i < 3; i++)
        {
            if (i < Config.instance.VIPLevelList[nNum].VipLevelRewardList.Count)
            {
                Transform targetTrans = tmpTrnfParent.Find("item" + i);
                int type = Config.instance.VIPLevelList[nNum].VipLevelRewardList[i].Type;
                // Items and pets are keyed by different ids. The same string builds the sprite
                // name and, for pets, is parsed back to an int below.
                string strItemId = type == (int)RewardItemType.Item ? Config.instance.VIPLevelList[nNum].VipLevelRewardList[i].ItemId.ToString() : Config.instance.VIPLevelList[nNum].VipLevelRewardList[i].PetId.ToString();
                int nCount = Config.instance.VIPLevelList[nNum].VipLevelRewardList[i].Count;
                // The loop variable is copied so each click lambda keeps its own index rather than
                // the value i has when the loop ends.
                int temp = i;

                // Item icons come from "gui_items" as "item_" + id; pet icons come from "gui_pet"
                // as "img_pet_" + id.
                tmpTrnfParent.Find("item" + i + "/ImageEquipment").GetComponent<Image>().sprite
                    = type == (int)RewardItemType.Item ? Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + strItemId) : Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + strItemId);
                tmpTrnfParent.Find("item" + i + "/TextCount").GetComponent<Text>().text = nCount.ToString();

                // The slots are reused for every level, so old handlers must be dropped before new
                // ones are attached.
                tmpTrnfParent.Find("item" + i).GetComponent<Button>().onClick.RemoveAllListeners();
                if (type == (int)RewardItemType.Item)
                {
                    tmpTrnfParent.Find("item" + i).GetComponent<Button>().onClick.AddListener(() =>
                    {
                        DisplayItemInfo(Config.instance.VIPLevelList[nNum].VipLevelRewardList[temp]);
                    });
                }
                else if (type == (int)RewardItemType.Pet)
                {
                    // The pet preview needs a matching entry in PetInstanceList. If none is found,
                    // the slot still shows its icon but gets no click handler.
                    var petInstance = Config.instance.PetInstanceList.Find(pi => pi.PetInstanceId == Config.instance.VIPLevelList[nNum].VipLevelRewardList[i].PetInstanceId);
                    if (petInstance != null)
                    {
                        int petID = 0;
                        int.TryParse(strItemId, out petID);
                        // Built once per refresh and captured by the lambda, so the popup shows
                        // the state at selection time.
                        HeroPet heroPet = new HeroPet(petInstance);
                        heroPet.SetPetId(petID);

                        tmpTrnfParent.Find("item" + i).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OpenPetInfoPopup(heroPet);
                        });
                    }
                }
                
                tmpTrnfParent.Find("item" + i + "/ImageEquipment").gameObject.SetActive(true);
                tmpTrnfParent.Find("item" + i + "/ImageBelong").gameObject.SetActive(true);
                // A zero count hides the number but keeps the icon visible.
                tmpTrnfParent.Find("item" + i + "/TextCount").gameObject.SetActive(nCount > 0);
            }
            else
            {
                tmpTrnfParent.Find("item" + i).GetComponent<Button>().onClick.RemoveAllListeners();
                tmpTrnfParent.Find("item" + i + "/ImageEquipment").gameObject.SetActive(false);
                tmpTrnfParent.Find("item" + i + "/ImageBelong").gameObject.SetActive(false);
                tmpTrnfParent.Find("item" + i + "/TextCount").gameObject.SetActive(false);
            }
        }

        // Slots item3 and item4 always show the level's star essence and magic powder amounts. The
        // "#,##0" pattern groups thousands, e.g. 12345 becomes "12,345" in a culture that groups
        // with commas.
        tmpTrnfParent.Find("item3/TextCount").GetComponent<Text>().text = Config.instance.VIPLevelList[nNum].RewardStarEssence.ToString("#,##0");
        tmpTrnfParent.Find("item4/TextCount").GetComponent<Text>().text = Config.instance.VIPLevelList[nNum].RewardMagicPowder.ToString("#,##0");

        // A level whose reward is no longer Rewardable shows the completed badge in place of the
        // claim button.
        if (Config.instance.VIPLevelList[nNum].Rewardable == false)
        {
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem").gameObject.SetActive(false);
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageComplete").gameObject.SetActive(true);
        }
        else
        {
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem").gameObject.SetActive(true);
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageComplete").gameObject.SetActive(false);
        }

        // nNum is zero-based, so the level number is nNum + 1. A level 5 character can claim the
        // entry at index 4 but sees the lock image on index 5.
        if (Config.instance.SelectedPlayCharacter.VIPLevel >= nNum + 1)
        {
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem").GetComponent<Button>().interactable = true;
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem/Image").gameObject.SetActive(false);
        }
        else
        {
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem").GetComponent<Button>().interactable = false;
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem/Image").gameObject.SetActive(true);
        }

        //vip 특전 셋팅
        switch (nNum)
        {
            // Each case sets three icon sprites from "gui_vip" and three texts built from
            // m_arrVipBuffName entries, some followed by a formatted value from the level's data.
            // Cases cover indices 0 to 11; any other index leaves the previous icons and texts in
            // place.
            case 0:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_01");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_08");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_03");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[0];
                // AdditionalEnchantSuccessRate is divided by 100f before formatting, so a stored
                // 250 displays as 2.5.
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[6]
                    + (string.Format(Config.instance.Dic["A23_TXT_056"], (Config.instance.VIPLevelList[nNum].AdditionalEnchantSuccessRate / 100f)).ToString());
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[7]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].ResurrectionCount.ToString()));
                break;
            case 1:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_07");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_06");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[1];
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[11];
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[9]
                    + (string.Format(Config.instance.Dic["A23_TXT_057"], Config.instance.VIPLevelList[nNum].AdditionalActivePoint.ToString()));
                break;
            case 2:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_05");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[13]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalTombEnterCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[14]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalTradeShipEnterCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[4];
                break;
            case 3:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_08");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_09");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_10");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[6]
                    + (string.Format(Config.instance.Dic["A23_TXT_056"], (Config.instance.VIPLevelList[nNum].AdditionalEnchantSuccessRate / 100f).ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[8]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalUseGoldCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[20];
                break;
            case 4:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_06");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_01");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[12];
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[9]
                    + (string.Format(Config.instance.Dic["A23_TXT_057"], Config.instance.VIPLevelList[nNum].AdditionalActivePoint.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[21];
                break;
            case 5:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_03");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[13]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalTombEnterCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[14]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalTradeShipEnterCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[7]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].ResurrectionCount.ToString()));
                break;
            case 6:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_08");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_01");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_09");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[6]
                    + (string.Format(Config.instance.Dic["A23_TXT_056"], (Config.instance.VIPLevelList[nNum].AdditionalEnchantSuccessRate / 100f).ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[21];
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[8]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalUseGoldCount.ToString()));
                break;
            case 7:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_03");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_06");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_01");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[7]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].ResurrectionCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[9]
                    + (string.Format(Config.instance.Dic["A23_TXT_057"], Config.instance.VIPLevelList[nNum].AdditionalActivePoint.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[21];
                break;
            case 8:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_04");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_10");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[13]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalTombEnterCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[14]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalTradeShipEnterCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[20];
                break;
            case 9:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_08");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_03");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_06");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[6]
                    + (string.Format(Config.instance.Dic["A23_TXT_056"], (Config.instance.VIPLevelList[nNum].AdditionalEnchantSuccessRate / 100f)).ToString());
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[7]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].ResurrectionCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[9]
                    + (string.Format(Config.instance.Dic["A23_TXT_057"], Config.instance.VIPLevelList[nNum].AdditionalActivePoint.ToString()));
                break;
            case 10:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_01");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_09");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_10");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[21];
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[8]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalUseGoldCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[20];
                break;
            case 11:
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_08");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_09");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_vip", "ico_vipbuff_06");
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege0/Text").GetComponent<Text>().text = m_arrVipBuffName[6]
                    + (string.Format(Config.instance.Dic["A23_TXT_056"], (Config.instance.VIPLevelList[nNum].AdditionalEnchantSuccessRate / 100f)).ToString());
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege1/Text").GetComponent<Text>().text = m_arrVipBuffName[8]
                    + (string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[nNum].AdditionalUseGoldCount.ToString()));
                m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageVipPrivilege/ImagePrivilege2/Text").GetComponent<Text>().text = m_arrVipBuffName[9]
                    + (string.Format(Config.instance.Dic["A23_TXT_057"], Config.instance.VIPLevelList[nNum].AdditionalActivePoint.ToString()));
                break;
        }
    }

    /// <summary>
    /// Refreshes the selected level after a claim attempt and announces each reward entry with a
    /// toast. It reads m_nSelectedVip, so it reflects whichever level is selected when it runs.
    /// </summary>
    public void UpdateAcquireVipReward()
    {
        // The claim button is only ever hidden here. If the entry is still Rewardable, the panel
        // is left unchanged.
        if (!Config.instance.VIPLevelList[m_nSelectedVip].Rewardable)
        {
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem").gameObject.SetActive(false);
            m_trnfBg.Find("Displays/Display0/ImageBottomRight/ImageVipGiftPack/ImageComplete").gameObject.SetActive(true);
        }

        // One toast per reward entry. Item names come from ItemList by ItemId and pet names from
        // PetList by PetId, each formatted together with the entry's count.
        for (int i = 0; i < Config.instance.VIPLevelList[m_nSelectedVip].VipLevelRewardList.Count; i++)
        {
            var tmpReward = Config.instance.VIPLevelList[m_nSelectedVip].VipLevelRewardList[i];

            if (tmpReward.Type == (int)RewardItemType.Item)
            {
                var tmpItem = Config.instance.ItemList.Find(a => a.ItemId == tmpReward.ItemId);
                _gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_030"], tmpItem.Name, tmpReward.Count), (int)ToastTypeNew.Notification, ToastPosition.Center);

            }
            else if (tmpReward.Type == (int)RewardItemType.Pet)
            {
                var tmpPetname = Config.instance.PetList.Find(p => p.PetId == tmpReward.PetId).Name;
                _gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_030"], tmpPetname, tmpReward.Count), (int)ToastTypeNew.Notification, ToastPosition.Center);
            }
        }
    }

    /// <summary>
    /// Builds the item detail popup from the bundle, parents it to this popup and zeroes its
    /// offsets so it stretches across its anchors. The result replaces m_trnfEqmt.
    /// </summary>
    private void OnCreatePopupEquipmentInfo()
    {
        m_trnfEqmt = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "PopupItemInfo"))).transform;
        // Renamed to "PopupEquipmentInfo", which differs from the "PopupItemInfo" name looked up
        // in Awake. Only the stored m_trnfEqmt reference reaches it afterwards.
        m_trnfEqmt.name = "PopupEquipmentInfo";
        RectTransform tmpRctTrnf = m_trnfEqmt.GetComponent<RectTransform>();
        tmpRctTrnf.SetParent(transform);
        tmpRctTrnf.anchoredPosition3D = new Vector3(1.0f, 1.0f, 1.0f);
        tmpRctTrnf.offsetMax = new Vector2(0f, 0f);
        tmpRctTrnf.offsetMin = new Vector2(0f, 0f);
        tmpRctTrnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        tmpRctTrnf.localEulerAngles = new Vector3(0f, 0f, 0f);

        m_trnfEqmt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows details for a reward item, creating the popup on first use. It only handles item
    /// rewards; pet rewards go to OpenPetInfoPopup.
    /// </summary>
    private void DisplayItemInfo(VipLevelReward rewardItem)
    {
        if (m_trnfEqmt != null)
        {
            m_trnfEqmt.gameObject.SetActive(true);
        }
        else
        {
            OnCreatePopupEquipmentInfo();
        }

        // The close handler is reset on each open so repeated opens do not stack listeners.
        m_trnfEqmt.Find("ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmt.Find("ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseItemInfo(); });

        // Looks up the item's catalogue entry by ItemId. An unknown id makes tmpInfo null, and the
        // name line below throws.
        var tmpInfo = Config.instance.ItemList.Find(a => a.ItemId == rewardItem.ItemId);

        m_trnfEqmt.Find("ImageItemInfo/ItemName").GetComponent<Text>().text = tmpInfo.Name;
        m_trnfEqmt.Find("ImageItemInfo/TextDescription").GetComponent<Text>().text = tmpInfo.Description;
        m_trnfEqmt.Find("ImageItemInfo/Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + rewardItem.ItemId);
        m_trnfEqmt.Find("ImageItemInfo/Item/ImageBelong").gameObject.SetActive(true);
        m_trnfEqmt.Find("ImageItemInfo/Item/TextType").GetComponent<Text>().text = tmpInfo.ItemTypeName;
        m_trnfEqmt.Find("ImageItemInfo/Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
        m_trnfEqmt.Find("ImageItemInfo/Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];

        // CsRequiredHeroLevel is nullable, so the explicit null check keeps items with no
        // requirement on the plain branch. For example, a requirement of 30 with a character
        // TotalLevel of 25 takes the red branch.
        if (tmpInfo.CsRequiredHeroLevel != null && m_character.TotalLevel < tmpInfo.CsRequiredHeroLevel)
        {
            // Passed as the first format argument, before the text, to the A03_TXT_211 pattern.
            string tmpStr = "FF0000";
            m_trnfEqmt.Find("ImageItemInfo/Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], tmpStr, Config.instance.Dic["A03_TXT_186"]);
            m_trnfEqmt.Find("ImageItemInfo/Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], tmpStr, string.Format(Config.instance.Dic["A03_TXT_059"], tmpInfo.CsRequiredHeroLevel));
        }
        else
        {
            m_trnfEqmt.Find("ImageItemInfo/Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
            m_trnfEqmt.Find("ImageItemInfo/Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], tmpInfo.CsRequiredHeroLevel);
        }

        // Mirrors the reward slot rule: a zero count hides the number.
        if (rewardItem.Count > 0)
        {
            m_trnfEqmt.Find("ImageItemInfo/Item/TextCount").gameObject.SetActive(true);
            m_trnfEqmt.Find("ImageItemInfo/Item/TextCount").GetComponent<Text>().text = rewardItem.Count.ToString();
        }
        else
        {
            m_trnfEqmt.Find("ImageItemInfo/Item/TextCount").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only hides the popup, so DisplayItemInfo can reuse it next time.
    /// </summary>
    private void CloseItemInfo()
    {
        m_trnfEqmt.gameObject.SetActive(false);
    }
    #endregion

    #region Display1
    /// <summary>
    /// Builds the comparison table over several frames. It first creates one row per buff type,
    /// then fills one VIP-level column per frame. It requires at least 12 VIPLevelList entries and
    /// a prefab with ImageVip0 to ImageVip11 cells in every row.
    /// </summary>
    public IEnumerator CreateDisplay1Items()
    {
        var tmpTrnfParent = m_trnfBg.Find("Displays/Display1/ImageVipDetail/Scroll View/Viewport/Content");

        // Indices 0 to 19 are used, except 5, 18 and 19, which gives 17 rows. Rows keep their
        // index in the name, so item4 is followed by item6, and the fill code below addresses rows
        // by those names.
        for (int i = 0; i < 20; i++)
        {
            if ((i == 5) || (i == 18) || (i == 19))
            {
                continue;
            }
            var tmpTrnfAttr = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "ImageDetailAttr")).transform;
            tmpTrnfAttr.SetParent(tmpTrnfParent);
            tmpTrnfAttr.name = "item" + i;
            RectTransform rctTrnf = tmpTrnfAttr.GetComponent<RectTransform>();
            rctTrnf.anchoredPosition3D = Vector3.zero;
            rctTrnf.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Row i is titled with m_arrVipBuffName[i], so the skipped indices are exactly the
            // names that get no row.
            tmpTrnfParent.Find("item" + i + "/TextTitle").GetComponent<Text>().text = m_arrVipBuffName[i];
        }

        Text tmpTitleText = null;

        // Column i is VIPLevelList[i]. The header and each row's ImageVip + i cell are filled for
        // that level.
        for (int i = 0; i < 12; i++)
        {
            tmpTitleText = m_trnfBg.Find("Displays/Display1/ImageVipTitle/ImageAttr/TextAttr" + i).GetComponent<Text>();
            tmpTitleText.text = string.Format(Config.instance.Dic["A23_TXT_001"], Config.instance.VIPLevelList[i].VipLevel);

            tmpTrnfParent.Find("item0/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            // Row item0 shows only the level label for the column, not a value from the level
            // data.
            tmpTrnfParent.Find("item0/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_055"], Config.instance.VIPLevelList[i].VipLevel);

            //추가 : 순간이동 제한 무시
            if (Config.instance.VIPLevelList[i].TeleportEnabled == true)
            {
                // Flag rows activate either the check or the uncheck image and never deactivate
                // the other, so both must start inactive in the prefab. The table is built only
                // once, so no cell is set twice.
                tmpTrnfParent.Find("item1/ImageDetailAttr/ImageVip" + i + "/ImageCheck").gameObject.SetActive(true);
            }
            else
            {
                tmpTrnfParent.Find("item1/ImageDetailAttr/ImageVip" + i + "/ImageUnCheck").gameObject.SetActive(true);
            }
            //추가 : 원격 창고 열기 
            if (Config.instance.VIPLevelList[i].RemoteWarehouseEnabled == true)
            {
                tmpTrnfParent.Find("item2/ImageDetailAttr/ImageVip" + i + "/ImageCheck").gameObject.SetActive(true);
            }
            else
            {
                tmpTrnfParent.Find("item2/ImageDetailAttr/ImageVip" + i + "/ImageUnCheck").gameObject.SetActive(true);
            }
            if (Config.instance.VIPLevelList[i].RemotePotionShopEnabled == true)
            {
                tmpTrnfParent.Find("item3/ImageDetailAttr/ImageVip" + i + "/ImageCheck").gameObject.SetActive(true);
            }
            else
            {
                tmpTrnfParent.Find("item3/ImageDetailAttr/ImageVip" + i + "/ImageUnCheck").gameObject.SetActive(true);
            }
            //추가 : 일일 미션 세부 사항 무시
            if (Config.instance.VIPLevelList[i].DailyQuestCompleteEnabled == true)
            {
                tmpTrnfParent.Find("item4/ImageDetailAttr/ImageVip" + i + "/ImageCheck").gameObject.SetActive(true);
            }
            else
            {
                tmpTrnfParent.Find("item4/ImageDetailAttr/ImageVip" + i + "/ImageUnCheck").gameObject.SetActive(true);
            }
            //추가 : vip 특권에 따른 강화 성공률 증가
            tmpTrnfParent.Find("item6/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            // The same hundredths scaling as on the rewards panel: 250 shows as 2.5.
            tmpTrnfParent.Find("item6/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_056"], (Config.instance.VIPLevelList[i].AdditionalEnchantSuccessRate / 100f).ToString());
            tmpTrnfParent.Find("item7/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item7/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].ResurrectionCount.ToString());
            //추가 : 골드 구매 강화 추가 사용 횟수 제한

            tmpTrnfParent.Find("item8/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item8/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].AdditionalUseGoldCount.ToString());
            //추가 : vip 특권에 따른 활기 증가
            tmpTrnfParent.Find("item9/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item9/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_057"], Config.instance.VIPLevelList[i].AdditionalActivePoint.ToString());
            //추가 : 영지전 비석 아이템 구매 횟수 
            tmpTrnfParent.Find("item10/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item10/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].FieldOfHonorBuyLimitCount.ToString());
            //추가 : 수련 2배 경험치 바로 사용 무제한, 일일획득 가능량 확장
            if (Config.instance.VIPLevelList[i].Training2xExpEnabled == true)
            {
                tmpTrnfParent.Find("item11/ImageDetailAttr/ImageVip" + i + "/ImageCheck").gameObject.SetActive(true);
            }
            else
            {
                tmpTrnfParent.Find("item11/ImageDetailAttr/ImageVip" + i + "/ImageUnCheck").gameObject.SetActive(true);
            }
            //추가 : 수련 4배 경험치 바로 사용 무제한, 일일획득 가능량 확장
            if (Config.instance.VIPLevelList[i].Training4xExpEnabled == true)
            {
                tmpTrnfParent.Find("item12/ImageDetailAttr/ImageVip" + i + "/ImageCheck").gameObject.SetActive(true);
            }
            else
            {
                tmpTrnfParent.Find("item12/ImageDetailAttr/ImageVip" + i + "/ImageUnCheck").gameObject.SetActive(true);
            }
            //추가 : 투기장 재방  입장 제한 무시
            tmpTrnfParent.Find("item13/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item13/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].AdditionalTombEnterCount.ToString());
            //추가 : 무역선 재방문 횟수 제한 무시
            tmpTrnfParent.Find("item14/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item14/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].AdditionalTradeShipEnterCount.ToString());
            //추가 : 별의 정수 교환 제한 무시 
            tmpTrnfParent.Find("item15/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item15/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].AdditionalExchangeDiaCount.ToString());
            //추가 : 골드 교환 제한 무시 
            tmpTrnfParent.Find("item16/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item16/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].AdditionalExchangeOwnGoldCount.ToString());
            //추가 : 마법 가루 교환 제한 무시
            tmpTrnfParent.Find("item17/ImageDetailAttr/ImageVip" + i + "/TextValue").gameObject.SetActive(true);
            tmpTrnfParent.Find("item17/ImageDetailAttr/ImageVip" + i + "/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_058"], Config.instance.VIPLevelList[i].AdditionalExchangeOwnDiaCount.ToString());

            // Yielding after each column spreads the twelve columns over twelve frames, so the
            // table fills in progressively once the tab opens.
            yield return null;
        }
    }
    #endregion

    /// <summary>
    /// Used as the first listener on buttons so the sound plays before the button's action.
    /// </summary>
    public void OnPlaySound(string sSnd)
    {
        PlaySound(sSnd);
    }

    /// <summary>
    /// Replaces every EventTrigger entry on the target with a single pointer-click entry that plays
    /// a sound. Type 1 plays "BTN", type 2 plays "CHK", and any other value installs an entry with
    /// no listener. An EventTrigger component is added if the object lacks one.
    /// </summary>
    void InsertSoundEvent(Transform trnf, int nType)
    {
        EventTrigger.Entry eE = new EventTrigger.Entry();
        eE.callback.RemoveAllListeners();
        eE.eventID = EventTriggerType.PointerClick;

        switch (nType)
        {
            case 1:
                eE.callback.AddListener(PlayButtonSound);
                break;
            case 2:
                eE.callback.AddListener(PlayToggleSound);
                break;
            default:
                break;
        }

        EventTrigger EvTr = trnf.GetComponent<EventTrigger>();
        if (EvTr == null)
        {
            EvTr = trnf.gameObject.AddComponent<EventTrigger>();
        }
        // Clearing means a repeated call leaves exactly one entry, but it also removes any other
        // triggers set up on that object.
        EvTr.triggers.Clear();
        EvTr.triggers.Add(eE);
    }

    void PlayButtonSound(BaseEventData data) { PlaySound("BTN"); }
    void PlayToggleSound(BaseEventData data) { PlaySound("CHK"); }

    #region 펫 정보 팝업 for vip 보상품
    /// <summary>
    /// Instantiates the pet popup, names it "PopupPetInfo" so path lookups from this transform find
    /// it, and stretches it over its parent with zero offsets.
    /// </summary>
    private void CreatePeyInfoPopup()
    {
        RectTransform eventRectTrns = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "PopupPetInfo")).GetComponent<RectTransform>();
        eventRectTrns.name = "PopupPetInfo";
        eventRectTrns.SetParent(this.transform);
        eventRectTrns.anchoredPosition3D = Vector3.zero;
        eventRectTrns.localScale = Vector3.one;
        eventRectTrns.offsetMin = Vector2.zero;
        eventRectTrns.offsetMax = Vector2.zero;
    }

    /// <summary>
    /// Sets the popup's static labels and its close button once, right after creation.
    /// OpenPetInfoPopup fills the per-pet values on every open.
    /// </summary>
    private void InitPetInfoPopup()
    {
        Transform basicOptTrans = this.transform.Find("PopupPetInfo/BasicOption");
        Transform advOprtTrans = this.transform.Find("PopupPetInfo/AdditionalOption");

        basicOptTrans.Find("Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_020"];
        basicOptTrans.Find("Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_022"];
        basicOptTrans.Find("Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_023"];
        basicOptTrans.Find("Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_024"];
        basicOptTrans.Find("Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];
        basicOptTrans.Find("Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
        basicOptTrans.Find("Sections/PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_027"];
        advOprtTrans.Find("RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];

        basicOptTrans.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        basicOptTrans.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { ClosePetInfoPopup(); });
        InsertSoundEvent(basicOptTrans.Find("ButtonClose"), 1);
    }

    /// <summary>
    /// Shows a pet reward's name, grade frame, level, battle power, level requirement, price and
    /// two option lists, then activates the popup. It is creation-guarded, so the popup is built
    /// and labelled only on the first call.
    /// </summary>
    private void OpenPetInfoPopup(HeroPet heroPet)
    {
        if (!m_bCreatePetInfo)
        {
            CreatePeyInfoPopup();
            InitPetInfoPopup();

            m_bCreatePetInfo = true;
        }

        Transform basicOptTrans = this.transform.Find("PopupPetInfo/BasicOption");
        Transform advOprtTrans = this.transform.Find("PopupPetInfo/AdditionalOption");

        // One dictionary is reused for both option lists and cleared between them. The first
        // enumerator taken here is replaced before it is read.
        var options = new Dictionary<Attribute, float>();
        var reader = options.GetEnumerator();
        int cnt = 0;

        basicOptTrans.Find("TextName").GetComponent<Text>().text = heroPet.Pet.Name;
        // PhaseId is zero-based; adding one gives the grade used for both the name colour and the
        // frame sprite.
        basicOptTrans.Find("TextName").GetComponent<Text>().color = ColorUtility.GetGradeColor32(heroPet.Pet.PhaseId + 1);
        // "D2" pads to two digits, so PhaseId 2 loads the sprite "grd_03".
        basicOptTrans.Find("Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2"));
        basicOptTrans.Find("Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + heroPet.PetId.ToString());
        basicOptTrans.Find("Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);
        basicOptTrans.Find("Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);
        basicOptTrans.Find("Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = heroPet.BattlePower.ToString("#,###,##0");
        basicOptTrans.Find("Sections/PetSection/TextGrade").GetComponent<Text>().text = heroPet.Pet.TypeName;
        basicOptTrans.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = heroPet.Pet.RequiredHeroLevel.ToString();
        // The requirement text uses colour 1 when the character's TotalLevel meets it and colour 8
        // when it does not.
        basicOptTrans.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().color =
            (heroPet.Pet.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel) ? ColorUtility.GetColor32(1) : ColorUtility.GetColor32(8);

        // The basic option list holds the pet level's stats. HpAmp is divided by 100f so a stored
        // 150 displays as 1.5 through the percent-style format.
        cnt = 0;
        options.Clear();
        options.Add(Attribute.PhysicalOffense, heroPet.PetLevel.PhysicalOffense);
        options.Add(Attribute.MagicalOffense, heroPet.PetLevel.MagicalOffense);
        options.Add(Attribute.PhysicalDefense, heroPet.PetLevel.PhysicalDefense);
        options.Add(Attribute.MagicalDefense, heroPet.PetLevel.MagicalDefense);
        options.Add(Attribute.Accuracy, heroPet.PetLevel.Accuracy);
        options.Add(Attribute.MaxHp, heroPet.PetLevel.MaxHp);
        options.Add(Attribute.Dodge, heroPet.PetLevel.Dodge);
        options.Add(Attribute.AddDamage, heroPet.PetLevel.AddDamage);
        options.Add(Attribute.HpPerHit, heroPet.PetLevel.HpPerHit);
        options.Add(Attribute.HpAmp, heroPet.PetLevel.HpAmp / 100f);
        options.Add(Attribute.MoveSpeed, heroPet.PetLevel.MoveSpeed);

        Transform sectionTrns = basicOptTrans.Find("Sections/OptionSection");
        reader = options.GetEnumerator();
        // Only slots TextOption0 to TextOption(maxCount - 1) are used.
        var maxCount = sectionTrns.childCount - 2; // title, _obj 제외한 총 카운트
        while (reader.MoveNext())
        {
            // Zero or negative values take no slot, so shown options are packed from TextOption0
            // with no gaps. If only PhysicalOffense and MaxHp are positive, they land in slots 0
            // and 1, and the cleanup below hides the rest.
            var option = reader.Current;
            // 최대 카운트를 넘기면 종료
            if (cnt >= maxCount) break;
            // The slot at cnt is hidden once it is within the limit, and shown again only if a
            // positive value fills it.
            sectionTrns.Find("TextOption" + cnt).gameObject.SetActive(false); // 별도 비활성화한 뒤, 활성화 시키도록 변경

            if (option.Value > 0f)
            {
                // HpAmp uses the A03_TXT_203 pattern with its unscaled-to-string value; every
                // other option is shown as a whole number with grouping.
                if (option.Key == Attribute.HpAmp)
                {
                    sectionTrns.Find("TextOption" + cnt + "/TextValue").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_203"], option.Value.ToString());
                }
                else
                {
                    sectionTrns.Find("TextOption" + cnt + "/TextValue").GetComponent<Text>().text = option.Value.ToString("#,###,##0");
                }

                sectionTrns.Find("TextOption" + cnt).GetComponent<Text>().text = Config.instance.GetAttrName((int)option.Key);
                sectionTrns.Find("TextOption" + cnt).gameObject.SetActive(true);

                cnt++;
            }
        }
        // 비어 있는 span 제거
        if (cnt < maxCount)
        {
            // Hides any slots beyond the last filled one, including slots a previous pet filled,
            // since the popup instance is reused.
            for (int j = cnt; j < maxCount; j++)
            {
                sectionTrns.Find("TextOption" + j).gameObject.SetActive(false);
            }
        }

        // Shows the pet level's DisassembleHeart amount with thousands grouping.
        basicOptTrans.Find("Sections/PriceSection/TextPrice/TextValue").GetComponent<Text>().text = heroPet.PetLevel.DisassembleHeart.ToString("#,###,##0");

        // The rarity list uses the pet's own option values. HpAmp and the four Amp attributes are
        // divided by 100f, and the same packing and cleanup rules as the first list apply.
        cnt = 0;
        options.Clear();
        options.Add(Attribute.DamageReflex, heroPet.OptDamageReflex);
        options.Add(Attribute.HpPerHit, heroPet.OptHpPerHit);
        options.Add(Attribute.DamageReduction, heroPet.OptDamageReduction);
        options.Add(Attribute.HpAmp, heroPet.OptHpAmp / 100f);
        options.Add(Attribute.Dodge, heroPet.OptDodge);
        options.Add(Attribute.AddDamage, heroPet.OptAddDamage);
        options.Add(Attribute.Critical, heroPet.OptCritical);
        options.Add(Attribute.MaxHp, heroPet.OptMaxHp);
        options.Add(Attribute.Accuracy, heroPet.OptAccuracy);
        options.Add(Attribute.PhysicalOffenseAmp, heroPet.OptPhysicalOffenseAmp / 100f);
        options.Add(Attribute.MagicalOffenseAmp, heroPet.OptMagicalOffenseAmp / 100f);
        options.Add(Attribute.PhysicalDefenseAmp, heroPet.OptPhysicalDefenseAmp / 100f);
        options.Add(Attribute.MagicalDefenseAmp, heroPet.OptMagicalDefenseAmp / 100f);

        sectionTrns = advOprtTrans.Find("RaritySection");
        reader = options.GetEnumerator();
        maxCount = sectionTrns.childCount - 2; // title, _obj 제외한 총 카운트
        while (reader.MoveNext())
        {
            var option = reader.Current;
            // 최대 카운트를 넘기면 종료
            if (cnt >= maxCount) break;
            sectionTrns.Find("TextOption" + cnt).gameObject.SetActive(false); // 별도 비활성화한 뒤, 활성화 시키도록 변경

            if (option.Value > 0f)
            {
                // All five scaled attributes share the A03_TXT_203 pattern; the rest use grouped
                // whole numbers.
                if (option.Key == Attribute.HpAmp || option.Key == Attribute.PhysicalOffenseAmp || option.Key == Attribute.MagicalOffenseAmp
                    || option.Key == Attribute.PhysicalDefenseAmp || option.Key == Attribute.MagicalDefenseAmp)
                {
                    sectionTrns.Find("TextOption" + cnt + "/TextValue").GetComponent<Text>().text = String.Format(Config.instance.Dic["A03_TXT_203"], option.Value.ToString());
                }
                else
                {
                    sectionTrns.Find("TextOption" + cnt + "/TextValue").GetComponent<Text>().text = option.Value.ToString("#,###,##0");
                }
                sectionTrns.Find("TextOption" + cnt).GetComponent<Text>().text = Config.instance.GetAttrName((int)option.Key);
                sectionTrns.Find("TextOption" + cnt).gameObject.SetActive(true);

                cnt++;
            }
        }
        // 비어 있는 span 제거
        if (cnt < maxCount)
        {
            for (int j = cnt; j < maxCount; j++)
            {
                sectionTrns.Find("TextOption" + j).gameObject.SetActive(false);
            }
        }

        // Activated only after every field is filled, so the popup never appears with a previous
        // pet's values.
        this.transform.Find("PopupPetInfo").gameObject.SetActive(true);
    }
    /// <summary>
    /// Only hides the popup. m_bCreatePetInfo stays true, so the next open reuses this instance.
    /// </summary>
    private void ClosePetInfoPopup()
    {
        this.transform.Find("PopupPetInfo").gameObject.SetActive(false);
    }
    #endregion
}
