/*
 * Fills two background panels of the character popup: Display6 shows the condition block for the
 * selected constellation step, and Display5 shows the list of mount tiers with the selected tier's
 * stats, usable contents, enchant or evolve panel and 3D model. DisplayFlight builds or reuses one
 * list item per tier, chooses m_mountSelected, wires the content-list buttons and labels, then
 * marks the selection and calls DisplayMountInfo. UpdateMountList runs after enchant, evolve,
 * equip or unequip results; it looks items up by the "FlightItem:" names that DisplayFlight gives
 * when it creates them, so DisplayFlight must have built the list first. State shared through the
 * class includes m_trnfBg, m_constellation, m_nConstellationStep, m_mountSelected, m_trnfMnt and
 * _isAuto.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupCharacterControl : MonoBehaviour {

    // 배경-각성 : DISPLAY 6

    private void OpenConstellationBuff()
    {
        // The next line uses m_popCharcPopupCtrl, so InstantiatePopCharcPopupCtrl is called before
        // it and the current constellation and step are passed on.
        Debug.Log("OpenConstellationBuff");
        InstantiatePopCharcPopupCtrl(false);
        m_popCharcPopupCtrl.OpenConstellationBuff(m_constellation, m_nConstellationStep);
    }

    #region 배경: 각성
    // Bg6
    public void UpdateActivationTerms()
    {
        // All paths are relative to m_trnfBg; Transform.Find returns null for a missing path, so a
        // renamed child makes a later call throw NullReferenceException.
        Transform trnfActivationTerms = m_trnfBg.Find("Display6/ImageCenterBackground/Constel");

        // 선택한 별자리 단계의 다음 단계
        ConstellationStep constellationStep = m_constellation.ConstellationStepList.Find(a => a.Step == m_nConstellationStep);
        // List.Find returns null when no step has Step equal to m_nConstellationStep, and this
        // line then throws; a null nextStepEntry is the "no further step" case handled by the else
        // branch below.
        ConstellationStepEntry nextStepEntry = constellationStep.GetNextConstellationStepEntry();

        // 배경-각성-활성화-조건
        Transform trnfCondition = trnfActivationTerms.Find("ImageCnd");
        // The condition block is shown and ImageStep hidden on every call, whichever branch
        // follows.
        trnfCondition.gameObject.SetActive(true);

        trnfActivationTerms.Find("ImageStep").gameObject.SetActive(false);

        // Both branches set the same six children to opposite states, and TextComplete to the
        // inverse of the rest, so the panel shows either the requirements or the completion text,
        // never both.
        if (nextStepEntry != null) {
            trnfCondition.Find("ImageTit").gameObject.SetActive(true);
            trnfCondition.Find("TextAttr0").gameObject.SetActive(true);
            trnfCondition.Find("TextAttr1").gameObject.SetActive(true);
            trnfCondition.Find("TextAttr2").gameObject.SetActive(true);
            trnfCondition.Find("TextAttr3").gameObject.SetActive(true);
            trnfCondition.Find("Button").gameObject.SetActive(true);
            trnfCondition.Find("TextComplete").gameObject.SetActive(false);

            // 조건: 필요 영웅 레벨(n)
            trnfCondition.Find("TextAttr0/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_301"], m_constellation.RequiredHeroLevel.ToString());

            // 조건: 소유별의 정수(n) / 필요별의 정수(n)
            string strCon = "<color={0}>{1}</color>";
            // White means the requirement is met and red means it is not; only the required amount
            // is printed. Example: 500 owned against 800 needed gives red "800", and "#,##0" turns
            // 12345 into "12,345" under a culture that groups with commas.
            string strColor = "#FFFFFF";
            if (Config.instance.SelectedPlayCharacter.StarEssense < nextStepEntry.StarEssense)
                strColor = "#FF0000";
            trnfCondition.Find("TextAttr1/Text").GetComponent<Text>().text = string.Format(strCon, strColor, nextStepEntry.StarEssense.ToString("#,##0"));

            // 조건: 소유골드(n) / 필요골드(n)
            if (Config.instance.SelectedPlayCharacter.OwnGold + Config.instance.SelectedPlayCharacter.Gold < nextStepEntry.RequiredGold)
                strColor = "#FF0000";
            else
                strColor = "#FFFFFF";
            trnfCondition.Find("TextAttr2/Text").GetComponent<Text>().text = string.Format(strCon, strColor, nextStepEntry.RequiredGold.ToString("#,##0"));

            // 각성 성공률 / 실패포인트
            trnfCondition.Find("TextAttr3/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_302"], nextStepEntry.SuccessRate.ToString("0.0")) +
                string.Format(Config.instance.Dic["A05_TXT_013"], (nextStepEntry.CurrentFailPoint / 100f).ToString("0.0"));

            // Only this branch makes the button usable; the else branch hides it instead of
            // disabling it.
            trnfCondition.Find("Button").GetComponent<Button>().interactable = true;
        }
        else {// 활성화 조건 2
            trnfCondition.Find("ImageTit").gameObject.SetActive(false);
            trnfCondition.Find("TextAttr0").gameObject.SetActive(false);
            trnfCondition.Find("TextAttr1").gameObject.SetActive(false);
            trnfCondition.Find("TextAttr2").gameObject.SetActive(false);
            trnfCondition.Find("TextAttr3").gameObject.SetActive(false);
            trnfCondition.Find("Button").gameObject.SetActive(false);
            trnfCondition.Find("TextComplete").gameObject.SetActive(true); // Complete!

            // Completion text comes from the localized dictionary, and a missing key throws
            // KeyNotFoundException.
            trnfCondition.Find("TextComplete").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_433"];
        }
    }

    // 별자리 획득
    public void OnAcquireConstellationHandler()
    {
        // Acquisition uses both the current constellation and the step selected on screen.
        AcquireConstellation(m_constellation, m_nConstellationStep);
    }

    public void OnAcquireConstellationStepHandler()
    {
        // Unlike the handler above, only the constellation is passed, not m_nConstellationStep.
        AcquireConstellationStep(m_constellation);
    }

    /// <summary>
    /// Refreshes the whole constellation display after an acquisition; UpdateActivationTerms runs
    /// last and reads m_constellation and m_nConstellationStep as they stand then.
    /// </summary>
    public void UpdateAcquireConstellation()
    {
        // 조건: 별의 정수
        DisplayStarEssence();

        UpdateConstellationStar();

        // 단계 토글
        UpdateConstellationToggles();

        // 버프 정보
        UpdateBuffInfo();

        UpdateActivationTerms();
    }

    // 단계 획득
    public void UpdateAcquireConstellationStep(int nStep)
    {
        // The toggles are rebuilt before one of them is switched on, so the new state is not
        // overwritten by the rebuild.
        UpdateConstellationToggles();

        // nStep 3 targets "Steps/Step3". If no such child exists, Find returns null, GetComponent
        // throws NullReferenceException, and the catch ignores it, leaving no toggle switched on.
        // Setting isOn to a new value also raises the toggle's onValueChanged.
        try {
            m_trnfBg.Find("Display6/ImageCenterBackground/Constel/Steps/Step" + nStep).GetComponent<Toggle>().isOn = true;
        }
        catch (NullReferenceException) { }
    }

    #endregion

    #region 배경: 승급

    // 배경-승급 : DISPLAY 5. Bg6_1
    public void DisplayFlight()
    {
        Debug.Log("DisplayFight");

        // Three roots are resolved once: the tier list content, the fly-contents block and its
        // inner content list.
        var trnfConetentMountList = m_trnfBg.Find("Display5/ImageCondition/Scroll View/Viewport/Content");
        var trnfFlyContents = m_trnfBg.Find("Display5/ImageCenterBackground/FlyContents");
        var trnfFlyContentsList = trnfFlyContents.Find("ContentListBg/Viewport/ContentsList");

        // The child count is read once before the loop, so either every tier gets a new item
        // (first build, empty list) or every tier reuses an existing one through GetFlightItem.
        int nCnt = trnfConetentMountList.childCount;

        for (int i = 0; i < Config.instance.MountTierList.Count; ++i) {
            var mountTier = Config.instance.MountTierList[i];

            Transform trnFlightItem = null;
            if (nCnt == 0) {
                // On first build, 5 tiers create children named "FlightItem:0" to "FlightItem:4"
                // (by Tier value). The item is created at the content's position and reparented,
                // then position, offsets, scale and rotation are reset in local space, because
                // SetParent keeps world values by default.
                trnFlightItem = Instantiate(m_trnfFlightPref, trnfConetentMountList.position, Quaternion.identity) as Transform;
                RectTransform rectTrnFlightItem = trnFlightItem.GetComponent<RectTransform>();
                rectTrnFlightItem.name = "FlightItem:" + mountTier.Tier;
                rectTrnFlightItem.SetParent(trnfConetentMountList);
                rectTrnFlightItem.anchoredPosition3D = new Vector3(0f, 0f, 0f);
                rectTrnFlightItem.offsetMax = new Vector2(0f, 1f);
                rectTrnFlightItem.offsetMin = new Vector2(0f, 1f);
                rectTrnFlightItem.localScale = new Vector3(1f, 1f, 1f);
                rectTrnFlightItem.localEulerAngles = new Vector3(0f, 0f, 0f);

                var btn = trnFlightItem.GetComponent<Button>();
                // RemoveAllListeners clears listeners added at runtime before adding the handler,
                // so it is attached once per item.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(OnClickMountHandler);
            }
            else {
                trnFlightItem = GetFlightItem(mountTier.Tier);
            }

            // New and reused items alike are refreshed from their tier data.
            DisplayMountItemInfo(trnFlightItem, mountTier);
        }

        // 비행 승급 선택 -> Player의 비행 승급 정보를 보여줘야된다.
        if (Config.instance.SelectedPlayCharacter.MountTierId > 0) {
            m_mountSelected = Config.instance.SelectedPlayCharacter.MountTier;
        }
        else {
            // 기본 승급 ( 승급 0 )
            m_mountSelected = Config.instance.MountTierList.Find(a => a.Tier == 0);
            if (m_mountSelected == null) {
                m_mountSelected = Config.instance.MountTierList[0];
            }
        }

        // 컨텐츠 버튼
        trnfFlyContents.Find("ButtonHelp").GetComponent<Button>().onClick.RemoveAllListeners();
        // The help button toggles the content list by negating its current activeSelf, so repeated
        // clicks alternate open and closed.
        trnfFlyContents.Find("ButtonHelp").GetComponent<Button>().onClick.AddListener(() => {
            bool bActive = !trnfFlyContents.Find("ContentListBg").gameObject.activeSelf;
            ActivationFlyContentsListBg(bActive);
        });

        // 비행 컨텐츠 닫기
        trnfFlyContents.Find("ContentListBg/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // The close button always passes false, whatever the current state.
        trnfFlyContents.Find("ContentListBg/ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
            ActivationFlyContentsListBg(false);
        });

        trnfFlyContents.Find("ContentListBg/TextEnable").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_379"];

        // Each child of the content list is labeled by its GameObject name; AssembleContentMark is
        // called for every child, including names that have no case below.
        for (int i = 0; i < trnfFlyContentsList.childCount; i++) {
            var trnfFlyContent = trnfFlyContentsList.GetChild(i);

            string strName = string.Empty;
            AssembleContentMark(trnfFlyContent, trnfFlyContent.name);

            // Example: a child named "Arena" gets A03_TXT_386. A name with no case keeps strName
            // empty, so its label is cleared rather than left unchanged.
            switch (trnfFlyContent.name) {
                case "AnkouTomb":
                    strName = Config.instance.Dic["A03_TXT_380"];
                    break;
                case "Arena":
                    strName = Config.instance.Dic["A03_TXT_386"];
                    break;
                case "BossAnnihilation":
                    strName = Config.instance.Dic["A03_TXT_387"];
                    break;
                case "CursedDock":
                    strName = Config.instance.Dic["A03_TXT_384"];
                    break;
                case "FallenCity":
                    strName = Config.instance.Dic["A03_TXT_382"];
                    break;
                case "Fly":
                    strName = Config.instance.Dic["A03_TXT_383"];
                    break;
                case "SecretChamber":
                    strName = Config.instance.Dic["A03_TXT_385"];
                    break;
                case "TradeShip":
                    strName = Config.instance.Dic["A03_TXT_381"];
                    break;
                case "TeamBattleField":
                    strName = Config.instance.Dic["A03_TXT_392"];
                    break;
                case "GuildBattleField":
                    strName = Config.instance.Dic["A03_TXT_394"];
                    break;
                case "SkyDungeon":
                    strName = Config.instance.Dic["A03_TXT_407"];
                    break;
                default:
                    break;
            }

            trnfFlyContent.Find("Text").GetComponent<Text>().text = strName;
        }

        // 팝업이 열리기 전에 비행 승급을 선택한 것으로 지정 (기존에 열일 때 보여진 비행 승급을 다시 보여주기 위해서)
        SetUnSelectAll();
        SetSelectByMountId(m_mountSelected.Tier);
        DisplayMountInfo();
    }

    private void DisplayMountInfo()
    {
        // Fills the Display5 centre panel, the enchant panel and the model for m_mountSelected,
        // measured against the player's current tier and level.
        Transform trnfBg = m_trnfBg.Find("Display5/ImageCenterBackground");

        // The level suffix is added only when the selected tier is the player's current MountTier;
        // other tiers show the tier label and name alone.
        string strMntLvl = (m_mountSelected == Config.instance.SelectedPlayCharacter.MountTier) ? string.Format(Config.instance.Dic["A02_TXT_131"], Config.instance.SelectedPlayCharacter.MountLevel) : string.Empty;
        trnfBg.Find("ImageNameBg/Tier").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_364"] + m_mountSelected.Tier;
        trnfBg.Find("ImageNameBg/Text").GetComponent<Text>().text = m_mountSelected.Name + strMntLvl;

        // 승급 스탯
        var trnfSts = trnfBg.Find("FlyAttrs");

        // The baseline is always the player's current stats: when viewing the player's own tier,
        // its entry at MountLevel; otherwise the player's MountTierLevel. Example: at tier 2 level
        // 5 and viewing tier 4, the baseline is the tier 2 level 5 record.
        var myMntTierLvl = (m_mountSelected.Tier == Config.instance.SelectedPlayCharacter.MountTierId)
                    ? m_mountSelected.MountTierLevelList.Find(match => match.Level == Config.instance.SelectedPlayCharacter.MountLevel)
                    : Config.instance.SelectedPlayCharacter.MountTierLevel;
        MountTierLevel mntTierLvlNext = null;
        bool bIsLvlUp = false;
        // The next level for the player's own tier is MountLevel + 1. If that level does not
        // exist, level 1 of tier MountTierId + 1 is used and bIsLvlUp is set; if that tier does
        // not exist either, next stays null (the maximum).
        if (m_mountSelected.Tier == Config.instance.SelectedPlayCharacter.MountTierId) {
            mntTierLvlNext = m_mountSelected.MountTierLevelList.Find(match => match.Level == Config.instance.SelectedPlayCharacter.MountLevel + 1);
            if (mntTierLvlNext == null) {
                if (Config.instance.MountTierList.Find(match => match.Tier == Config.instance.SelectedPlayCharacter.MountTierId + 1) != null) {
                    mntTierLvlNext = Config.instance.MountTierList.Find(match => match.Tier == Config.instance.SelectedPlayCharacter.MountTierId + 1).MountTierLevelList.Find(match => match.Level == 1);
                    bIsLvlUp = true;
                }
            }
        }
        else {
            // For any other tier, the next level is that tier's level 1.
            mntTierLvlNext = m_mountSelected.MountTierLevelList.Find(match => match.Level == 1);
        }
        // The arrow and the delta text of each of the 10 rows are shown only when a next level
        // exists and its Tier is not below the baseline's. Example: viewing tier 1 while at tier 2
        // hides them. The baseline must be non-null here or this throws.
        for (int i = 0; i < 10; ++i) {
            // 다음 스탯이 없거나 Max 상태일 때는 보여주지 않는다.
            trnfSts.Find("TextItem" + i + "/Image/Image").gameObject.SetActive(mntTierLvlNext != null && mntTierLvlNext.Tier >= myMntTierLvl.Tier);
            trnfSts.Find("TextItem" + i + "/Image/Text2").gameObject.SetActive(mntTierLvlNext != null && mntTierLvlNext.Tier >= myMntTierLvl.Tier);
        }
        // Each delta is next minus baseline; PhysicalOffense 120 against 100 shows 20, formatted
        // per attribute type.
        if (mntTierLvlNext != null && mntTierLvlNext.Tier >= myMntTierLvl.Tier) {
            // [0] Physical Offense
            trnfSts.Find("TextItem0/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.PHYSICALOFFENSE, mntTierLvlNext.PhysicalOffense - myMntTierLvl.PhysicalOffense);
            // [1] Magical Offense
            trnfSts.Find("TextItem1/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MAGICALOFFENSE, mntTierLvlNext.MagicalOffense - myMntTierLvl.MagicalOffense);
            // [2] Physical Defense
            trnfSts.Find("TextItem2/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.PHYSICALDEFENSE, mntTierLvlNext.PhysicalDefense - myMntTierLvl.PhysicalDefense);
            // [3] Magical Defense
            trnfSts.Find("TextItem3/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MAGICALDEFENSE, mntTierLvlNext.MagicalDefense - myMntTierLvl.MagicalDefense);
            // [4] Accuracy
            trnfSts.Find("TextItem4/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.ACCURACY, mntTierLvlNext.Accuracy - myMntTierLvl.Accuracy);
            // [5] Dodge
            trnfSts.Find("TextItem5/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.DODGE, mntTierLvlNext.Dodge - myMntTierLvl.Dodge);
            // [6] MaxHP
            trnfSts.Find("TextItem6/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MAXHP, mntTierLvlNext.MaxHP - myMntTierLvl.MaxHP);
            // [7] HpPerHit
            trnfSts.Find("TextItem7/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.HPREGENPERHIT, mntTierLvlNext.HpPerHit - myMntTierLvl.HpPerHit);
            // [8] Move Speed
            trnfSts.Find("TextItem8/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MOVESPEED, mntTierLvlNext.MoveSpeed - myMntTierLvl.MoveSpeed);
            // [9] FpConsume
            trnfSts.Find("TextItem9/Image/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.FPCONSUMEPERSEC, mntTierLvlNext.FpConsume - myMntTierLvl.FpConsume);
        }

        // Text1 shows absolute stats: the player's level for the current tier, level 1 for any
        // other. For another tier, Text1 is that tier's level 1 while Text2 is still the
        // difference from the player's baseline.
        MountTierLevel mntTierLvl = null;
        if (m_mountSelected.Tier == Config.instance.SelectedPlayCharacter.MountTierId) {
            mntTierLvl = m_mountSelected.MountTierLevelList.Find(match => match.Level == Config.instance.SelectedPlayCharacter.MountLevel);
        }
        else {
            mntTierLvl = m_mountSelected.MountTierLevelList.Find(match => match.Level == 1);
        }

        // [0] Physical Offense
        trnfSts.Find("TextItem0/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.PHYSICALOFFENSE, mntTierLvl.PhysicalOffense);
        // [1] Magical Offense
        trnfSts.Find("TextItem1/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MAGICALOFFENSE, mntTierLvl.MagicalOffense);
        // [2] Physical Defense
        trnfSts.Find("TextItem2/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.PHYSICALDEFENSE, mntTierLvl.PhysicalDefense);
        // [3] Magical Defense
        trnfSts.Find("TextItem3/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MAGICALDEFENSE, mntTierLvl.MagicalDefense);
        // [4] Accuracy
        trnfSts.Find("TextItem4/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.ACCURACY, mntTierLvl.Accuracy);
        // [5] Dodge
        trnfSts.Find("TextItem5/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.DODGE, mntTierLvl.Dodge);
        // [6] MaxHP
        trnfSts.Find("TextItem6/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MAXHP, mntTierLvl.MaxHP);
        // [7] HpPerHit
        trnfSts.Find("TextItem7/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.HPREGENPERHIT, mntTierLvl.HpPerHit);
        // [8] Move Speed
        trnfSts.Find("TextItem8/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.MOVESPEED, mntTierLvl.MoveSpeed);
        // [9] FpConsume
        trnfSts.Find("TextItem9/Image/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue(AttributeType.FPCONSUMEPERSEC, mntTierLvl.FpConsume);

        // 컨턴츠
        Transform trnfFlyContents = trnfBg.Find("FlyContents");

        // Each dictionary key must match a child name under FlyContents; a key with no such child
        // makes Find return null and the calls below throw.
        Dictionary<string, bool> flyContentsUse = m_mountSelected.GetUsableContents();

        foreach (var item in flyContentsUse) {
            if (item.Value) {
                // Marks are assembled only for usable contents.
                AssembleContentMark(trnfFlyContents.Find(item.Key), item.Key);
            }
            // JobBattleField keeps whatever visibility it already has; every other key shows or
            // hides its child according to usability.
            if (item.Key == "JobBattleField") {
                continue;
            }
            trnfFlyContents.Find(item.Key).gameObject.SetActive(item.Value);
        }

        #region 승급 강화
        // 배경-승급-강화
        Transform trnfEnchant = m_trnfBg.Find("Display5/ImageEnchant");

        // The enchant panel has three states: previewing a tier other than the player's, an evolve
        // step when the next level is in the next tier (bIsLvlUp), or a normal enchant.
        string strCntCount = "<color={0}>{1}/{2}</color>";
        // In preview the counters and slider are cleared and both controls are disabled; the icon
        // and name show the enchant material of the player's current tier, not of the selected
        // tier.
        if (m_mountSelected.Tier != Config.instance.SelectedPlayCharacter.MountTierId) {
            trnfEnchant.Find("Image/ImageSeed/TextCnt").GetComponent<Text>().text = string.Empty;
            var slider = trnfEnchant.Find("Slider").GetComponent<Slider>();
            slider.value = 0;
            slider.transform.Find("Text").GetComponent<Text>().text = string.Empty;
            trnfEnchant.Find("Image/ImageSeed/Image/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemId);
            // ItemList.Find returns null when no item has this id, and reading Name then throws.
            trnfEnchant.Find("Image/ImageSeed/TextNm").GetComponent<Text>().text = Config.instance.ItemList.Find(match => match.ItemId == Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemId).Name;
            trnfEnchant.Find("ButtonEnchant/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_037"];
            trnfEnchant.Find("ButtonAutoEnchant/Text").GetComponent<Text>().text = _isAuto ? Config.instance.Dic["A03_BTN_095"] : Config.instance.Dic["A03_BTN_094"];
            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().interactable = false;
            trnfEnchant.Find("ButtonAutoEnchant").GetComponent<Toggle>().interactable = false;

            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().onClick.RemoveAllListeners();
            // The enchant handler is still attached while the button is not interactable, so the
            // listener matches the normal enchant state.
            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().onClick.AddListener(OnEnchantMountHandler);
        }
        else if (bIsLvlUp) {
            // The evolve material count is compared with the amount required, and the count shows
            // red when short. Example: 3 held, 5 needed gives a red "3/5".
            int nItemCount = Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemId);
            int nReqCount = Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemCount;
            string strColor = "#FFFFFF";
            if (nItemCount < nReqCount)
                strColor = "#FF0000";
            trnfEnchant.Find("Image/ImageSeed/TextCnt").GetComponent<Text>().text = string.Format(strCntCount, strColor, nItemCount, nReqCount);
            var slider = trnfEnchant.Find("Slider").GetComponent<Slider>();
            // Convert.ToSingle makes this float division; 30 exp of 120 gives 0.25, where integer
            // division would give 0. Unlike the enchant state, the slider text is left empty here.
            slider.value = Config.instance.SelectedPlayCharacter.MountTierExp / Convert.ToSingle(Config.instance.SelectedPlayCharacter.MountTier.EvolutionTierUpRequiredExp);
            slider.transform.Find("Text").GetComponent<Text>().text = string.Empty;
            trnfEnchant.Find("Image/ImageSeed/Image/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemId);
            trnfEnchant.Find("Image/ImageSeed/TextNm").GetComponent<Text>().text = Config.instance.ItemList.Find(match => match.ItemId == Config.instance.SelectedPlayCharacter.MountTier.EvolutionMaterialItemId).Name;
            trnfEnchant.Find("ButtonEnchant/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_096"];
            trnfEnchant.Find("ButtonAutoEnchant/Text").GetComponent<Text>().text = _isAuto ? Config.instance.Dic["A03_BTN_098"] : Config.instance.Dic["A03_BTN_097"];
            // Manual evolve is disabled while auto mode is on; the auto toggle stays usable, and
            // both labels switch with _isAuto.
            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().interactable = !_isAuto;
            trnfEnchant.Find("ButtonAutoEnchant").GetComponent<Toggle>().interactable = true;

            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().onClick.RemoveAllListeners();
            // The button's listener is replaced, so in this state a click reaches the evolve
            // handler only.
            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().onClick.AddListener(OnEvolveMountHandler);
        }
        else {
            int nItemCount = Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemId);
            int nReqCount = Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemCount;
            string strColor = "#FFFFFF";
            if (nItemCount < nReqCount)
                strColor = "#FF0000";
            trnfEnchant.Find("Image/ImageSeed/TextCnt").GetComponent<Text>().text = string.Format(strCntCount, strColor, nItemCount, nReqCount);
            var slider = trnfEnchant.Find("Slider").GetComponent<Slider>();
            // The slider shows level exp as a ratio and the text prints it as "exp/required"; 45
            // of 100 gives 0.45 and "45/100".
            slider.value = Config.instance.SelectedPlayCharacter.MountLevelExp / Convert.ToSingle(Config.instance.SelectedPlayCharacter.MountTier.EnchantLevelUpRequiredExp);
            slider.transform.Find("Text").GetComponent<Text>().text = string.Format(strCntCount, "#FFFFFF", Config.instance.SelectedPlayCharacter.MountLevelExp, Config.instance.SelectedPlayCharacter.MountTier.EnchantLevelUpRequiredExp);
            trnfEnchant.Find("Image/ImageSeed/Image/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemId);
            trnfEnchant.Find("Image/ImageSeed/TextNm").GetComponent<Text>().text = Config.instance.ItemList.Find(match => match.ItemId == Config.instance.SelectedPlayCharacter.MountTier.EnchantMaterialItemId).Name;
            trnfEnchant.Find("ButtonEnchant/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_037"];
            trnfEnchant.Find("ButtonAutoEnchant/Text").GetComponent<Text>().text = _isAuto ? Config.instance.Dic["A03_BTN_095"] : Config.instance.Dic["A03_BTN_094"];
            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().interactable = !_isAuto;
            trnfEnchant.Find("ButtonAutoEnchant").GetComponent<Toggle>().interactable = true;

            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().onClick.RemoveAllListeners();
            // The enchant handler replaces any evolve listener set in an earlier state.
            trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().onClick.AddListener(OnEnchantMountHandler);
        }
        #endregion

        // 모델링
        DisplayMountModel(30);
    }

    #region 승급 들어왔을 때 정보 갱신

    /// <summary>
    /// 승급에서 사용 - 강화를 완료했을 때 Update Tier
    /// </summary>
    public void UpdateMountList()
    {
        // Items are found by their "FlightItem:" + Tier names; a tier with no such child passes
        // null to DisplayMountItemInfo.
        var trnfConetentMountList = m_trnfBg.Find("Display5/ImageCondition/Scroll View/Viewport/Content");

        for (int i = 0; i < Config.instance.MountTierList.Count; ++i) {
            MountTier mountTier = Config.instance.MountTierList[i];

            Transform trnFlightItem = trnfConetentMountList.Find("FlightItem:" + mountTier.Tier);
            DisplayMountItemInfo(trnFlightItem, mountTier);
        }

        // The selection is reset to the player's current tier, so a different tier the user was
        // previewing is not kept. Here DisplayMountInfo runs before the selection marks are
        // updated, the reverse of DisplayFlight.
        m_mountSelected = Config.instance.SelectedPlayCharacter.MountTier;
        // 팝업이 열리기 전에 비행 승급을 선택한 것으로 지정 (기존에 열일 때 보여진 비행 승급을 다시 보여주기 위해서)
        DisplayMountInfo();
        SetUnSelectAll();
        SetSelectByMountId(m_mountSelected.Tier);
    }

    public void UpdateEnchantMount(bool isJackpot)
    {
        // Enchant results refresh the list and the flight toggle; isJackpot is not read here.
        UpdateMountList();
        UpdateFlightToggle();
    }

    public void UpdateEvolveMount(bool isJackpot)
    {
        // A jackpot on evolve instantiates the effect prefab from the "gui_tutorial" bundle and
        // plays "SUCCESS" before the list is refreshed.
        if (isJackpot) {
            RectTransform rctTrnJackpotEffect = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_tutorial", "JackpotEffect")).GetComponent<RectTransform>();
            IResultEffect(rctTrnJackpotEffect.transform);
            PlaySound("SUCCESS");
        }

        UpdateMountList();
        UpdateFlightToggle();
    }

    /// <summary>
    /// JACKPOT UI 보여주기
    /// </summary>
    /// <param name="trnfEffect">Transform</param>
    private void IResultEffect(Transform trnfEffect)
    {
        // The effect is parented under the GameObject named "Canvas2", found by name; if none
        // exists, Find returns null and this throws. It is placed at x = -187, set to unit scale,
        // and destroyed one second later.
        trnfEffect.transform.SetParent(GameObject.Find("Canvas2").transform);
        trnfEffect.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-187f, 0, 0);
        trnfEffect.GetComponent<RectTransform>().localScale = Vector3.one;
        Destroy(trnfEffect.gameObject, 1f);
    }

    public void UpdateUnEquipMount()
    {
        // Unequip only refreshes the list, which also resets the selection to the player's current
        // tier.
        UpdateMountList();
    }

    public void UpdateEquipMount()
    {
        // Equip takes the same refresh path as unequip.
        UpdateMountList();
    }

    #endregion

    private void DisplayMountModel(float fFOV)
    {
        // Child 0 of m_trnfMnt is the model camera; its position and field of view are set on
        // every call, even when the model is kept.
        Camera cmaMnt = m_trnfMnt.GetChild(0).GetComponent<Camera>();
        cmaMnt.transform.localPosition = new Vector3(1.61f, 1.57f, -10f);
        cmaMnt.fieldOfView = fFOV;
        m_trnfMnt.GetChild(0).gameObject.SetActive(true);

        int nCnt = m_trnfMnt.childCount;

        // Child 1 is the current model, named by tier. When its name matches the selected tier,
        // the method returns and the model is not reloaded.
        if (nCnt > 1) {
            // 마운트 변경이 없을 경우
            if (m_trnfMnt.GetChild(1).name == m_mountSelected.Tier.ToString()) {
                return;
            }
            else {
                // DestroyImmediate removes the old model now, so childCount drops at once and the
                // new model becomes child 1; Destroy would leave the old one at index 1 until the
                // frame ends.
                DestroyImmediate(m_trnfMnt.GetChild(1).gameObject);
            }
        }

        // "D2" pads the tier to two digits: tier 3 loads "Mount/Mount_Tier03", tier 12 loads
        // "Mount/Mount_Tier12". If the resource is not found, Load returns null and Instantiate
        // fails.
        Transform source = Resources.Load("Mount/Mount_Tier" + m_mountSelected.Tier.ToString("D2"), typeof(Transform)) as Transform;
        Transform mountObject = Instantiate(source, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
        // Naming the model by its tier is what the early-return check above compares against on
        // the next call.
        mountObject.name = m_mountSelected.Tier.ToString();
        mountObject.SetParent(m_trnfMnt);
        mountObject.localEulerAngles = new Vector3(270f, 270f, 0f);
        mountObject.localPosition = new Vector3(0f, -0.2f, 0f);
        mountObject.localScale = new Vector3(0.75f, 0.75f, 0.75f);
    }

    #endregion
}
