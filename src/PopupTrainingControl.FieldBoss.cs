/*
 * Sets up the training popup's sub-panels: the FOH screen, the Abyss Tower screen, the item-info
 * captions and the field boss panel with its paged boss cards and reward grid. Each Init method
 * finds child transforms by path, fills Text components from Config.instance.Dic and wires button
 * listeners. Listeners are removed before being added, so running an Init again does not stack
 * handlers. On the field boss side, InitFieldBossDisplay builds the cards once. Turning a card on
 * goes through OnValueChangedBossCard, which stores _selectedContinentId and sends a boss-info
 * request through m_GameUI. The page, selection and model fields are shared between these methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class PopupTrainingControl : MonoBehaviour {
	#region FOH
	/// <summary>
	/// The character box, camera and ranker content transforms are assigned before
	/// UpdateFieldOfHonorInfo and InitModelCamera are called.
	/// </summary>
	private void InitFieldOfHonor()
	{
		m_trnfCharacterBox = m_trnfFieldOfHonor.Find("CharacterModel");
		m_trnfCamera = m_trnfCharacterBox.Find("Camera");
		m_trnfRankerInfoContent = m_trnfFieldOfHonor.Find("Viewport/Content");

		UpdateFieldOfHonorInfo();
		InitModelCamera();

		VIPLevel myVIP = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
		// buyCount stays 0 when GetMyVIPLevel returns null, so the VIP line shows zero instead of
		// failing on the missing level.
		int buyCount = 0;
		if( myVIP != null )
			buyCount = myVIP.FieldOfHonorBuyLimitCount;

		// 도전권 수치 표시
		Transform trnfImageDescBg = m_trnfFieldOfHonor.Find("ImageDescBg");
		trnfImageDescBg.Find("TextChallenge").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_004"];
		trnfImageDescBg.Find("TextVIP").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_006"];
		// The format gets two values from Config.instance.FOH: FreePlayCount first, then
		// FreeChallengeCount.
		trnfImageDescBg.Find("TextChallenge/TextValue").GetComponent<Text>().text = string.Format( Config.instance.Dic["A09_TXT_005"], Config.instance.FOH.FreePlayCount, Config.instance.FOH.FreeChallengeCount);
		trnfImageDescBg.Find("TextVIP/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_007"], Config.instance.FOH.VipPlayCount, buyCount);

		m_trnfFieldOfHonor.Find("ImageTime").gameObject.SetActive(false);

		// 하단 메뉴
		Transform trnfMenu = m_trnfFieldOfHonor.Find("MenuBox");
		trnfMenu.Find("ButtonMenu0/TextName").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_003"];
		trnfMenu.Find("ButtonMenu1/TextName").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_004"];
		trnfMenu.Find("ButtonMenu2/TextName").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_005"];
		trnfMenu.Find("ButtonMenu3/TextName").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_006"];

		// 도전 버튼
		Transform trnfRankerContent = m_trnfFieldOfHonor.Find("Viewport/Content");
		// This labels every child of the ranker content, however many there are. The listener loop
		// further down reaches only Ranker1 to Ranker6, by name.
		for (int i = 0; i < trnfRankerContent.childCount; i++)
		{
			trnfRankerContent.GetChild (i).Find("ButtonChallenge/Text").GetComponent<Text> ().text = Config.instance.Dic ["A09_BTN_007"];
		}

		// Each of the four menu buttons runs its own action and then SleepFieldOfHonor.
		trnfMenu.Find("ButtonMenu0").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfMenu.Find("ButtonMenu0").GetComponent<Button>().onClick.AddListener(delegate() { GoHonor.Invoke(); SleepFieldOfHonor();  });
		trnfMenu.Find("ButtonMenu1").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfMenu.Find("ButtonMenu1").GetComponent<Button>().onClick.AddListener(delegate() { GoRanking.Invoke(); SleepFieldOfHonor();  });
		trnfMenu.Find("ButtonMenu2").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfMenu.Find("ButtonMenu2").GetComponent<Button>().onClick.AddListener(delegate() { OpenBattleRecordPopup(); SleepFieldOfHonor();  });
		trnfMenu.Find("ButtonMenu3").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfMenu.Find("ButtonMenu3").GetComponent<Button>().onClick.AddListener(delegate() { OpenRankingRewardPopup(); SleepFieldOfHonor();  });

		InsertSoundEvent(trnfMenu.Find("ButtonMenu0"), 1);
		InsertSoundEvent(trnfMenu.Find("ButtonMenu1"), 1);
		InsertSoundEvent(trnfMenu.Find("ButtonMenu2"), 1);
		InsertSoundEvent(trnfMenu.Find("ButtonMenu3"), 1);


		// 좌/우 버튼
		m_trnfFieldOfHonor.Find("ButtonLeft").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfFieldOfHonor.Find("ButtonLeft").GetComponent<Button>().onClick.AddListener(delegate()
		{
			ActivateLeftButton();
		});
		m_trnfFieldOfHonor.Find("ButtonRight").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfFieldOfHonor.Find("ButtonRight").GetComponent<Button>().onClick.AddListener(delegate() {
			// The top-ranker list is requested on the first right-button press only. After that
			// the flag is true, and later presses just call ActivateRightButton for as long as it
			// stays set.
			if( m_bCreateTopRankerModel == false )
			{
				SendFieldOfHonorTopRankerList();
				m_bCreateTopRankerModel = true;
			}
			ActivateRightButton();
		});

		InsertSoundEvent(m_trnfFieldOfHonor.Find("ButtonLeft"), 1);
		InsertSoundEvent(m_trnfFieldOfHonor.Find("ButtonRight"), 1);

		// 도전 버튼
		for (int i = 6; i >= 1; i--) {
			// nIndex copies the loop variable so each listener keeps its own rank. A lambda
			// capturing i would read i after the loop had ended, when it is 0.
			int nIndex = i;
			trnfRankerContent.Find("Ranker" + i + "/ButtonChallenge").GetComponent<Button>().onClick.RemoveAllListeners();
			trnfRankerContent.Find("Ranker" + i + "/ButtonChallenge").GetComponent<Button>().onClick.AddListener(delegate()
				{
					// The chosen rank, 1 to 6, is stored in m_nSelectedChallengeIndex before
					// SendFieldOfHonorChallenge, which is called with no argument.
					m_nSelectedChallengeIndex = nIndex;
					SendFieldOfHonorChallenge();
				});
			InsertSoundEvent(trnfRankerContent.Find("Ranker" + i + "/ButtonChallenge"), 1);
		}
	}

	#endregion

	#region Abyss Tower
	private void InitAbyssTower()
	{
		// Both floor prefabs are loaded before CreateTowerFloorList runs at the end of this
		// method.
		m_objTowerFloor = Config.instance.LoadBundleAsset<GameObject>("gui_training", "TowerFloor0");
		m_objLockFloor = Config.instance.LoadBundleAsset<GameObject>("gui_training", "TowerFloor1");

		m_trnfTowerContent = m_trnfAbyssTower.Find("Section0/ScrollView/Viewport/Content");
		m_trnfSelectArrow = m_trnfAbyssTower.Find("Section0/ScrollView/Viewport/ImageArrow");

		// 텍스트 
		m_trnfAbyssTower.Find("Section0/ImageBanner/TextTopRecord").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_050"];
		m_trnfAbyssTower.Find("Section0/ImageBanner/TextMyRecord").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_048"];
		m_trnfAbyssTower.Find("Section1/ImageFloorNumberBg/TextFloorNumber").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_054"];

		m_trnfAbyssTower.Find("Section1/TextRecommand").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_056"];
		m_trnfAbyssTower.Find("Section2/Reward/ImageGraBg/Text").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_058"];
		m_trnfAbyssTower.Find("Section2/FirstReward/ImageGraBg/Text").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_059"];

		m_trnfAbyssTower.Find("Section3/TextClear").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_052"];
		m_trnfAbyssTower.Find("ButtonClear/Text").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_023"];
		m_trnfAbyssTower.Find("ButtonChallenge/Text").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_024"];
		// The character's current AbyssTowerFloor is shown as the my-record value.
		m_trnfAbyssTower.Find ("Section0/ImageBanner/TextMyRecord/TextFloor").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.AbyssTowerFloor.ToString ();

		SetSweepCount();
		// 이벤트
		m_trnfAbyssTower.Find("ButtonClear").GetComponent<Button>().onClick.RemoveAllListeners();

		m_trnfAbyssTower.Find("ButtonClear").GetComponent<Button>().onClick.AddListener(delegate()
			{
				// A sweep is refused with a toast once AbyssTowerSweepCount is 1 or more.
				// Otherwise an alert names the current floor and passes ApplyTowerSweepPopup as
				// its callback.
				if(Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount >= 1)
				{
					ToastingEvent.Invoke(Config.instance.Dic["A09_TXT_084"], 0, ToastPosition.Center);
				}
				else
				{
					OpenAlertPopup(string.Format(Config.instance.Dic["A09_TXT_060"], Config.instance.SelectedPlayCharacter.AbyssTowerFloor), ApplyTowerSweepPopup);
				}
			});


		// With no floor reached (AbyssTowerFloor of 0 or less), the clear button is made
		// non-interactable.
		if( Config.instance.SelectedPlayCharacter.AbyssTowerFloor <= 0)
			m_trnfAbyssTower.Find("ButtonClear").GetComponent<Button>().interactable = false;

		m_trnfAbyssTower.Find("ButtonChallenge").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfAbyssTower.Find("ButtonChallenge").GetComponent<Button>().onClick.AddListener(delegate()
			{
				// At or above k_AbyssTowerMaxFloor the challenge is refused with a toast. Below
				// it, AbyssTowerEnterEvent is raised.
				if(Config.instance.SelectedPlayCharacter.AbyssTowerFloor >= k_AbyssTowerMaxFloor)
				{
					ToastingEvent.Invoke(Config.instance.Dic["A09_TXT_090"], 0, ToastPosition.Center);
				}
				else
				{
					AbyssTowerEnterEvent.Invoke();
				}
			});

		InsertSoundEvent(m_trnfAbyssTower.Find("ButtonClear"), 1);

		AbyssTowerInfoEvent.Invoke();

		// The floor list is created before SelectFloor and SetFloorToCenter are called with the
		// character's floor.
		CreateTowerFloorList();

		// SetChallengeFloor is skipped while m_bSummit is true.
		if( m_bSummit == false )
			SetChallengeFloor();

		SelectFloor(Config.instance.SelectedPlayCharacter.AbyssTowerFloor);
		SetFloorToCenter();
	}
	#endregion


	#region Gear Popup
	/// <summary>
	/// Fills the job and level captions of the item-info panel that sits under m_trnfPopup.
	/// </summary>
	private void InitGearPopupString()
	{
		Transform trnfItemInfo = m_trnfPopup.Find("PopupInfo/ImageItemInfo");

		trnfItemInfo.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
		trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
	}
	#endregion

	/// <summary>
	/// _panelFieldBossBottom serves as a first-run check. While it is null, the three panels are
	/// looked up, the boss list is built and the page buttons are wired. Once it is set, a later
	/// call only reactivates _panelFieldBoss. Nothing happens when _panelFieldBoss is null.
	/// </summary>
	private void InitFieldBossDisplay()
	{
		if(_panelFieldBoss == null) {
			return;
		}

		if(_panelFieldBossBottom == null) {
			_panelFieldBossLeftTop = _panelFieldBoss.Find("LeftTop");
			_panelFieldBossRightTop = _panelFieldBoss.Find("RightTop");
			_panelFieldBossBottom = _panelFieldBoss.Find("Bottom");

			CreateBossList();
			// Left/right page buttons
			_panelFieldBossBottom.Find("LeftButton").GetComponent<Button>().onClick.RemoveAllListeners();
			_panelFieldBossBottom.Find("LeftButton").GetComponent<Button>().onClick.AddListener(delegate() {
				if(_currentFieldBossPage > 0) {
					ChangeBossListPage(--_currentFieldBossPage);
					// After a page change, the card named 6 * page + 1 is turned on; for example,
					// page 1 looks up BossList/7. Setting isOn raises the toggle's listener only
					// when the value actually changes, while the direct call below runs the
					// handler in every case.
					_panelFieldBossBottom.Find("BossList/" + (6 * _currentFieldBossPage + 1)).GetComponent<Toggle>().isOn = true;
					OnValueChangedBossCard(_panelFieldBossBottom.Find("BossList/" + (6 * _currentFieldBossPage + 1)), true);
				}
			});
			_panelFieldBossBottom.Find("RightButton").GetComponent<Button>().onClick.RemoveAllListeners();
			_panelFieldBossBottom.Find("RightButton").GetComponent<Button>().onClick.AddListener(delegate() {
				// _fieldBossPageCount holds the last page index, so the right button stops once
				// the current page equals it.
				if(_currentFieldBossPage < _fieldBossPageCount) {
					ChangeBossListPage(++_currentFieldBossPage);
					_panelFieldBossBottom.Find("BossList/" + (6 * _currentFieldBossPage + 1)).GetComponent<Toggle>().isOn = true;
					OnValueChangedBossCard(_panelFieldBossBottom.Find("BossList/" + (6 * _currentFieldBossPage + 1)), true);
				}
			});
		} else {
			_panelFieldBoss.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Makes _bossCount cards, all in the ToggleGroup on BossList, so at most one card is on at a
	/// time.
	/// </summary>
	private void CreateBossList()
	{
		Toggle firstBossCard = null;
		// This holds the last page index rather than a count: 12 bosses give 1 and 13 bosses
		// give 2. The right button allows pages up to this value inclusive.
		_fieldBossPageCount = Mathf.CeilToInt(_bossCount / 6f) - 1;
		_currentFieldBossPage = 0;

		for(int i = 0; i < _bossCount; i++) {
			Transform newBossCard = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "FieldBossCard")).transform;
			Toggle newBossToggle = newBossCard.GetComponent<Toggle>();
			newBossCard.SetParent(_panelFieldBossBottom.Find("BossList"));
			newBossCard.Find("IsOn").gameObject.SetActive(false);
			// Card i takes its name from ContinentList[i + 1].ContinentId, and its sprites use the
			// 1-based number padded to two digits. For example, i = 0 loads img_worldboss_01 and
			// ico_bossworld_01. OnValueChangedBossCard reads the continent id back from this name.
			newBossCard.transform.name = Config.instance.ContinentList[i + 1].ContinentId.ToString();
			newBossCard.Find("BossImage").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "img_worldboss_" + (i + 1).ToString("00"));
			newBossCard.Find("WorldImage").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "ico_bossworld_" + (i + 1).ToString("00"));
			newBossCard.Find("WorldName").GetComponent<Text>().text = Config.instance.ContinentList[i + 1].Name;

			newBossToggle.group = newBossCard.parent.GetComponent<ToggleGroup>();
			// newBossCard is declared inside the loop body, so each listener captures its own
			// card.
			newBossToggle.onValueChanged.AddListener(delegate(bool isOn) {
				OnValueChangedBossCard(newBossCard, isOn);
			});
			if(i == 0) {
				firstBossCard = newBossToggle;
			}
		}
		// This needs _bossCount to be at least 1, because firstBossCard is set only when i is 0.
		// Turning the card on fires its listener, which selects the first continent and sends its
		// request.
		firstBossCard.isOn = true;

		// Page 0 shows children 0 to 5 and hides the rest.
		ChangeBossListPage(0);
	}

	private void OnValueChangedBossCard(Transform newBossCard, bool isOn)
	{
		// The name is parsed into _selectedContinentId for both on and off events, and TryParse
		// writes 0 for a non-numeric name. Only a card turning on sends a request.
		int.TryParse(newBossCard.transform.name, out _selectedContinentId);
		newBossCard.Find("IsOn").gameObject.SetActive(isOn);

		if(isOn) {
			SendContinentBossInfo(_selectedContinentId);
		}
	}

	private void SendContinentBossInfo(int continentId)
	{
		m_GameUI.SendContinentBossInfo( continentId );
	}

	/// <summary>
	/// Replaces any existing boss model. The continent's BossMonsterId maps to a
	/// MonsterCharacterId, and that id, padded to four digits, names the prefab: 12 loads mon_0012.
	/// </summary>
	private void CreateMonsterModel(int continentId)
	{
		if(_bossModel != null) {
			Destroy(_bossModel.gameObject);
		}

		int monsterId = Config.instance.ContinentList.Find(match => match.ContinentId == continentId).BossMonsterId;
		int characterId = Config.instance.MonsterList.Find(match => match.MonsterId == monsterId).MonsterCharacterId;
		_bossModel = Instantiate(Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + characterId.ToString("0000"))).transform;
		_bossModel.SetParent(_panelFieldBossLeftTop.Find("CharacterModel"));
		// The agent is disabled so it does not move or place the display model.
		_bossModel.GetComponent<NavMeshAgent>().enabled = false;
		// Scale and height come from per-continent arrays indexed by continentId - 1, so ids are
		// taken as 1-based and must fit those arrays. The Euler rotation turns the model 180
		// degrees about Y.
		_bossModel.localScale = Vector3.one * _bossModelScales[continentId - 1];
		_bossModel.localPosition = Vector3.up * _bossModelPositions[continentId - 1];
		_bossModel.rotation = Quaternion.Euler(180f * Vector3.up);
	}

	/// <summary>
	/// Rebuilds the reward grid for one continent. Whole pages of five slots are made; the first
	/// slots hold the continent's rewards, and the rest are blank grade-01 frames.
	/// </summary>
	private void CreateRewardList(int continentId)
	{
		Continent selectedContinent = Config.instance.ContinentList.Find(match => match.ContinentId == continentId);
		List<ContinentBossMonsterAvailableReward> continentRewardList = selectedContinent.ContinentBossMonsterAvailableRewardList;
		Transform rewardListObject = null;
		int rewardListChildCount = 0;
		// One is added before dividing, so 4 rewards give ceil(5 / 5) = 1 page, 5 give ceil(6 / 5)
		// = 2, and 9 give 2.
		_fieldBossRewardPageCount = Mathf.CeilToInt((continentRewardList.Count + 1) / 5f);
		_currentFieldBossRewardPage = 0;

		rewardListObject = _panelFieldBossRightTop.Find("Reward/RewardList");
		rewardListChildCount = rewardListObject.childCount;
		for(int i = 0; i < rewardListChildCount; i++) {
			// Destroy takes effect at the end of the frame, so the old slots are still children
			// when the new ones are added. ChangeRewardListPage tells them apart by the continent
			// encoded in each name.
			Destroy(rewardListObject.GetChild(i).gameObject);
		}

		for(int i = 0; i < _fieldBossRewardPageCount * 5; i++) {
			Transform newReward = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "RewardItem")).transform;
			RectTransform newRewardRT = newReward.GetComponent<RectTransform>();
			newReward.SetParent(_panelFieldBossRightTop.Find("Reward/RewardList"));

			newReward.GetComponent<Button>().onClick.RemoveAllListeners();
			newRewardRT.anchoredPosition3D = Vector3.zero;
			newRewardRT.localScale = Vector3.one;
			// The name encodes continentId * k_AbyssTowerMaxFloor + i, and ChangeRewardListPage
			// splits it back with / and %. For continent 3, slot 7 the name is 3 *
			// k_AbyssTowerMaxFloor + 7. The split only holds while i stays below
			// k_AbyssTowerMaxFloor.
			newReward.name = (continentId * k_AbyssTowerMaxFloor + i).ToString();
			if(i < continentRewardList.Count) {
				int itemId = continentRewardList[i].ItemId;
				Item item = Config.instance.ItemList.Find(match => match.ItemId == itemId);
				int realItemId = continentRewardList[i].ItemId;
				int equipmentItemId;

				// For item type 22, an id above 22010 loses its last digit for the icon, and that
				// digit picks the frame: 22013 gives icon item_22010 and frame grd_03. Other items
				// use their own id and Grade.
				if(item.ItemType == 22) {
					equipmentItemId = realItemId > 22010 ? realItemId - (realItemId % 10) : continentRewardList[i].ItemId;
					newReward.Find("Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (realItemId % 10).ToString("00"));
				} else {
					equipmentItemId = realItemId;
					newReward.Find("Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
				}

				newReward.Find("Item").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + equipmentItemId.ToString("0000"));
				// realItemId is declared inside each pass of the loop, so each slot's button opens
				// the info popup for its own reward.
				newReward.GetComponent<Button>().onClick.AddListener(delegate() {
					CreatePopupItemInfo(realItemId);
				});
			} else {
				newReward.Find("Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
				newReward.Find("Item").gameObject.SetActive(false);
			}
			newReward.Find("Count").gameObject.SetActive(false);
		}
		ChangeRewardListPage(0);
	}

	/// <summary>
	/// Visibility follows child order in BossList: page 1 shows children 6 to 11.
	/// </summary>
	private void ChangeBossListPage(int page)
	{
		Transform bossListObject = _panelFieldBossBottom.Find("BossList");
		_currentFieldBossPage = page;

		for(int i = 0; i < _bossCount; i++) {
			bool activate = (6 * page) <= i && (6 * (page + 1)) > i;
			bossListObject.GetChild(i).gameObject.SetActive(activate);
		}
	}

	private void ChangeRewardListPage(int page)
	{
		Continent continent = Config.instance.ContinentList.Find(match => match.ContinentId == _selectedContinentId);
		Transform rewardListObject = _panelFieldBossRightTop.Find("Reward/RewardList");
		// The requested page is clamped to the range 0 to _fieldBossRewardPageCount - 1.
		_currentFieldBossRewardPage = Mathf.Clamp(page, 0, _fieldBossRewardPageCount - 1);

		for(int i = 0; i < rewardListObject.childCount; i++) {
			int sceneId = int.Parse(rewardListObject.GetChild(i).name) / k_AbyssTowerMaxFloor;
			int itemIndex = int.Parse(rewardListObject.GetChild(i).name) % k_AbyssTowerMaxFloor;

			// Slots whose decoded continent differs from _selectedContinentId are left as they
			// are. These include old slots still waiting to be destroyed.
			if(sceneId != continent.ContinentId) {
				continue;
			}
			// Within the continent, slots 5 * page to 5 * page + 4 are shown, so page 1 shows
			// slots 5 to 9.
			bool activate = (5 * _currentFieldBossRewardPage) <= itemIndex && (5 * (_currentFieldBossRewardPage + 1)) > itemIndex;
			rewardListObject.GetChild(i).gameObject.SetActive(activate);
		}
	}

	/// <summary>
	/// Checks run in order. If no boss is spawned, a toast is shown and the method returns. If the
	/// chapter requirement is not met, the required chapter is shown and it returns. Otherwise, a
	/// character without a VIP level or without TeleportEnabled auto-moves to the spawn point and
	/// the popup closes, while any other character teleports.
	/// </summary>
	private void TeleportToFieldBoss(bool isSpawned, int continentId)
	{
		Continent selectedContinent = Config.instance.ContinentList.Find(match => match.ContinentId == continentId);
		VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
		Vector3 spawnPosition = new Vector3(selectedContinent.SpawnXPosition, selectedContinent.SpawnYPosition, selectedContinent.SpawnZPosition);

		if(isSpawned == false) {
			m_GameUI.DisplayToastMessage(Config.instance.Dic["A10_TXT_174"]);
			return;
		}

		// The chapter required is the continent's own, looked up by ContinentId above.
		if(Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId < selectedContinent.EnterRequiredMainChapterId) {
			m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_050"], selectedContinent.EnterRequiredMainChapterId), 0, ToastPosition.Top);
			return;
		}

		if(vipLevel == null || vipLevel.TeleportEnabled == false) {
			// Auto play is stopped before the auto-move target is set to the continent's spawn
			// position.
			InGameController.Inst.FindPlayer().playerControl.StopAuto(false);
			InGameController.Inst.FindPlayer().playerControl.AutoMoveTarget(continentId, new Vector3(selectedContinent.SpawnXPosition, selectedContinent.SpawnYPosition, selectedContinent.SpawnZPosition));
			m_GameUI.CloseTrainingPopup();
		} else {
			m_GameUI.Teleport(continentId, spawnPosition, Config.instance.SelectedPlayCharacter.TeleportRotationY);
		}
	}

	/// <summary>
	/// Each call creates a new PopupInfo under the object named Canvas2 and stretches it to that
	/// parent by zeroing its offsets. The close button destroys that instance.
	/// </summary>
	private void CreatePopupItemInfo(int itemId)
	{
		Transform panelPopupInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "PopupInfo")).transform;
		Transform panelItemInfo = panelPopupInfo.Find("ImageItemInfo");
		Item item = Config.instance.ItemList.Find(match => match.ItemId == itemId);
		panelPopupInfo.SetParent(GameObject.Find("Canvas2").transform);
		panelPopupInfo.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		panelPopupInfo.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		panelPopupInfo.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		panelPopupInfo.GetComponent<RectTransform>().localRotation = Quaternion.identity;
		panelPopupInfo.GetComponent<RectTransform>().localScale = Vector3.one;

		if(item.ItemType == 22) {
			// A type 22 item clears its last digit for the icon and uses that digit as the frame
			// grade: 22013 loads item_22010 and grd_03. Unlike the reward list, the id here is not
			// zero-padded.
			panelItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (item.ItemId / 10 * 10));
			panelItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
		} else {
			panelItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
			panelItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
		}

		// When CsRequiredHeroLevel is above TotalLevel, colour code 8 is used for both the level
		// value and its caption; otherwise code 1 is used.
		if(item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel) {
			panelItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = SettingFontColor(8, string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString()));
			panelItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = SettingFontColor(8, string.Format(Config.instance.Dic["A03_TXT_058"]));
		} else {
			panelItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = SettingFontColor(1, string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString()));
			panelItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = SettingFontColor(1, string.Format(Config.instance.Dic["A03_TXT_058"]));
		}
			
		panelItemInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
		panelItemInfo.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
		panelItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
		panelItemInfo.Find("Item/ImageEquipment").gameObject.SetActive(true);

		panelItemInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
		panelItemInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;
		panelItemInfo.Find("TextDescription").GetComponent<Text>().text = item.Description;

		panelPopupInfo.gameObject.SetActive(true);
		panelItemInfo.gameObject.SetActive(true);
		panelItemInfo.Find("Item/ImageEquipment").gameObject.SetActive(true);

		panelItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		panelItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate() {
			Destroy(panelPopupInfo.gameObject);
		});
	}
}
