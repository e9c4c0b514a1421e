/*
 * Builds and drives the Field of Honor side popups of the training screen: a shared alert dialog,
 * the battle record list, the ranking reward list with its countdown, the abyss tower sweep result
 * and the ranker slots. The battle record, ranking reward and sweep result prefabs are loaded from
 * the gui_training bundle and instantiated under m_trnfPopup on first open only, each guarded by
 * its own m_bCreate flag. Later calls find them again by fixed child paths, so renaming children
 * in those prefabs breaks the lookups. Open methods fill text from Config.instance.Dic and the
 * selected character, rewire button listeners and show the panel. Close methods hide it, and
 * several of them call RevivalFieldOfHonor, which pairs with the SleepFieldOfHonor call made when
 * the alert opens.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using Define;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class PopupTrainingControl : MonoBehaviour {

	#region Additional Challenge

	/// <summary>
	/// Shows the shared alert with sDisplay as its message. Close and Cancel always just close it.
	/// Apply runs callBack instead of closing when one is given, so a callback must close the alert
	/// itself; ApplyAdditionalChallengePopup, ApplyRemoveWaitingTime and
	/// ApplyCoralAdditionalEntrance do this through CloseAlertPopup.
	/// </summary>
	private void OpenAlertPopup(string sDisplay, UnityAction callBack = null)
	{
		// The alert is built lazily; creating it and filling its fixed strings happen together,
		// before the Find calls below, which need the instance under m_trnfPopup.
		if(!m_bCreateAlert) {
			CreateAlertPopup();
			InitAlertPopupString();
		}

		Transform trnfBackground = m_trnfPopup.Find("PopupAlert/PopupBackground");

		trnfBackground.Find("Display/Text").GetComponent<Text>().text = sDisplay;

		// Every open clears the listeners before adding new ones, so reopening the alert with a
		// different callback never leaves the old action bound.
		trnfBackground.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(
			() => {
				CloseAlertPopup();
			}
		);

		trnfBackground.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBackground.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(
			() => {
				CloseAlertPopup();
			}
		);

		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		if(callBack != null) {
			trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(callBack);
		} else {
			trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(CloseAlertPopup);
		}

		InsertSoundEvent(trnfBackground.Find("ButtonClose"), (int)SoundLibrary.UI1.Idx);
		InsertSoundEvent(trnfBackground.Find("ButtonCancel"), (int)SoundLibrary.UI1.Idx);
		InsertSoundEvent(trnfBackground.Find("ButtonApply"), (int)SoundLibrary.UI1.Idx);

		// While the Field of Honor menu is current it is put to sleep for as long as the alert is
		// up. CloseAlertPopup revives it under the same menu check.
		if (m_nMenu == (int)eSortMenuType.FIELD_OF_HONOR)
			SleepFieldOfHonor();

		trnfBackground.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the alert. If the menu is still FIELD_OF_HONOR, it first revives the view that
	/// OpenAlertPopup put to sleep.
	/// </summary>
	private void CloseAlertPopup()
	{
		Transform trnfBackground = m_trnfPopup.Find("PopupAlert/PopupBackground");

		if (m_nMenu == (int)eSortMenuType.FIELD_OF_HONOR)
			RevivalFieldOfHonor();

		trnfBackground.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Apply handler for the extra-challenge alert. If the character has fewer diamonds than
	/// FOH.AdditionalChallengeUnOwnDia, it opens the get-way popup instead and returns. Otherwise
	/// it fires the challenge event for the ranker stored under m_nSelectedChallengeIndex in
	/// m_nRankerAccountHeroIdDic, passing false as the third argument.
	/// </summary>
	private void ApplyAdditionalChallengePopup()
	{
		// The alert closes before the diamond check, so it is gone on both paths.
		CloseAlertPopup();
		if(Config.instance.SelectedPlayCharacter.Dia < Config.instance.FOH.AdditionalChallengeUnOwnDia)
		{
			m_GameUI.OpenGetWayPopup(ShortageItem.Dia, m_GameUI.CloseTrainingPopup);
			return;
		}
		FieldOfHonorRanker target = m_nRankerAccountHeroIdDic[m_nSelectedChallengeIndex];
		FieldOfHonorChallengeEvent.Invoke(target.AccountHeroId, target.Ranking, false);

	}

	private void ApplyRemoveWaitingTime()
	{
		SendFieldOfHonorWaitingTimeRemove();
		CloseAlertPopup();
	}

	/// <summary>
	/// Apply handler for the tower sweep alert. It hides the alert panel directly instead of
	/// calling CloseAlertPopup, so no RevivalFieldOfHonor runs on this path.
	/// </summary>
	private void ApplyTowerSweepPopup()
	{
		Transform trnfBackground = m_trnfPopup.Find("PopupAlert/PopupBackground");

		AbyssTowerSweepEvent.Invoke();

		trnfBackground.parent.gameObject.SetActive(false);
	}

	private void ApplyCoralAdditionalEntrance()
	{
		CloseAlertPopup();
	}


	#endregion

	#region Field Of Honor

	#region Battle Record

	/// <summary>
	/// Instantiates the battle record prefab under m_trnfPopup and renames it so the
	/// "PopupBattleRecord/..." paths resolve. Zero offsets stretch it over its parent. It also sets
	/// m_bCreateBattleRecord.
	/// </summary>
	private void CreateBattleRecordPopup()
	{
		RectTransform rectTrnfInstance = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "PopupBattleRecord")).GetComponent<RectTransform>();
		rectTrnfInstance.name = "PopupBattleRecord";
		rectTrnfInstance.SetParent(m_trnfPopup);
		rectTrnfInstance.anchoredPosition3D = Vector3.zero;
		rectTrnfInstance.localScale = Vector3.one;
		rectTrnfInstance.offsetMin = Vector2.zero;
		rectTrnfInstance.offsetMax = Vector2.zero;

		m_bCreateBattleRecord = true;
	}

	/// <summary>
	/// Caches the row prefab used by CreateBattleRecord and the scroll content that rows go into,
	/// then fills the fixed labels. It must run after CreateBattleRecordPopup, since it looks up
	/// the instance by name.
	/// </summary>
	private void InitBattleRecordPopup()
	{
		m_objBattleRecord = Config.instance.LoadBundleAsset<GameObject>("gui_training", "BattleRecord");

		Transform trnfBackground = m_trnfPopup.Find("PopupBattleRecord/PopupBackground");

		m_trnfBattleRecordContent = trnfBackground.Find("Section0/Viewport/Content");

		trnfBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A09_NAME_003"];
		trnfBackground.Find("Section1/ImageGraBg/TextRank").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_018"];
		trnfBackground.Find("Section2/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_020"];
		trnfBackground.Find("Section2/TextPoint").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_021"];
		trnfBackground.Find("Section2/TextVictory").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_022"];
	}

	/// <summary>
	/// Creating the popup, setting it up and requesting the record list from the server happen only
	/// on the first open, so the list is fetched once per instance. The ranking and stats below are
	/// refreshed on every open.
	/// </summary>
	private void OpenBattleRecordPopup()
	{
		if(!m_bCreateBattleRecord)
		{
			CreateBattleRecordPopup();
			InitBattleRecordPopup();
			SendFieldOfHonorBattleRecordList();
		}

		Transform trnfBackground = m_trnfPopup.Find("PopupBattleRecord/PopupBackground");

		trnfBackground.Find("Section1/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_019"], Config.instance.SelectedPlayCharacter.FieldOfHonorRanking);
		trnfBackground.Find("Section2/TextTitle/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.FameTitle;
		// "#,###,##0" groups thousands and still prints a lone zero: 1234567 becomes "1,234,567"
		// and 0 becomes "0".
		trnfBackground.Find("Section2/TextPoint/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.FamePoint.ToString("#,###,##0");
		trnfBackground.Find("Section2/TextVictory/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.BestFieldOfHonorSuccessiveVictories.ToString("#,###,##0");

		trnfBackground.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(
			() => {
				CloseBattleRecordPopup();
			}
		);

		InsertSoundEvent(trnfBackground.Find("ButtonClose"), (int)SoundLibrary.UI1.Idx);

		trnfBackground.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the popup and always revives the Field of Honor view, without the menu check that
	/// CloseAlertPopup uses.
	/// </summary>
	private void CloseBattleRecordPopup()
	{
		Transform trnfBackground = m_trnfPopup.Find("PopupBattleRecord/PopupBackground");

		trnfBackground.parent.gameObject.SetActive(false);

		RevivalFieldOfHonor();
	}

	/// <summary>
	/// Adds one row to the cached content and picks one of four texts. The branch depends on
	/// whether the selected character was the challenger and on whether the challenger won.
	/// </summary>
	private void CreateBattleRecord(FieldOfHonorBattleRecord battleRecord)
	{
		RectTransform rectTrnfRecord = Instantiate(m_objBattleRecord).GetComponent<RectTransform>();
		rectTrnfRecord.SetParent(m_trnfBattleRecordContent);
		rectTrnfRecord.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfRecord.offsetMin = new Vector2(0, 0);
		rectTrnfRecord.offsetMax = new Vector2(0, 0);
		rectTrnfRecord.localScale = new Vector3(1, 1, 1);
		rectTrnfRecord.localEulerAngles = new Vector3(0, 0, 0);

		// In this branch someone else challenged the player. On a challenger win the text shows
		// the larger of the two ranking numbers; for example, with target 5 and challenger 12 it
		// shows 12.
		if(battleRecord.ChallengerId != Config.instance.SelectedPlayCharacter.CharacterAccountId)
		{
			if (battleRecord.IsChallengerVictory)
			{
				Debug.Log("도전자가 승리 -> 랭킹 탈취");
				rectTrnfRecord.GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_015"], battleRecord.ChallengerName, battleRecord.TargetRanking > battleRecord.ChallengerRanking ? battleRecord.TargetRanking : battleRecord.ChallengerRanking);
			}
			else
			{
				Debug.Log("도전자가 패배 -> 랭킹 유지");
				rectTrnfRecord.GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_014"], battleRecord.ChallengerName);
			}
		}
		else
		{
			// In this branch the player was the challenger. On a win the text shows the smaller
			// ranking number; with target 5 and challenger 12 it shows 5. A loss only names the
			// target.
			if (battleRecord.IsChallengerVictory)
			{
				Debug.Log("도전하여 승리 -> 랭킹 탈취");
				rectTrnfRecord.GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_016"], battleRecord.TargetName, battleRecord.TargetRanking < battleRecord.ChallengerRanking ? battleRecord.TargetRanking : battleRecord.ChallengerRanking);
			}
			else
			{
				Debug.Log("도전하여 패배 -> 랭킹 유지");
				rectTrnfRecord.GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_017"], battleRecord.TargetName);
			}
		}
	}

	#endregion

	#region Ranking Reward

	/// <summary>
	/// Same build pattern as the battle record popup, but it leaves setting m_bCreateRankingReward
	/// to OpenRankingRewardPopup.
	/// </summary>
	private void CreateRankingRewardPopup()
	{
		RectTransform rectTrnfInstance = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "PopupRankingReward")).GetComponent<RectTransform>();
		rectTrnfInstance.name = "PopupRankingReward";
		rectTrnfInstance.SetParent(m_trnfPopup);
		rectTrnfInstance.anchoredPosition3D = Vector3.zero;
		rectTrnfInstance.localScale = Vector3.one;
		rectTrnfInstance.offsetMin = Vector2.zero;
		rectTrnfInstance.offsetMax = Vector2.zero;
	}

	/// <summary>
	/// Loads the per-tier row prefab and fills the static labels, with the timer at zeros until the
	/// countdown coroutine runs. It then starts building the tier list over several frames.
	/// </summary>
	private void InitRankingRewardPopup()
	{
		m_objRankingReward = Config.instance.LoadBundleAsset<GameObject>("gui_training", "FieldOfHonorRankingReward");

		Transform trnfBackground = m_trnfPopup.Find("PopupRankingReward/PopupBackground");

		trnfBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A09_NAME_004"];
		trnfBackground.Find("Section0/ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_023"];
		trnfBackground.Find("Section1/ImageGraBg/TextRank").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_032"];
		trnfBackground.Find("Section2/ImageGraBg/TextRank").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_034"];
		trnfBackground.Find("Section2/TextTime").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_035"], "00", "00", "00");
		trnfBackground.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_013"];

		StartCoroutine(SettingFieldOfHonorRankingRewardList());
	}

	/// <summary>
	/// Creates and sets up the popup once, then shows either the player's ranking or the
	/// A09_TXT_091 text, depending on m_bInRanking.
	/// </summary>
	private void OpenRankingRewardPopup()
	{
		if(!m_bCreateRankingReward)
		{
			CreateRankingRewardPopup();
			InitRankingRewardPopup();
			m_bCreateRankingReward = true;
		}

		Transform trnfBackground = m_trnfPopup.Find("PopupRankingReward/PopupBackground");
		if (m_bInRanking)
			trnfBackground.Find("Section1/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_033"], Config.instance.SelectedPlayCharacter.FieldOfHonorRanking);
		else
			trnfBackground.Find("Section1/TextValue").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_091"];

		// Listeners are added here without clearing. CloseRankingRewardPopup removes them, so each
		// open has to be followed by that close, or clicks would fire twice.
		trnfBackground.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(
			() => {
				CloseRankingRewardPopup();
			}
		);

		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(
			() => {
				// Apply only sends the receive request once the remaining time has reached zero.
				// Before that it shows a toast.
				if(Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorRankingRewardRemainTime > 0)
				{
					ToastingEvent.Invoke(Config.instance.Dic["A09_TXT_093"], 1, ToastPosition.Center);
				}
				else
				{
					SendFieldOfHonorRankingRewardReceive();
				}
			}
		);

		InsertSoundEvent(trnfBackground.Find("ButtonClose"), (int)SoundLibrary.UI1.Idx);
		InsertSoundEvent(trnfBackground.Find("ButtonApply"), (int)SoundLibrary.UI1.Idx);

		// The handle is kept so CloseRankingRewardPopup can stop this countdown. Without that, a
		// coroutine from every open would keep running.
		m_rewardRemainTimeRoutine = StartCoroutine(IFieldOfHonorRewardRemainTime());

		trnfBackground.parent.gameObject.SetActive(true);
	}

	private void CloseRankingRewardPopup()
	{
		Transform trnfBackground = m_trnfPopup.Find("PopupRankingReward/PopupBackground");

		trnfBackground.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();

		if (m_rewardRemainTimeRoutine != null)
			StopCoroutine(m_rewardRemainTimeRoutine);

		trnfBackground.parent.gameObject.SetActive(false);

		RevivalFieldOfHonor();
	}

	/// <summary>
	/// Instantiates one tier row under trnfParent and resets its position, scale and rotation.
	/// Unlike the popup roots, it leaves the offsets alone and keeps the prefab's size.
	/// </summary>
	private Transform CreateFieldOfHonorRewardItem(Transform trnfParent)
	{
		RectTransform rectTrnfItem = Instantiate(m_objRankingReward).GetComponent<RectTransform>();
		rectTrnfItem.SetParent(trnfParent);
		rectTrnfItem.anchoredPosition3D = Vector3.zero;
		rectTrnfItem.localScale = new Vector3(1, 1, 1);
		rectTrnfItem.localEulerAngles = new Vector3(0, 0, 0);

		return rectTrnfItem.transform;
	}

	/// <summary>
	/// Fills an existing reward slot with the item icon, a grade frame and the count. The frame
	/// name pads the grade to two digits, so grade 3 loads "grd_03".
	/// </summary>
	private void AssembleFieldOfHonorRewardItem(Transform trnfSlot, int nItemId, int nItemCount)
	{
		trnfSlot.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nItemId);
		trnfSlot.Find("ImageItem").gameObject.SetActive(true);
		trnfSlot.Find("ImageItemOut").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find((Item a) => { return a.ItemId == nItemId; }).Grade.ToString("D2"));
		trnfSlot.Find("TextCount").GetComponent<Text>().text = nItemCount.ToString();
		trnfSlot.Find("TextCount").gameObject.SetActive(true);

		Item sItem = Config.instance.ItemList.Find((Item i) => { return i.ItemId == nItemId; });

		// Slots that have no Button get one added. Listeners are then replaced, so reusing a slot
		// for another item opens the popup for that item only.
		Button buttonComp = trnfSlot.GetComponent<Button>();
		if(buttonComp == null)
		{
			buttonComp = trnfSlot.gameObject.AddComponent<Button>();
		}

		buttonComp.onClick.RemoveAllListeners();
		buttonComp.onClick.AddListener(
			() => {
				OpenItemPopup();
				UpdateItemPopup(sItem);
			}
		);
	}

	/// <summary>
	/// Fills the tier list from the last FOH entry to the first, one tier per frame, and then fills
	/// the Section2 slots with the rewards for the player's current rank.
	/// </summary>
	private IEnumerator SettingFieldOfHonorRankingRewardList()
	{
		Transform trnfRewardContent = m_trnfPopup.Find("PopupRankingReward/PopupBackground/Section0/Viewport/Content");

		for (int i = Config.instance.FOH.FieldOfHonorRankingRewardList.Count - 1; i >= 0; i--)
		{
			FieldOfHonorRankingReward rankingReward = Config.instance.FOH.FieldOfHonorRankingRewardList[i];

			Transform trnfReward = CreateFieldOfHonorRewardItem(trnfRewardContent);

			// A tier whose MinRank equals MaxRank is a single rank. Only rank 1 gets the medal,
			// and rank 1001 shows the same A09_TXT_091 text used when the player is out of the
			// ranking.
			if (rankingReward.MinRank == rankingReward.MaxRank)
			{
				if (rankingReward.MinRank == 1)
					trnfReward.Find("Medal").gameObject.SetActive(true);
				else
					trnfReward.Find("Medal").gameObject.SetActive(false);
				if (rankingReward.MinRank == 1001)
					trnfReward.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_091"];
				else
					trnfReward.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_024"], rankingReward.MinRank);
			}
			else
			{
				trnfReward.Find("Medal").gameObject.SetActive(false);
				trnfReward.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_025"], rankingReward.MinRank, rankingReward.MaxRank);
			}

			// Item j goes into child j of "Reward", so the row prefab needs at least as many slots
			// as a tier has items.
			for (int j = 0; j < rankingReward.FieldOfHonorRankingRewardItemList.Count; j++)
			{
				AssembleFieldOfHonorRewardItem(trnfReward.Find("Reward").GetChild(j), 
					rankingReward.FieldOfHonorRankingRewardItemList[j].ItemId, rankingReward.FieldOfHonorRankingRewardItemList[j].ItemCount);
			}

			yield return null;
		}

		Transform trnfCurRankingRewardList = m_trnfPopup.Find("PopupRankingReward/PopupBackground/Section2/Reword");
		// Takes the first tier whose range contains the player's ranking; for example, ranking 7
		// matches a tier with MinRank 4 and MaxRank 10.
		FieldOfHonorRankingReward curRankingReward = Config.instance.FOH.FieldOfHonorRankingRewardList.Find(
		   (FieldOfHonorRankingReward rr) => { return rr.MinRank <= Config.instance.SelectedPlayCharacter.FieldOfHonorRanking && rr.MaxRank >= Config.instance.SelectedPlayCharacter.FieldOfHonorRanking; }
		   );
		for (int i = 0; i < curRankingReward.FieldOfHonorRankingRewardItemList.Count; i++)
		{
			AssembleFieldOfHonorRewardItem(trnfCurRankingRewardList.GetChild(i),
				curRankingReward.FieldOfHonorRankingRewardItemList[i].ItemId, curRankingReward.FieldOfHonorRankingRewardItemList[i].ItemCount);
		}
	}

	/// <summary>
	/// Each frame it rereads the character's remaining reward time and shows it as hours, minutes
	/// and seconds. It ends once the value is zero or less, after enabling Apply and showing the
	/// notice marks on that button and on menu button 3.
	/// </summary>
	private IEnumerator IFieldOfHonorRewardRemainTime()
	{
		Debug.Log(Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorRankingRewardRemainTime);
		while (true)
		{
			if(Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorRankingRewardRemainTime <= 0)
			{
				m_trnfPopup.Find("PopupRankingReward/PopupBackground/ButtonApply").GetComponent<Button>().interactable = true;
				m_trnfPopup.Find("PopupRankingReward/PopupBackground/ButtonApply/ContentsNoticeMark").gameObject.SetActive(true);
				m_trnfFieldOfHonor.Find("MenuBox/ButtonMenu3/ContentsNoticeMark").gameObject.SetActive(true);
				break;
			}

			// For example, 3725 seconds becomes "01", "02", "05" for the A09_TXT_035 format.
			m_trnfPopup.Find("PopupRankingReward/PopupBackground/Section2/TextTime").GetComponent<Text>().text = 
				string.Format(
					Config.instance.Dic["A09_TXT_035"],
					TimeSpan.FromSeconds(Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorRankingRewardRemainTime).Hours.ToString("00"),
					TimeSpan.FromSeconds(Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorRankingRewardRemainTime).Minutes.ToString("00"),
					TimeSpan.FromSeconds(Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorRankingRewardRemainTime).Seconds.ToString("00")
				);

			yield return null;
		}
	}

	#endregion

	#region Sweep Tower

	private void CreateSweepResultPopup()
	{
		RectTransform rectTrnfInstance = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "PopupSweepResult")).GetComponent<RectTransform>();
		rectTrnfInstance.name = "PopupSweepResult";
		rectTrnfInstance.SetParent(m_trnfPopup);
		rectTrnfInstance.anchoredPosition3D = Vector3.zero;
		rectTrnfInstance.localScale = Vector3.one;
		rectTrnfInstance.offsetMin = Vector2.zero;
		rectTrnfInstance.offsetMax = Vector2.zero;	
	}

	private void InitSweepResultPopup()
	{
		Transform trnfBackground = m_trnfPopup.Find("PopupSweepResult/PopupBackground");

		trnfBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A09_NAME_006"];
		trnfBackground.Find("Display/TextGold").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_085"];
		trnfBackground.Find("Display/TextStarEssense").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_086"];
		trnfBackground.Find("Display/ImageItemRewardBg/ImageRewardBg/Text").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_087"];
		trnfBackground.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_036"];
	}

	/// <summary>
	/// Creates and sets up the popup once, then totals the sweep rewards of every tower floor at or
	/// below the character's AbyssTowerFloor. For example, floors 1 to 3 giving 100, 200 and 300
	/// gold show 600.
	/// </summary>
	private void OpenSweepResultPopup()
	{
		if (!m_bCreateSweepResult)
		{
			CreateSweepResultPopup();
			InitSweepResultPopup();
			m_bCreateSweepResult = true;
		}

		Transform trnfBackground = m_trnfPopup.Find("PopupSweepResult/PopupBackground");


		List<AbyssTowerFloor> sweepList = Config.instance.AbyssTower.AbyssTowerFloorList.FindAll(
			(AbyssTowerFloor ATF) => { return ATF.Floor <= Config.instance.SelectedPlayCharacter.AbyssTowerFloor; }
		);
			
		int nTotalGold = 0;
		int nTotalStarEssense = 0;
		int nTotalItemCount = 0;

		for (int i = 0; i < sweepList.Count; i++)
		{
			nTotalGold += sweepList[i].SweepOwnGold;
			nTotalStarEssense += sweepList[i].SweepStarEssense;
			nTotalItemCount += sweepList[i].SweepItemCount;
		}

		trnfBackground.Find("Display/TextGold/TextValue").GetComponent<Text>().text = nTotalGold.ToString("#,###,##0");
		trnfBackground.Find("Display/TextStarEssense/TextValue").GetComponent<Text>().text = nTotalStarEssense.ToString("#,###,##0");
		trnfBackground.Find("Display/ImageItemRewardBg/ImageItemBg/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_088"], nTotalItemCount.ToString());
		trnfBackground.Find("Display/ImageRewardBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_089"], Config.instance.SelectedPlayCharacter.AbyssTowerFloor);

		// Apply is rebound on each open so it only closes this popup.
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBackground.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(
			() => {
				CloseSweepResultPopup();
			}
		);
	}

	/// <summary>
	/// Hides the whole popup root, unlike the other close methods, which go through
	/// PopupBackground.parent; both reach the same object.
	/// </summary>
	private void CloseSweepResultPopup()
	{
		Transform trnfPopup = m_trnfPopup.Find("PopupSweepResult");
		trnfPopup.gameObject.SetActive(false);
	}

	#endregion

	#region Ranker Info

	/// <summary>
	/// Places the model camera and narrows its viewport to a fixed screen rectangle with a fixed
	/// orthographic size, then shows the character box it renders.
	/// </summary>
	private void InitModelCamera()
	{
		Camera cameraComp = m_trnfCamera.GetComponent<Camera>();
		cameraComp.transform.localPosition = new Vector3(0, 0.7f, -10);
		cameraComp.transform.localEulerAngles = new Vector3(0, 0, 0);
		cameraComp.rect = new Rect(0.175f, 0.02f, 0.8f, 1);
		cameraComp.orthographicSize = 2.3f;

		m_trnfCharacterBox.gameObject.SetActive(true);
	}

	/// <summary>
	/// Scrolls the ranker list back to its start. Only the right arrow is shown there, matching a
	/// list positioned at its first entry.
	/// </summary>
	private void InitRankerInfoDisplay()
	{
		RectTransform rectTransform = m_trnfRankerInfoContent.GetComponent<RectTransform>();
		rectTransform.anchoredPosition3D = Vector3.zero;

		m_trnfFieldOfHonor.Find("ButtonLeft").gameObject.SetActive(false);
		m_trnfFieldOfHonor.Find("ButtonRight").gameObject.SetActive(true);
	}

	/// <summary>
	/// Refreshes the player's banner. The ranking line falls back to the A09_TXT_091 text when
	/// m_bInRanking is false, as in the ranking reward popup.
	/// </summary>
	private void UpdateFieldOfHonorInfo()
	{
		Transform trnfNameBanner = m_trnfFieldOfHonor.Find("ImageBanner");

		if (m_bInRanking)
			trnfNameBanner.Find("TextRanking").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_001"], Config.instance.SelectedPlayCharacter.FieldOfHonorRanking);
		else
			trnfNameBanner.Find("TextRanking").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_091"];
		trnfNameBanner.Find("TextBP").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_002"], Config.instance.SelectedPlayCharacter.BattlePower);
		trnfNameBanner.Find("TextHonor").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_003"], Config.instance.SelectedPlayCharacter.FameTitle);
	}

	/// <summary>
	/// Writes one ranker into slot "Ranker" + nInfoIndex. The level shown is Tradition *
	/// k_AbyssTowerMaxFloor + Level, so Tradition 2 and Level 15 give 2 * k_AbyssTowerMaxFloor +
	/// 15. It does not reactivate objects that the overload without a ranker hides.
	/// </summary>
	private void AssembleRankerInfo(FieldOfHonorRanker ranker, int nInfoIndex)
	{
		Transform trnfRanking = m_trnfFieldOfHonor.Find("Viewport/Content/Ranker" + nInfoIndex + "/ImageRankingBg");
		Transform trnfInfo = m_trnfFieldOfHonor.Find("Viewport/Content/Ranker" + nInfoIndex + "/ImageInfoBg");

		trnfRanking.Find("TextRanking").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_010"], ranker.Ranking);
		trnfInfo.Find("TextName").GetComponent<Text>().text = ranker.Name;
		trnfInfo.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_011"], ranker.Tradition * k_AbyssTowerMaxFloor + ranker.Level);
		trnfInfo.Find("TextBP").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_012"], ranker.BattlePower);
	}

	/// <summary>
	/// Empties slot "Ranker" + nInfoIndex: it clears its four texts and hides the ranking, info and
	/// challenge button. This is used when there is no ranker for that position.
	/// </summary>
	private void AssembleRankerInfo(int nInfoIndex)
	{
		Transform trnfRanking = m_trnfFieldOfHonor.Find("Viewport/Content/Ranker" + nInfoIndex + "/ImageRankingBg");
		Transform trnfInfo = m_trnfFieldOfHonor.Find("Viewport/Content/Ranker" + nInfoIndex + "/ImageInfoBg");
		Transform trnfChallengeButton = m_trnfFieldOfHonor.Find("Viewport/Content/Ranker" + nInfoIndex + "/ButtonChallenge");

		trnfRanking.Find("TextRanking").GetComponent<Text>().text = string.Empty;
		trnfInfo.Find("TextName").GetComponent<Text>().text = string.Empty;
		trnfInfo.Find("TextLevel").GetComponent<Text>().text = string.Empty;
		trnfInfo.Find("TextBP").GetComponent<Text>().text = string.Empty;
		trnfRanking.gameObject.SetActive(false);
		trnfInfo.gameObject.SetActive(false);
		trnfChallengeButton.gameObject.SetActive(false);
	}



	#endregion

	#endregion
}
