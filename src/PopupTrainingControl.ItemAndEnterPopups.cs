/*
 * Builds and refreshes the training popup's sub-panels: the field-boss panel with spawn schedule,
 * rewards and move button, item and entry popups, reward collection at three multipliers, and
 * training cards. Boss data from a server response body is joined with static lists on
 * Config.instance and written into named child transforms found by path, so the prefab hierarchy
 * and these path strings must stay in step. Item and entry popups are created once from asset
 * bundles, parented under m_trnfPopup, then only shown or hidden. Reward methods recompute
 * m_nTrainingExp and m_nTrainingStarEssense, stop the m_trainingTime coroutine and then raise the
 * matching receive event.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupTrainingControl : MonoBehaviour
{
    /// <summary>
    /// Fills the field-boss panel for one continent from a server response. It does nothing unless
    /// the display slot and all four boss panels exist. The continent's static entry supplies the
    /// boss monster, recommended power and spawn schedule, while body.spawned decides the status
    /// text and is captured by the move button.
    /// </summary>
    public void UpdateContinetnBossInfo(ContinentBossInfoResponseBody body)
    {
        if (m_trnfDisplay[6] == null || _panelFieldBoss == null || _panelFieldBossRightTop == null || _panelFieldBossLeftTop == null || _panelFieldBossBottom == null)
            return;
        var selectContinent = Config.instance.ContinentList.Find(match => match.ContinentId == body.continentId);
        StringBuilder spawnScheduleStrBuilder = new StringBuilder();

        _panelFieldBossRightTop.Find("NameTag/Text").GetComponent<Text>().text = Config.instance.MonsterList.Find(match => match.MonsterId == selectContinent.BossMonsterId).Name;
        _panelFieldBossRightTop.Find("Status").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_167"];
        _panelFieldBossRightTop.Find("Status/Value").GetComponent<Text>().text = body.spawned ? Config.instance.Dic["A10_TXT_168"] : Config.instance.Dic["A10_TXT_169"];
        _panelFieldBossRightTop.Find("BattlePower").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_170"];
        _panelFieldBossRightTop.Find("BattlePower/Value").GetComponent<Text>().text = selectContinent.RecommendPower.ToString("#,##0");
        _panelFieldBossRightTop.Find("Time/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_171"];
        _panelFieldBossRightTop.Find("MoveButton/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_044"];
        var txtSpawnSchedule = _panelFieldBossRightTop.Find("Time/TimeList").GetComponent<Text>();

        // Joins each spawn time as a localized hour:minute string, with a localized separator
        // between entries but not before the first. For example, SpawnTime 45000 seconds becomes
        // 12 hours 30 minutes, giving "12" and "30". TimeSpan.Hours is only the 0–23 hour part, so
        // times of a day or more wrap around.
        for (int i = 0; i < selectContinent.ContinentBossMonsterSpawnScheduleList.Count; i++)
        {
            var timeSpan = System.TimeSpan.FromSeconds(selectContinent.ContinentBossMonsterSpawnScheduleList[i].SpawnTime);
            if (i != 0)
            {
                spawnScheduleStrBuilder.Append(" ");
                spawnScheduleStrBuilder.Append(Config.instance.Dic["A10_TXT_173"]);
                spawnScheduleStrBuilder.Append(" ");
            }
            spawnScheduleStrBuilder.Append(string.Format(Config.instance.Dic["A10_TXT_172"], timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00")));
        }
        txtSpawnSchedule.text = spawnScheduleStrBuilder.ToString();
        CreateMonsterModel(body.continentId);
        CreateRewardList(body.continentId);
        // Listeners are cleared before being added because this method runs again for every
        // continent shown; without it, each refresh would stack another teleport or page handler
        // on the same buttons.
        _panelFieldBossRightTop.Find("MoveButton").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelFieldBossRightTop.Find("Reward/LeftButton").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelFieldBossRightTop.Find("Reward/RightButton").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelFieldBossRightTop.Find("MoveButton").GetComponent<Button>().onClick.AddListener(() => TeleportToFieldBoss(body.spawned, body.continentId));
        // The lambdas read _currentFieldBossRewardPage when clicked, not when added, so each press
        // steps one page from whatever page is current then.
        _panelFieldBossRightTop.Find("Reward/LeftButton").GetComponent<Button>().onClick.AddListener(() => ChangeRewardListPage(_currentFieldBossRewardPage - 1));
        _panelFieldBossRightTop.Find("Reward/RightButton").GetComponent<Button>().onClick.AddListener(() => ChangeRewardListPage(_currentFieldBossRewardPage + 1));

        // Boss list children are named 1.._bossCount, and continent i+1 maps to child i+1, so the
        // notice mark on each entry shows that continent's IsSpawned flag from Config, not from
        // this response.
        for (int i = 0; i < _bossCount; i++)
        {
            var isSpawned = Config.instance.ContinentList.Find(match => match.ContinentId - 1 == i).IsSpawned;
            _panelFieldBossBottom.Find("BossList/" + (i + 1) + "/ContentsNoticeMark").gameObject.SetActive(isSpawned);
        }
    }

    /// <summary>
    /// Applies a spawn-state change for one continent without rebuilding the panel. It updates the
    /// list notice mark, rebinds the move button to the new state, and rewrites the status text.
    /// continentId is used directly as the boss list child name, matching the 1-based naming above.
    /// </summary>
    public void ChangeFieldBossStatus(bool isSpawned, int continentId)
    {
        if (_panelFieldBossRightTop == null)
            return;
        _panelFieldBossBottom.Find("BossList/" + continentId + "/ContentsNoticeMark").gameObject.SetActive(isSpawned);
        _panelFieldBossRightTop.Find("MoveButton").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelFieldBossRightTop.Find("MoveButton").GetComponent<Button>().onClick.AddListener(() => TeleportToFieldBoss(isSpawned, continentId));
        _panelFieldBossRightTop.Find("Status/Value").GetComponent<Text>().text = isSpawned ? Config.instance.Dic["A10_TXT_168"] : Config.instance.Dic["A10_TXT_169"];
    }

    /// <summary>
    /// Wraps text in a rich-text color tag chosen by nColorType. Only types 1, 4, 6 and 8 are
    /// handled; any other value returns an empty string, so the text disappears rather than showing
    /// uncolored.
    /// </summary>
    private string SettingFontColor(int nColorType, string sContents)
    {
        var sTempContents = string.Empty;

        switch (nColorType)
        {
            case 1:
                sTempContents = "<color=#FFFFFFFF>" + sContents + "</color>";// 흰색
                break;
            case 4:                
                sTempContents = "<color=#DBA771FF>" + sContents + "</color>";// 탄색
                break;
            case 6:                
                sTempContents = "<color=#74E521FF>" + sContents + "</color>";// 녹색
                break;
            case 8:                
                sTempContents = "<color=#FF0000FF>" + sContents + "</color>";// 빨간색
                break;
            default:
                break;
        }
        return sTempContents;
    }

    /// <summary>
    /// Replaces every EventTrigger entry on trnf with a single PointerClick entry that plays a
    /// sound. Type 1 plays the button sound and type 2 the toggle sound. Any other type still
    /// installs the entry but with no listener, which silences the object. The transform must carry
    /// an EventTrigger component.
    /// </summary>
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        var etEntry = new EventTrigger.Entry();
        etEntry.callback.RemoveAllListeners();
        etEntry.eventID = EventTriggerType.PointerClick;

        switch (nType)
        {
            case 1:
                etEntry.callback.AddListener(PlayButtonSound);
                break;
            case 2:
                etEntry.callback.AddListener(PlayToggleSound);
                break;
        }
        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(etEntry);
    }

    private void PlayButtonSound(BaseEventData data)
    {
        if (PlaySound != null)
            PlaySound("BTN");
    }

    private void PlayToggleSound(BaseEventData data)
    {
        PlaySound("CHK");
    }

    /// <summary>
    /// Syncs the page toggle with a scroll-snap page change. Toggles are named "Toggle" plus the
    /// page number. The guard skips work when the page has not changed, so setting isOn does not
    /// repeat for the same page.
    /// </summary>
    public void OnSettingScrollSnap(int nPage)
    {
        if (m_nNowPage != nPage)
        {
            m_trnfSpecificTraining.Find("ImageBg/Scroll View/Toggles/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nNowPage = nPage;
        }
    }

    /// <summary>
    /// On first use this instantiates the item info prefab and wires its close button once, so
    /// repeated opens never add duplicate listeners. Later calls reuse the cached instance and move
    /// it to the last sibling so it draws above the other popups.
    /// </summary>
    private void OpenItemPopup()
    {
        if (m_trnfPopup_ItemInfo == null)
        {
            m_trnfPopup_ItemInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "PopupInfo")).transform;

            var trnfRect = m_trnfPopup_ItemInfo.GetComponent<RectTransform>();

            trnfRect.name = "PopupInfo";
            trnfRect.SetParent(m_trnfPopup);
            // With offsetMin and offsetMax at zero the rect matches its anchors exactly, so it
            // fills the region those anchors define inside m_trnfPopup.
            trnfRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            trnfRect.offsetMin = new Vector2(0f, 0f);
            trnfRect.offsetMax = new Vector2(0f, 0f);
            trnfRect.localScale = new Vector3(1f, 1f, 1f);
            trnfRect.localEulerAngles = new Vector3(0f, 0f, 0f);

            m_trnfPopup_ItemInfo.Find("ImageItemInfo/Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
            m_trnfPopup_ItemInfo.Find("ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseItemPopup);
            InitGearPopupString();
        }
        else
        {
            m_trnfPopup_ItemInfo.SetAsLastSibling();
            m_trnfPopup_ItemInfo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Writes one item into the info popup. It expects m_trnfPopup_ItemInfo to exist already, so
    /// OpenItemPopup must run first.
    /// </summary>
    private void UpdateItemPopup(Item item)
    {
        Transform trnf = m_trnfPopup_ItemInfo.Find("ImageItemInfo");

        trnf.Find("ItemName").GetComponent<Text>().text = item.Name;

        if (item.ItemType == 22)// 문장						
        {
            // For this item type, the icon uses the id rounded down to a multiple of ten, and the
            // frame uses the last digit as the grade. For example, id 12345 loads "item_12340" and
            // "grd_05". Other items use the full id and the Grade field.
            trnf.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10 * 10));
            trnf.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
        }
        else
        {
            trnf.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
            trnf.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
        }

        trnf.Find("Item/ImageEquipment").gameObject.SetActive(true);
        trnf.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;

        int nColorType;

        // The level text turns red (type 8) only when a required level exists and is above the
        // character's TotalLevel; otherwise it is white. A null required level formats as an empty
        // string in the texts below.
        nColorType = item.CsRequiredHeroLevel != null && item.CsRequiredHeroLevel.Value > Config.instance.SelectedPlayCharacter.TotalLevel ? 8 : 1;

        trnf.Find("Item/TextLvl/Text").GetComponent<Text>().text = SettingFontColor(nColorType, string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString()));
        trnf.Find("Item/TextLvl").GetComponent<Text>().text = SettingFontColor(nColorType, string.Format(Config.instance.Dic["A03_TXT_058"], item.CsRequiredHeroLevel.ToString()));
        trnf.Find("TextDescription").GetComponent<Text>().text = item.Description;
    }

    private void CloseItemPopup()
    {
        m_trnfPopup_ItemInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lazily creates the entry popup with its static labels and close handler. It caches the
    /// scroll list transform in m_ParentEnterPopup for whatever fills the current-user rows. Later
    /// calls only reactivate the cached popup.
    /// </summary>
    private void OpenEnterPopup()
    {
        if (m_trnfPopup_Enter == null)
        {
            m_trnfPopup_Enter = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "EnterPopup")).transform;

            var trnfRect = m_trnfPopup_Enter.GetComponent<RectTransform>();

            trnfRect.name = "EnterPopup";
            trnfRect.SetParent(m_trnfPopup);
            trnfRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            trnfRect.offsetMin = new Vector2(0f, 0f);
            trnfRect.offsetMax = new Vector2(0f, 0f);
            trnfRect.localScale = new Vector3(1f, 1f, 1f);
            trnfRect.localEulerAngles = new Vector3(0f, 0f, 0f);

            m_trnfPopup_Enter.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_015"];// 입장
            m_trnfPopup_Enter.Find("Display1/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_032"];// 현재 입장한 유저
            m_trnfPopup_Enter.Find("Display1/ImageLine0/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_035"];// 이름
            m_trnfPopup_Enter.Find("Display1/ImageLine1/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_036"];// 전투력
            m_trnfPopup_Enter.Find("Display0/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_037"];// 대표 유저 정보
            m_trnfPopup_Enter.Find("Display0/TextList/TextPower/Text0").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_041"];// 전투력
            m_trnfPopup_Enter.Find("Display0/TextList/TextTier/Text0").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_176"];// 티어			

            m_trnfPopup_Enter.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEnterPopup);
            m_ParentEnterPopup = m_trnfPopup_Enter.Find("Display1/Scroll View/List");
        }
        else
            m_trnfPopup_Enter.gameObject.SetActive(true);
    }

    private void CloseEnterPopup()
    {
        m_trnfPopup_Enter.gameObject.SetActive(false);
    }

    /// <summary>
    /// Used as the alert popup's callback when the VIP level is too low. It opens the luxury market
    /// at index 0 and closes the alert.
    /// </summary>
    private void OpenChargePopup()
    {
        m_GameUI.OpenLuxuryMarketPopup(0);
        CloseAlertPopup();
    }

	/// <summary>
	/// Collects training rewards at double value. It needs nonzero accumulated exp and VIP level 2
	/// or higher, and it checks gold against nGoldCost. When gold falls short, it opens the
	/// acquisition popup.
	/// </summary>
	private void GetDoubleReward()
	{        
		if (m_nTrainingExp == 0)
		{
			m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_111"], 0, ToastPosition.Center);// 획득할 수련 보상이 없습니다.
			return;
		}

		if (Config.instance.SelectedPlayCharacter.VIPLevel >= 2)
		{
			// Evaluated left to right: time divided by interval, times reward per interval,
			// doubled. For example, time 3600, interval 600 and reward 50 give 6, then 300, then
			// 600.
			m_nTrainingExp = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExpInterval * Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExp * 2;
			m_nTrainingStarEssense = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssenseInterval * Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssense * 2;

		    if (nGoldCost > Config.instance.SelectedPlayCharacter.OwnGold)
			{
                m_GameUI.OpenGetWayPopup(ShortageItem.OwnGold, m_GameUI.CloseTrainingPopup);
			    return;
			}

		    // The training timer coroutine is stopped before the receive event is sent, so the
		    // timer does not keep changing the training state after the reward is claimed.
		    StopCoroutine(m_trainingTime);
		    ReceiveTraining2xEvent();
			return;
		}

		OpenAlertPopup(string.Format(Config.instance.Dic["A10_TXT_112"], 2), OpenChargePopup);// 2x 이상 보상을 받기 위해서는 VIP2 이상이어야 합니다.
	}

	/// <summary>
	/// Same flow as the double reward, but it needs VIP 5, multiplies by 4 and checks diamonds
	/// against nDiaCost instead of gold.
	/// </summary>
	private void GetQuadrupleReward()
	{
		if (m_nTrainingExp == 0)
		{			
			m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_111"], 0, ToastPosition.Center);
			return;
		}

		if (Config.instance.SelectedPlayCharacter.VIPLevel >= 5)
		{
			m_nTrainingExp = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExpInterval * Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExp * 4;
			m_nTrainingStarEssense = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssenseInterval * Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssense * 4;

            if (nDiaCost > Config.instance.SelectedPlayCharacter.Dia)
            {
                m_GameUI.OpenGetWayPopup(ShortageItem.Dia, m_GameUI.CloseTrainingPopup);
                return;
            }

            StopCoroutine(m_trainingTime);
            ReceiveTraining4xEvent();
            return;
		}

		OpenAlertPopup(string.Format(Config.instance.Dic["A10_TXT_112"], 5), OpenChargePopup);// 4x 보상을 받기 위해서는 VIP5 이상이어야 합니다.
	}

	/// <summary>
	/// Collects the plain reward with no VIP level or currency check. It only refuses when no exp
	/// has accumulated.
	/// </summary>
	private void GetNormalReward()
	{
		if (m_nTrainingExp == 0)
		{
			m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_111"], 0, ToastPosition.Center);// 획득할 수련 보상이 없습니다.
			return;
		}

		m_nTrainingExp = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExpInterval * Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardExp;
		m_nTrainingStarEssense = Config.instance.SelectedPlayCharacter.CurrentTrainingTime / Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssenseInterval * Config.instance.TraditionList.Find(item => item.TraditionId == Config.instance.SelectedPlayCharacter.Tradition).TrainingRewardStarEssense;
		StopCoroutine(m_trainingTime);
		ReceiveTrainingEvent();
	}

    /// <summary>
    /// Free entry happens while RemainTime is positive. Once it reaches zero, up to three turns
    /// allow paid extra entries, and the cost is read from the entry for the next turn. For
    /// example, at turn 1 it uses the Turn 2 entry's UnOwnDia.
    /// </summary>
    private void EnterRealTraining()
    {
        if (Config.instance.ActualTraining.RemainTime <= 0)
        {
            if (Config.instance.ActualTraining.ActualTrainingTurn < 3)
            {
                int diamond = Config.instance.ActualTraining.ActualTrainingAdditionalEnterList.Find(match => match.Turn == Config.instance.ActualTraining.ActualTrainingTurn + 1).UnOwnDia;
                m_GameUI.Confirm(string.Format(Config.instance.Dic["A10_TXT_185"], diamond), Config.instance.Dic["A03_BTN_011"], Config.instance.Dic["A03_BTN_012"], () =>
                {
                    // Diamonds are checked again inside the confirm callback, so the balance at
                    // the moment of confirmation decides the result, not the balance when the
                    // dialog opened.
                    if (Config.instance.SelectedPlayCharacter.Dia < diamond)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_186"], 0, ToastPosition.Center);
                        return;
                    }
                    else
                        ActualTrainingEnterEvent();
                }, null);
            }
            else
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_016"], 0, ToastPosition.Center);
        }
        else
            ActualTrainingEnterEvent();
    }

    private void EnterGouthanMine()
    {
        // Entry requires MainQuestId strictly greater than the required quest id; being exactly at
        // that quest still blocks entry.
        if (Config.instance.SelectedPlayCharacter.MainQuestId <= Config.instance.GouthanMine.RequiredMainQuestId)
        {
            m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_152"], Config.instance.GouthanMine.RequiredMainQuestId), 0, ToastPosition.Center);
            return;
        }

        // The scene load runs as a coroutine on m_GameUI rather than on this component, so
        // deactivating this popup does not stop it.
        m_GameUI.StartCoroutine(m_GameUI.LoadScene("Madrigal"));
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays constant while the loop
    /// runs and every child is visited once.
    /// </summary>
    private void DestroySpecificTraining()
    {
        if (m_trnfSpecificTrainingParent.childCount > 0)
        {
            for (int i = 0; i < m_trnfSpecificTrainingParent.childCount; i++)
            {
                Destroy(m_trnfSpecificTrainingParent.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Creates one grid under the specific-training parent and fills it with cards for a tab. Index
    /// 0 adds three cards and index 1 adds one; any other index leaves the grid empty.
    /// </summary>
    private void InstantiateSpecificTrainingGrid(int nIndex)
    {
        Transform trnf = null;
        GameObject CloneGrid = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Grid0"));
        RectTransform trnfRect = CloneGrid.GetComponent<RectTransform>();

        trnf = CloneGrid.transform;
        trnfRect.SetParent(m_trnfSpecificTrainingParent);
        trnfRect.name = "Grid0";
        trnfRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        trnfRect.localScale = new Vector3(1f, 1f, 1f);
        trnfRect.localEulerAngles = new Vector3(0f, 0f, 0f);

        switch (nIndex)
        {
            case 0:
                InstantiateCard(Config.instance.AnkouTomb, trnf);
                InstantiateCard(Config.instance.BossAnnihilation, trnf);
                InstantiateCard(Config.instance.TradeShip, trnf);
                break;
            case 1:
                InstantiateCard(Config.instance.Arena, trnf);
                break;
        }
    }

    /// <summary>
    /// Builds the tomb card. The entry cap is the base EnterCount plus the VIP bonus, which stays 0
    /// when GetMyVIPLevel returns null.
    /// </summary>
    private void InstantiateCard(AnkouTomb training, Transform ParentObj)
    {
        GameObject CloneCard = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Card0"));
        RectTransform trnfRect = CloneCard.GetComponent<RectTransform>();
        var additionalTombEnterCount = 0;
        var vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();

        if (vipLevel != null)
            additionalTombEnterCount = vipLevel.AdditionalTombEnterCount;

        trnfRect.name = "AnkouTomb";
        trnfRect.SetParent(ParentObj);
        trnfRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        trnfRect.localScale = new Vector3(1f, 1f, 1f);
        trnfRect.localEulerAngles = new Vector3(0f, 0f, 0f);

        trnfRect.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "btn_mission_02");

		trnfRect.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_012"];// 초원의 무덤
		trnfRect.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], training.RequiredMainQuestId);// 채집의요정을 완료하면 획득할 수 있습니다.
		trnfRect.Find("ImageBox/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_021"];// 전투 시간

        var countStringFormat = Config.instance.Dic["A10_TXT_162"];	// {0}/{1}
        // For example, PlayCount 1, EnterCount 2 and a VIP bonus of 1 give "1/3" with the {0}/{1}
        // format.
        trnfRect.Find("PlayCount").GetComponent<Text>().text = string.Format(countStringFormat, training.PlayCount, training.EnterCount + additionalTombEnterCount);

		var scheduleText = Config.instance.Dic["A10_TXT_177"];	// 초원의 무덤 입장 시간
		var oddDeleteText = Config.instance.Dic["A10_TXT_181"];	// {0}분마다 홀수야

		// Each schedule line is split at its last space. The last word goes to Text1 with a
		// leading space, and everything before it, trailing space included, goes to Text0. For "A
		// B C", Text0 is "A B " and Text1 is " C". With no space, Text0 is empty.
		var scheduleTextSplitArray = scheduleText.Split(' ');
		var scheduleText0 = scheduleText.Remove(scheduleText.Length - (scheduleTextSplitArray[scheduleTextSplitArray.Length - 1]).Length);
		var scheduleText1 = " " + scheduleTextSplitArray[scheduleTextSplitArray.Length - 1];

		var oddDeleteTextSplitArray = oddDeleteText.Split(' ');
		var oddDeleteText0 = oddDeleteText.Remove(oddDeleteText.Length - (oddDeleteTextSplitArray[oddDeleteTextSplitArray.Length - 1]).Length);
		// Only the last word is used as a format string, so the placeholder must sit in that word.
		// It receives the minutes part of StartDelayTime; for example, 300 seconds gives 5. That
		// part is 0–59, so 3600 seconds yields 0.
		var oddDeleteText1 = " " + string.Format(oddDeleteTextSplitArray[oddDeleteTextSplitArray.Length - 1], System.TimeSpan.FromSeconds(training.StartDelayTime).Minutes);

		trnfRect.Find("Schedule/Text0/Text0").GetComponent<Text>().text = scheduleText0;
		trnfRect.Find("Schedule/Text0/Text1").GetComponent<Text>().text = scheduleText1;
		trnfRect.Find("Schedule/Text1/Text0").GetComponent<Text>().text = oddDeleteText0;
		trnfRect.Find("Schedule/Text1/Text1").GetComponent<Text>().text = oddDeleteText1;

		// Kept in a field so the card's time text can be updated later without another lookup.
		m_txtAnkouTombTime = trnfRect.Find("ImageBox/TextTime").GetComponent<Text>();

		// The listener is attached either way; on a locked card the Button component is disabled,
		// so clicks do not reach it. Unlocking needs MainQuestId above the required id.
		trnfRect.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() => AnkouTombInfoEvent());
		if (Config.instance.SelectedPlayCharacter.MainQuestId > training.RequiredMainQuestId)
		{
			trnfRect.Find("ImagePrev").GetComponent<Button>().enabled = true;
			trnfRect.Find("ImagePanel").GetComponent<Image>().enabled = false;
			trnfRect.Find("ImageLock").gameObject.SetActive(false);
		}
		else
		{
			trnfRect.Find("ImagePrev").GetComponent<Button>().enabled = false;
			trnfRect.Find("ImagePanel").GetComponent<Image>().enabled = true;
			trnfRect.Find("ImageLock").gameObject.SetActive(true);
		}
	}
}
