/*
 * Handles the character-info buttons, the daily rollover reset and the in-dungeon panel's
 * lifecycle for GameUI. UpdateLastData copies the current quest, dungeon and training values into
 * their OfLastDate fields, then calls Config.instance.ResetDungeonCounts and ResetRewardList, then
 * refreshes notices and marks. OpenDungeonPanel instantiates the PanelInDungeon bundle asset,
 * keeps it in m_DungeonUI and subscribes GameUI handlers to its events; CloseDungeonPanel removes
 * the same handlers and destroys it, so the two lists must stay paired. The in-dungeon forwarders
 * call m_DungeonUI directly and expect the panel to be open. Battlefield lose popups and the
 * special-training result panel are wired here and destroyed by their own buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public partial class GameUI : MonoBehaviour
{
	//전체 파티원 숫자 띄우기
	public void SetPartyMemberCount()
	{
		// A character with no party still gets the label, formatted with 0 through the same
		// A02_BTN_003 format string.
		if (Config.instance.SelectedPlayCharacter.MyParty != null) {
			m_trnfPanelCharacterInfo.Find("ButtonParty/Text").GetComponent<Text> ().text 
				= string.Format(Config.instance.Dic ["A02_BTN_003"], Config.instance.SelectedPlayCharacter.MyParty.MemberCount);
		} else {
			m_trnfPanelCharacterInfo.Find ("ButtonParty/Text").GetComponent<Text> ().text
				= string.Format(Config.instance.Dic ["A02_BTN_003"], 0);

		}
	}

	/// <summary>
	/// Runs the daily rollover. The quest reset and the training reset each compare only the date
	/// part against their own stored Date, so 23:59 and 00:01 of the next day count as different
	/// days. The dungeon snapshots and the counter resets further down run on every call, whatever
	/// the date.
	/// </summary>
	public void UpdateLastData(DateTime dateTime)
	{
		#region 일일퀘스트, 토벌퀘스트 리셋
		if(dateTime.Date.CompareTo(Config.instance.SelectedPlayCharacter.Date.Date) != 0)
		{
			// Yesterday's quests are saved before the live fields are set to null; in the reverse
			// order the saved copies would also be null.
			Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate = Config.instance.SelectedPlayCharacter.DailyQuest;
			Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate = Config.instance.SelectedPlayCharacter.SuppressionQuest;
			Config.instance.SelectedPlayCharacter.DailyQuest = null;
			Config.instance.SelectedPlayCharacter.SuppressionQuest = null;
		}
		#endregion

		#region 던전도전횟수 리셋
		// Live play counts are copied before ResetDungeonCounts below clears them. For the exp and
		// gold dungeon lists, only the entry at index 0 is copied.
		Config.instance.ExpDungeonList[0].PlayCountOfLastDate = Config.instance.ExpDungeonList[0].PlayCount;
		Config.instance.AnkouTomb.PlayCountOfLastDate = Config.instance.AnkouTomb.PlayCount;
		Config.instance.TradeShip.PlayCountOfLastDate = Config.instance.TradeShip.PlayCount;
		Config.instance.GoldDungeonList[0].PlayCountOfLastDate = Config.instance.GoldDungeonList[0].PlayCount;
		Config.instance.CursedDock.PlayCountOfLastDate = Config.instance.CursedDock.PlayCount;
		Config.instance.FallenCity.PlayCountOfLastDate = Config.instance.FallenCity.PlayCount;
		Config.instance.SecretChamber.PlayCountOfLastDate = Config.instance.SecretChamber.PlayCount;
		Config.instance.BossAnnihilation.PlayCountOfLastDate = Config.instance.BossAnnihilation.PlayCount;	// 보스 섬멸전 도전횟수
		Config.instance.Arena.PlayCountOfLastDate = Config.instance.Arena.PlayCount;
		#region 고탄광산 도전 횟수
		// GameConfig.GouthanMineMiningCount is the MiningCount baseline stored at the previous
		// rollover, so the difference is what was mined since then: with MiningCount 12 and
		// baseline 7, MiningCountOfLastDate becomes 5.
		Config.instance.GouthanMine.MiningCountOfLastDate = Config.instance.GouthanMine.MiningCount - Config.instance.GameConfig.GouthanMineMiningCount;
		#endregion 고탄광산 도전 횟수
		Config.instance.FOH.FreePlayCountOfLastDate  = Config.instance.FOH.FreePlayCount;//마법의 숲 도전횟수
		#region 훈련 리셋
		// Date is set to today inside this block, so a second call on the same day skips the
		// training reset.
		if(dateTime.Date.CompareTo(Config.instance.ActualTraining.Date.Date) != 0)
		{
			// The remaining time and turn are saved before SetRemainTime restores AvailableTime
			// and the turn drops to 0.
			Config.instance.ActualTraining.RemainingTimeOfLastDate = Config.instance.ActualTraining.RemainTime;
			Config.instance.ActualTraining.ActualTrainingTurnOfLastDate = Config.instance.ActualTraining.ActualTrainingTurn;

			Config.instance.ActualTraining.Date = dateTime.Date;
			Config.instance.ActualTraining.SetRemainTime(Config.instance.ActualTraining.AvailableTime);
			Config.instance.ActualTraining.ActualTrainingTurn = 0;
		}
		#endregion 훈련 리셋
		#endregion

		// Must run after every OfLastDate snapshot above, or the snapshots would hold the reset
		// values.
		Config.instance.ResetDungeonCounts();
		#region 고탄광산 도전 횟수
		// The baseline is stored after ResetDungeonCounts, so it holds MiningCount as it stands
		// after the reset and the next rollover measures from here.
		Config.instance.GameConfig.GouthanMineMiningCount = Config.instance.GouthanMine.MiningCount;
		#endregion 고탄광산 도전 횟수
		// Notice and quest refreshes run only after the state is reset, so they show the cleared
		// counts.
		UpdateDailyQuest();
		UpdateSupressionQuest(); //토벌 퀘스트 & 조사 퀘스트
		UpdateDungeonNotice(); //던전 실행 목록 옆에 새로고침
		UpdateTrainingNotice();//훈련 실행 목록 옆에.
		ResetRewardList();
		ResetFieldOfHonorPlayCount();//마법의숲 도전횟수
		// These two character counters go to 0 on every call, not only when the date check above
		// passes.
		Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount = 0; // 심연의 탑 소탕권 사용수 
		Config.instance.SelectedPlayCharacter.DailyAccumulateChargeDia = 0; // 일일 충전 누적 다이아 처리

		UpdateAssignmentButton();
		NoticeActiveReward();
		NoticeLoginReward();
		NoticeLevelReward();
		CheckEventNotice();
		InitRewardDisplay();
		
		UpdateTogglesMark ();
		UpdateAssignSet (false);
	}

	/// <summary>
	/// Clears received flags and object counts on every daily reward list, restarts the login timer
	/// from the current server time and adds one to both the consecutive and the accumulated login
	/// counts. Each call adds one more login, so it should run once per rollover.
	/// </summary>
	public void ResetRewardList()
	{
		//일일임무 보상 갱신
		for (int i = 0; i < Config.instance.TaskEntryList.Count; i++)
			Config.instance.TaskEntryList [i].Reset ();

		//일일 활동 보상 수령 갱신, 조건 오브젝트타입 갯수도 리셋
		for (int i = 0; i < Config.instance.DailyActiveEntryList.Count; i++)
			Config.instance.DailyActiveEntryList [i].CurrentObjectCount = 0;
		// ReceivedRewardNo 0 marks no tier of the daily activity reward as received yet.
		for (int i = 0; i < Config.instance.DailyActiveRewardList.Count; i++)
			Config.instance.DailyActiveRewardList [i].ReceivedRewardNo = 0;
		
		//연속 출석 보상 수령 갱신
		for (int i = 0; i < Config.instance.ContinuationLoginRewardItemList.Count; i++) 
			Config.instance.ContinuationLoginRewardItemList [i].UpdateReceivedRewardNo (0);
		
		//누적 출석 보상 수령 갱신
		for (int i = 0; i < Config.instance.DailyAccessRewardList.Count; i++)
			Config.instance.DailyAccessRewardList [i].ReceivedRewardNo = 0;

		//몬스터 사냥 횟수 갱신
		Config.instance.SelectedPlayCharacter.dailyMonsterKillCount = 0;

		//캐릭터접속 시간, 연속, 누적 로그인(출석보상) 갱신
		Config.instance.SelectedPlayCharacter.LoginTime = 0;
		// LoginTime restarts at 0 and the start is taken from server time, not device time.
		Config.instance.SelectedPlayCharacter.StartCharacterLoginTime = Config.instance.GameConfig.GetCurrentServerTime();
		Config.instance.SelectedPlayCharacter.ConLoginCount++;
		Config.instance.SelectedPlayCharacter.AccLoginCount++;

		//일일 충전 보상 수령 갱신
		for (int i = 0; i < Config.instance.DailyChargeEntryList.Count; i++) 
			Config.instance.DailyChargeEntryList [i].IsRewarded = false;
		//연속 충전 보상 수령 갱신
		for(int i = 0; i< Config.instance.ContinuationChargeEntryList.Count; i++)
			Config.instance.ContinuationChargeEntryList [i].IsRewarded = false;
	}

	#region Common
	/// <summary>
	/// nCnt is formatted into the localized A02_BTN_002 label; the count itself is not stored here.
	/// </summary>
	public void SetBuff (int nCnt){
		m_trnfPanelCharacterInfo.Find ("ButtonBuff/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic ["A02_BTN_002"], nCnt);
	}	
	/// <summary>
	/// Toggles the buff panel and keeps m_bOpenBuff equal to its active state; opening it also
	/// closes the target player info.
	/// </summary>
	public void OpenBuffPopup()
	{
		Debug.Log ("OpenBuffPopup");
		if (m_trnfPanelBuff.gameObject.activeSelf) {
			m_trnfPanelBuff.gameObject.SetActive (false);
			m_bOpenBuff = false;
		} else {
			m_trnfPanelBuff.gameObject.SetActive (true);
			CloseTargetPlayerInfo ();
			m_bOpenBuff = true;
		}
	}

	/// <summary>
	/// Always hides the panel and clears the flag, even when it is already closed.
	/// </summary>
	public void CloseBuffPopup()
	{
		m_trnfPanelBuff.gameObject.SetActive (false);
		CloseTargetPlayerInfo ();
		m_bOpenBuff = false; 
	}
	#endregion

	#region In Dungeon
	/// <summary>
	/// Returns early while a panel exists, so a second call neither creates a second panel nor
	/// subscribes the handlers twice.
	/// </summary>
	public void OpenDungeonPanel(PlayerLocation location)
	{
		Debug.Log ("OpenDungeonPanel");

		if (m_DungeonUI != null) {
			return;
		}

		// prefab, parent transform, 미리 정해놓은 판넬 이름
		GameObject prefab = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "PanelInDungeon"));
		// The instance is renamed to drop the "(Clone)" suffix that Instantiate adds, so it can be
		// looked up by its plain name.
		var transform =	prefab.transform.GetComponent<RectTransform> ();
		transform.name = "PanelInDungeon";
		// SetParent keeps world values by default, so the local position, offsets, scale and
		// rotation below are reset to fit the canvas.
		transform.SetParent (GameObject.Find ("Canvas").transform);

		// 화면에 제대로 나오게 보정치 셋팅
		transform.anchoredPosition3D = new Vector3 (0, 0, 0);
		// Zero offsets put the rect's edges on its anchors, so with stretch anchors the panel
		// fills the canvas.
		transform.offsetMax = new Vector2 (0, 0);
		transform.offsetMin = new Vector2 (0, 0);
		transform.localScale = new Vector3 (1, 1, 1);
		transform.localEulerAngles = new Vector3 (0, 0, 0);

		// 스크립트 할당 및 넘겨주는 든 스크립트들 Event 할당
		m_DungeonUI = transform.GetComponent<DungeonUI> ();
		// Every subscription here has a matching removal in CloseDungeonPanel. CloseSelfEvent lets
		// the panel close itself through that same method.
		m_DungeonUI.ClosePopupEvent += ClearPopup;
		m_DungeonUI.SwitchUICameraEvent += SwitchUICamera1;
		m_DungeonUI.SetAutoToggleEvent += SetAutoToggle;
		m_DungeonUI.SetAutoToggleArrowEvent += ShowAutoPlayerArrow;
		m_DungeonUI.GetIsMovableEvent += GetIsMovvable;
		m_DungeonUI.GetChangingSceneEvent += GetIsChangingScene;
		m_DungeonUI.UpdateBossAnnihilationRankingEvent += UpdateBossAnnihilationRanking;
		m_DungeonUI.AbyssTowerChallengeEvent += SendAbyssTowerEnter;
		m_DungeonUI.SendMoneyBuffUseEvent += SendMoneyBuffUse;
		m_DungeonUI.PlaySound += PlaySound;
		m_DungeonUI.ToastingEvent += DisplayToastMessage;
		m_DungeonUI.CloseSelfEvent += CloseDungeonPanel;
		m_DungeonUI.AnkouTombReceiveAdditionalRewardEvent += SendAnkouTombReceiveAdditionalReward;
		m_DungeonUI.TradeShipReceiveAdditionalRewardEvent += SendTradeShipReceiveAdditionalReward;
		m_DungeonUI.OpenTeamBattleFieldResultEvent += OpenTeamBattleFieldResultPopup;
		m_DungeonUI.OpenBattleFieldResultEvent += OpenBattleFieldResultPopup;

		// 스크립트 내부 메서드 실행
		m_DungeonUI.OpenDungeonPanel(location);
	}

	/// <summary>
	/// Returns early when no panel exists, so a repeated close does nothing.
	/// </summary>
	public void CloseDungeonPanel()
	{
		Debug.Log ("Close Dungeon Panel");

		if (m_DungeonUI == null)
			return;

		// 스크립트에 할당되었던 Event들 remove
		m_DungeonUI.ClosePopupEvent -= ClearPopup;
		m_DungeonUI.SwitchUICameraEvent -= SwitchUICamera1;
		m_DungeonUI.SetAutoToggleEvent -= SetAutoToggle;
		m_DungeonUI.SetAutoToggleArrowEvent -= ShowAutoPlayerArrow;
		m_DungeonUI.GetIsMovableEvent -= GetIsMovvable;
		m_DungeonUI.GetChangingSceneEvent -= GetIsChangingScene;
		m_DungeonUI.UpdateBossAnnihilationRankingEvent -= UpdateBossAnnihilationRanking;
		m_DungeonUI.AbyssTowerChallengeEvent -= SendAbyssTowerEnter;
		m_DungeonUI.SendMoneyBuffUseEvent -= SendMoneyBuffUse;
		m_DungeonUI.PlaySound -= PlaySound;
		m_DungeonUI.ToastingEvent -= DisplayToastMessage;
		m_DungeonUI.CloseSelfEvent -= CloseDungeonPanel;
		m_DungeonUI.AnkouTombReceiveAdditionalRewardEvent -= SendAnkouTombReceiveAdditionalReward;
		m_DungeonUI.TradeShipReceiveAdditionalRewardEvent -= SendTradeShipReceiveAdditionalReward;
		m_DungeonUI.OpenTeamBattleFieldResultEvent -= OpenTeamBattleFieldResultPopup;
		m_DungeonUI.OpenBattleFieldResultEvent -= OpenBattleFieldResultPopup;
    
        // UI에 할당되었던 Parent 제거 및 스크립트 제거
        m_DungeonUI.gameObject.transform.SetParent (null);
		Destroy (m_DungeonUI.gameObject);
		// Clearing the field lets the next OpenDungeonPanel call build a fresh panel.
		m_DungeonUI = null;
		UnloadUnusedAssets (false);
	}

	#region Battlefield
	// [타임아웃할때 패배 정보창 생성, 버튼 셋팅 및 연관 오브젝트 활성화, 비활성화 조작]
	private void OpenTeamBattleFieldResultPopup(TeamBattleFieldResult teamBattleFieldResult)
	{
		// Lose popup for the team battlefield timeout. No field keeps it, so its confirm button is
		// the only path that destroys it.
		Transform prefab = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "DisplayTeamBattleFieldLose").transform);
		var transform =	prefab.transform.GetComponent<RectTransform> ();
		transform.name = "DisplayTeamBattleFieldLose";
		transform.SetParent (GameObject.Find ("Canvas").transform);

		// 화면에 제대로 나오게 보정치 셋팅
		transform.anchoredPosition3D = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.offsetMin = Vector2.zero;
		transform.offsetMax = Vector2.zero;

		// Rows Item1, Item2, Item3 and Item5 are filled, and Item0 and Item4 are hidden.
		Transform rewardList = prefab.transform.Find("RewardList/Content");

		// text 셋팅
		prefab.transform.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_152"];
		rewardList.Find("Item1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_159"];
		rewardList.Find("Item2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_154"];
		rewardList.Find("Item3/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_160"];
		rewardList.Find("Item5/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_162"];
		prefab.transform.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_060"];

		// 보상 리스트 셋팅
		rewardList.Find("Item1/Value").GetComponent<Text>().text = teamBattleFieldResult.RewardExp.ToString("#,###,##0");
		rewardList.Find("Item2/Value").GetComponent<Text>().text = teamBattleFieldResult.Point.ToString("#,###,##0");
		rewardList.Find("Item3/Value").GetComponent<Text>().text = teamBattleFieldResult.RewardAchievePoint.ToString("#,###,##0");
		rewardList.Find("Item5/Value").GetComponent<Text>().text = teamBattleFieldResult.MagicPowder.ToString("#,###,##0");
		rewardList.Find("Item0").gameObject.SetActive(false);
		rewardList.Find("Item4").gameObject.SetActive(false);

		// 확인 버튼 셋팅
		prefab.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
		// The lambda captures this instance, so each popup's button destroys only its own popup.
		prefab.transform.Find("Button").GetComponent<Button>().onClick.AddListener(
			() =>
			{
				CloseBattleFieldResultPopup(prefab.gameObject);
			}
		);

		// 타임바 off
		prefab.transform.Find("Timer").gameObject.SetActive(false);
	}

	// [캐릭터 사망시 패배 팝업 생성, 버튼 셋팅 및 연관 오브젝트 활성화, 비활성화 조작]
	private void OpenBattleFieldResultPopup(BattleFieldResult battleFieldResult)
	{
		// Lose popup for a character death. It matches the team version except for the asset name
		// and Item3, which shows RewardHonorPoint instead of RewardAchievePoint.
		Transform prefab = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "DisplayBattleFieldLose").transform);
		var transform = prefab.transform.GetComponent<RectTransform>();
		transform.name = "DisplayBattleFieldLose";
		transform.SetParent(GameObject.Find("Canvas").transform);

		// 화면에 제대로 나오게 보정치 셋팅
		transform.anchoredPosition3D = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.offsetMin = Vector2.zero;
		transform.offsetMax = Vector2.zero;

		Transform rewardList = prefab.transform.Find("RewardList/Content");

		// text 셋팅
		prefab.transform.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_152"];
		rewardList.Find("Item1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_159"];
		rewardList.Find("Item2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_154"];
		rewardList.Find("Item3/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_160"];
		rewardList.Find("Item5/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_162"];
		prefab.transform.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_060"];

		// 보상 리스트 셋팅
		rewardList.Find("Item1/Value").GetComponent<Text>().text = battleFieldResult.RewardExp.ToString("#,###,##0");
		rewardList.Find("Item2/Value").GetComponent<Text>().text = battleFieldResult.Point.ToString("#,###,##0");
		rewardList.Find("Item3/Value").GetComponent<Text>().text = battleFieldResult.RewardHonorPoint.ToString("#,###,##0");
		rewardList.Find("Item5/Value").GetComponent<Text>().text = battleFieldResult.MagicPowder.ToString("#,###,##0");
		rewardList.Find("Item0").gameObject.SetActive(false);
		rewardList.Find("Item4").gameObject.SetActive(false);

		// 확인 버튼 셋팅
		prefab.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
		prefab.transform.Find("Button").GetComponent<Button>().onClick.AddListener(
			() =>
			{
				CloseBattleFieldResultPopup(prefab.gameObject);
			}
		);

		// 타임바 off
		prefab.transform.Find("Timer").gameObject.SetActive(false);
	}

	// [승패팝업창 닫기]
	private void CloseBattleFieldResultPopup(GameObject battleFieldResultPopup)
    {
        // The lose popups reach this only through their own button listeners.
        Destroy(battleFieldResultPopup);
    }
	#endregion

	/// <summary>
	/// The coroutine is started on GameUI, so it belongs to this component and not to the dungeon
	/// panel's GameObject.
	/// </summary>
	public void DisplayDungeonBossAppears(Transform boss, CameraControl cameraControl, string DungeonName, string bossName, bool bAuto)
	{
		StartCoroutine (m_DungeonUI.DisplayDungeonBossAppears (boss, cameraControl, DungeonName, bossName, bAuto));
	}

	/// <summary>
	/// This and the forwarders below use m_DungeonUI without a null check, so they need the panel
	/// opened by OpenDungeonPanel; after CloseDungeonPanel they would throw a
	/// NullReferenceException.
	/// </summary>
	public void DisplayDungeonClear(object eventBody, bool isWait = false, float WaitTime = 0)
	{
		m_DungeonUI.DisplayDungeonClear (eventBody, isWait, WaitTime);
	}

	public void DisplayDungeonFail(object eventBody, bool isWait = false, float WaitTime = 0)
	{
		m_DungeonUI.DisplayDungeonFail (eventBody, isWait, WaitTime);
	}

	public void UpdateDungeonAbandon (object responseBody)
	{
		m_DungeonUI.UpdateDungeonAbandon (responseBody);
	}

	public void UpdateDungeonMonsterCount (int nMonsterCount)
	{
		m_DungeonUI.UpdateDungeonMonsterCount (nMonsterCount);
	}

	public void DungeonStart()
	{
		m_DungeonUI.DungeonStart ();
	}

	public void BattlefieldBattleStart()
	{
		m_DungeonUI.BattlefieldBattleStart ();
	}

	public void UpdateDungeonState (int nState)
	{
		m_DungeonUI.UpdateDungeonState (nState);
	}

	public void UpdateDungeonWaveCount (int nWaveCount)
	{
		m_DungeonUI.UpdateDungeonWaveCount(nWaveCount);
	}

	public void UpdateDungeonNPCHP (int nHP)
	{
		m_DungeonUI.UpdateDungeonNPCHP (nHP);
	}

	public void UpdateDungeonScore (int nScore)
	{
		m_DungeonUI.UpdateDungeonScore (nScore);
	}

	public void UpdateDungeonStep (int nStepId, string sObjectName = "")
	{
		m_DungeonUI.UpdateDungeonStep (nStepId, sObjectName);
	}

	public void UpdateDungeonDamage (int damage)
	{
		m_DungeonUI.UpdateDungeonDamage (damage);
	}

	public void UpdateKilledMonster(int nMonsterType)
	{
		m_DungeonUI.UpdateKilledMonster (nMonsterType);
	}

	public void DisplayGouthanMineMiningProgress(float progress)
	{
		m_DungeonUI.DisplayGouthanMineMiningProgress (progress);
	}

	public void ClearGouthanMineMiningProgress()
	{
		m_DungeonUI.ClearGouthanMineMiningProgress ();
	}
    
	public void UpdateGouthanMineMiningCount ()
	{
		m_DungeonUI.UpdateGouthanMineMiningCount ();
	}

	//보스 섬멸전훈련 현재 HP 갱신
	public void UpdateBossAnnihilationTrainingHP(int nBossCurrentHp)
	{
		m_DungeonUI.UpdateBossAnnihilationTrainingHP(nBossCurrentHp);
	}
	//보스 섬멸전 훈련에서 보스 체력 순위 갱신	
	public void UpdateBossAnnihiliationTrainingRanking(List<HeroDamageRanking> HeroDamageRankingList)
	{
		m_DungeonUI.UpdateBossAnnihiliationTrainingRanking(HeroDamageRankingList);
	}

	//훈련 완료 확인후 특별 훈련 보상 부분
	public void CheckTrainingReward()
	{
		// Acts only when the dungeon panel holds an active PanelResult. Moving it under the canvas
		// keeps it alive when CloseDungeonPanel destroys the dungeon panel along with its
		// children.
		if (m_DungeonUI.transform.Find ("PanelResult") != null) {			Transform uiTrans = m_DungeonUI.transform.Find ("PanelResult");
			if (uiTrans.gameObject.activeSelf) {
				// 부모 교체
				uiTrans.SetParent (canvas.transform);

				// 현재 맵에 따른 Expbonus 분할
				if (InGameController.Inst.Location == PlayerLocation.AnkouTomb || InGameController.Inst.Location == PlayerLocation.TradeShip) {
					var toggleGroup = uiTrans.Find ("DisplayTrainingWin/PopupBackground/ImageBackground/Toggles");
					var btn = uiTrans.Find ("DisplayTrainingWin/PopupBackground/ImageBackground/Button").GetComponent<Button> ();
					var textDesc = uiTrans.Find ("DisplayTrainingWin/PopupBackground/ImageBackground/ImageTextBg/Text").GetComponent<Text> ();
					// nExpType is shared by the toggle and button lambdas, so the button sends the
					// type of the toggle most recently switched on, or 0 if none was switched on
					// after wiring.
					int nExpType = 0;

					// 맵에 따른 설정 변화점
					int nExp2xCost = 0;
					int nExp3xCost = 0;
					System.Action<int> receiveAction = null;

					// For any location other than these two, receiveAction stays null; this block
					// is only entered for AnkouTomb or TradeShip.
					switch(InGameController.Inst.Location){
					case PlayerLocation.AnkouTomb:
						nExp2xCost = Config.instance.AnkouTomb.Exp2xUnOwnDia;
						nExp3xCost = Config.instance.AnkouTomb.Exp3xUnOwnDia;
						receiveAction = SendAnkouTombReceiveAdditionalReward;
						break;
					case PlayerLocation.TradeShip:
						nExp2xCost = Config.instance.TradeShip.Exp2xUnOwnDia;
						nExp3xCost = Config.instance.TradeShip.Exp3xUnOwnDia;
						receiveAction = SendTradeShipReceiveAdditionalReward;
						break;
					}

					// 리스너 제거
					toggleGroup.Find ("Toggle0").GetComponent<Toggle> ().onValueChanged.RemoveAllListeners ();
					toggleGroup.Find ("Toggle1").GetComponent<Toggle> ().onValueChanged.RemoveAllListeners ();
					toggleGroup.Find ("Toggle2").GetComponent<Toggle> ().onValueChanged.RemoveAllListeners ();

					// 리스너 붙이기
					toggleGroup.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((value) => {
						// Only the switch-on event changes the type; the false event from the
						// toggle being switched off is ignored.
						if(value){
							textDesc.text = Config.instance.Dic["A28_TXT_071"];
							nExpType = 0;
						}
					});
					toggleGroup.Find ("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((value) => {
						if(value){
							// The 2x cost is formatted into the description with A28_TXT_072, so
							// the player sees the price before confirming.
							textDesc.text = string.Format(Config.instance.Dic["A28_TXT_072"], nExp2xCost);
							nExpType = 1;
						}
					});
					toggleGroup.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((value) => {
						if(value){
							textDesc.text = string.Format(Config.instance.Dic["A28_TXT_073"], nExp3xCost);
							nExpType = 2;
						}
					});
                    
					// 버튼 리스너 및 삭제 셋팅
					btn.onClick.RemoveAllListeners ();
					// The button hands the chosen type to the location's Send method, which checks
					// Dia and may close the panel.
					btn.onClick.AddListener (() => {
						receiveAction.Invoke(nExpType);
					});
				}

				// 아레나 버튼 리스너 셋팅
				if (InGameController.Inst.Location == PlayerLocation.Arena) {
					// The arena result button destroys PanelResult by looking under the canvas,
					// where it was moved above.
					var btn = uiTrans.Find ("PopupArenaResult/PopupBackground/ButtonApply").GetComponent<Button> ();

					// 버튼 리스너 및 삭제 셋팅
					btn.onClick.RemoveAllListeners ();
					btn.onClick.AddListener (() => {
						Destroy(canvas.transform.Find("PanelResult").gameObject);
					});
				}
			}
		}
	}

	/// <summary>
	/// Types 1 and 2 need Dia at least the 2x or 3x unowned-dia cost: with Dia 40 and a cost of 50,
	/// a toast shows and the panel stays open. Type 0, or any other value, closes the panel without
	/// a server request.
	/// </summary>
	public void SendAnkouTombReceiveAdditionalReward(int nExpType){
		Debug.Log("Special Training ExpType : " + nExpType);

		switch (nExpType) {
		case 1:
			if(Config.instance.SelectedPlayCharacter.Dia < Config.instance.AnkouTomb.Exp2xUnOwnDia) {
				var strToast = Config.instance.Dic["A10_TXT_158"];
				DisplayToastMessage(strToast, 0, ToastPosition.Center);
				return;
			}
			break;
		case 2:
			if(Config.instance.SelectedPlayCharacter.Dia < Config.instance.AnkouTomb.Exp3xUnOwnDia) {
				var strToast = Config.instance.Dic["A10_TXT_158"];
				DisplayToastMessage(strToast, 0, ToastPosition.Center);
				return;
			}
			break;
		default:
			UpdateAnkouTombReceiveAdditionalReward();
			return;
		}
			
		// Reached only for type 1 or 2 with enough Dia.
		_controller.SendAnkouTombReceiveAdditionalReward(nExpType);
	}

	/// <summary>
	/// Looks for PanelResult under the dungeon panel first, then under the canvas, where
	/// CheckTrainingReward may have moved it.
	/// </summary>
	public void UpdateAnkouTombReceiveAdditionalReward(){
		if (m_DungeonUI != null && m_DungeonUI.transform.Find ("PanelResult") != null) {
			Destroy (m_DungeonUI.transform.Find ("PanelResult").gameObject);
			return;
		}
		Destroy (canvas.transform.Find ("PanelResult").gameObject);
	}

	/// <summary>
	/// Same rules as the AnkouTomb version, with the TradeShip costs and close method.
	/// </summary>
	public void SendTradeShipReceiveAdditionalReward(int nExpType){
		switch (nExpType) {
		case 1:
			if(Config.instance.SelectedPlayCharacter.Dia < Config.instance.TradeShip.Exp2xUnOwnDia) {
				var strToast = Config.instance.Dic["A10_TXT_158"];
				DisplayToastMessage(strToast, 0, ToastPosition.Center);
				return;
			}
			break;
		case 2:
			if(Config.instance.SelectedPlayCharacter.Dia < Config.instance.TradeShip.Exp3xUnOwnDia) {
				var strToast = Config.instance.Dic["A10_TXT_158"];
				DisplayToastMessage(strToast, 0, ToastPosition.Center);
				return;
			}
			break;
		default:
			UpdateTradeShipReceiveAdditionalReward();
			return;
		}

		_controller.SendTradeShipReceiveAdditionalReward(nExpType);
	}

	public void UpdateTradeShipReceiveAdditionalReward(){
		// 창닫기
		if (m_DungeonUI != null && m_DungeonUI.transform.Find ("PanelResult") != null) {
			Destroy (m_DungeonUI.transform.Find ("PanelResult").gameObject);
			return;
		}
		Destroy (canvas.transform.Find ("PanelResult").gameObject);
	}

    //남은시간 갱신(PVE 훈련장, 마을)
    public void UpdateRemainDungeonTime(float remainTime, int turn, DateTime date)
    {
        // Passes the remaining time, turn and date on to the dungeon panel, which must be open.
        m_DungeonUI.UpdateRemainDungeonTime(remainTime, turn, date);
    }
	#endregion
}
