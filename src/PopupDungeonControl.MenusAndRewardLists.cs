/*
 * Builds and tears down the dungeon popup's UI from asset-bundle prefabs and handles its entry
 * buttons. InstantiateMenu picks a display by m_nMenu, caches the list containers found inside it
 * in fields, and hands off to grid builders; the Destroy* methods empty those same containers
 * before they are refilled. Reward rows, member cards and member action buttons are cloned and
 * reset to a zero position, unit scale and no rotation under their parent. The enter handlers
 * check play counts against config limits, write the chosen continent, dungeon and difficulty into
 * Config.instance.SelectedPlayCharacter, then start the GameUI "LoadScene" coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ClientCommon;
using ClientCommon.PacketData;
using UnityEngine.UI.Extensions;

public partial class PopupDungeonControl : MonoBehaviour {
	/// <summary>
	/// Fills parentObj with one clickable item cell per story reward, after removing the cells
	/// already there. Destroy is deferred to the end of the frame, so childCount stays fixed while
	/// the loop runs and every old child is reached. The old cells still exist this frame beside
	/// the new ones. Each reward's ItemId must have an entry in Config.instance.ItemList.
	/// </summary>
	private void InstantiateRewardList(Transform parentObj, List<StoryDungeonAvailableReward> reward) {
		if (parentObj.childCount > 0) {
			for (int n = 0; n < parentObj.childCount; n++) {
				Destroy (parentObj.GetChild (n).gameObject);
			}
		}

		for(int i = 0; i < reward.Count; i++) {
			GameObject gmObj = (GameObject)Instantiate (gmObjItemPref);
			RectTransform rctrnfItem = gmObj.GetComponent<RectTransform> ();
			rctrnfItem.SetParent (parentObj);
			rctrnfItem.name = "Item" + reward [i].ItemId;
			// Zero position, unit scale and no rotation are set after SetParent, so the cell sits
			// at the parent's origin whatever transform it kept when it was reparented.
			rctrnfItem.anchoredPosition3D = new Vector3 (0.0f, 0.0f, 0.0f);
			rctrnfItem.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			rctrnfItem.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

			Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);
			// Type 22 builds both sprite names from the ItemId digits. For ItemId 12345 the icon
			// is "item_12340" and the frame is "grd_05", taken from the last digit. Any other type
			// uses the full id for the icon and Grade for the frame, so Grade 3 gives "grd_03".
			if (item.ItemType == 22) {
				rctrnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" +(( item.ItemId) / 10 * 10));
				rctrnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
			} else {
				rctrnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + item.ItemId);
				rctrnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (item.Grade).ToString("D2"));
			}

			// The delegate captures the item local of this iteration, so each cell opens the popup
			// and then fills it with its own item.
			rctrnfItem.GetComponent<Button> ().onClick.AddListener (delegate {
				OpenItemPopup();
				UpdateItemPopup(item);
			});
		}
	}

	/// <summary>
	/// Same as the story overload, for experience dungeon rewards. Only the element type of the
	/// list differs.
	/// </summary>
	private void InstantiateRewardList(Transform parentObj, List<ExpDungeonAvailableReward> reward) {
		if (parentObj.childCount > 0) {
			for (int n = 0; n < parentObj.childCount; n++) {
				Destroy (parentObj.GetChild (n).gameObject);
			}
		}

		for(int i = 0; i < reward.Count; i++) {
			GameObject gmObj = (GameObject)Instantiate (gmObjItemPref);
			RectTransform rctrnfItem = gmObj.GetComponent<RectTransform> ();
			rctrnfItem.SetParent (parentObj);
			rctrnfItem.name = "Item" + reward [i].ItemId;
			rctrnfItem.anchoredPosition3D = new Vector3 (0.0f, 0.0f, 0.0f);
			rctrnfItem.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			rctrnfItem.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

			Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);
			if (item.ItemType == 22) {
				rctrnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" +(( item.ItemId) / 10 * 10));
				rctrnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
			} else {
				rctrnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + item.ItemId);
				rctrnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (item.Grade).ToString("D2"));
			}

			rctrnfItem.GetComponent<Button> ().onClick.AddListener (delegate {
				OpenItemPopup();
				UpdateItemPopup(item);
			});
		}
	}

	/// <summary>
	/// Same as the story overload, for gold dungeon rewards.
	/// </summary>
	private void InstantiateRewardList(Transform parentObj, List<GoldDungeonAvailableReward> reward) {
		if (parentObj.childCount > 0) {
			for (int n = 0; n < parentObj.childCount; n++) {
				Destroy (parentObj.GetChild (n).gameObject);
			}
		}

		for(int i = 0; i < reward.Count; i++) {
			GameObject gmObj = (GameObject)Instantiate (gmObjItemPref);
			RectTransform rctrnfItem = gmObj.GetComponent<RectTransform> ();
			rctrnfItem.SetParent (parentObj);
			rctrnfItem.name = "Item" + reward [i].ItemId;
			rctrnfItem.anchoredPosition3D = new Vector3 (0.0f, 0.0f, 0.0f);
			rctrnfItem.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			rctrnfItem.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

			Item item = Config.instance.ItemList.Find(a => a.ItemId == reward[i].ItemId);
			if (item.ItemType == 22) {
				rctrnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" +(( item.ItemId) / 10 * 10));
				rctrnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (item.ItemId % 10).ToString("00"));
			} else {
				rctrnfItem.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + item.ItemId);
				rctrnfItem.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (item.Grade).ToString("D2"));
			}

			rctrnfItem.GetComponent<Button> ().onClick.AddListener (delegate {
				OpenItemPopup();
				UpdateItemPopup(item);
			});
		}
	}

	/// <summary>
	/// Clones the named prefab for one popup kind, keeps its transform in the matching m_trnfPopup*
	/// field, and stretches it over m_trnfPopup. type must be one of the five cases; otherwise
	/// rctrnf stays null when the shared layout code runs.
	/// </summary>
	private void InstantiatePopupDisplay(PopupType type) {
		RectTransform rctrnf = null;
		switch (type) {
		case PopupType.STORY:
			m_trnfPopupStory = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "PopupStory")).transform;
			rctrnf = m_trnfPopupStory.GetComponent<RectTransform> ();
			rctrnf.name = "PopupStory";
			break;
		case PopupType.DAILY:
			m_trnfPopupDaily = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "PopupDaily")).transform;
			rctrnf = m_trnfPopupDaily.GetComponent<RectTransform> ();
			rctrnf.name = "PopupDaily";
			break;
		case PopupType.PARTY:
			m_trnfPopupParty = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "PopupParty")).transform;
			rctrnf = m_trnfPopupParty.GetComponent<RectTransform> ();
			rctrnf.name = "PopupParty";
			break;
		case PopupType.EXIT:
			m_trnfPopupExit = Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_popupdungeon", "PopupExit")).transform;
			rctrnf = m_trnfPopupExit.GetComponent<RectTransform> ();
			rctrnf.name = "PopupExit";
			break;
		case PopupType.INFO:
			m_trnfPopupItemInfo = Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_popupdungeon", "PopupInfo")).transform;
			rctrnf = m_trnfPopupItemInfo.GetComponent<RectTransform> ();
			rctrnf.name = "PopupInfo";
			break;

		}
		rctrnf.SetParent (m_trnfPopup);
		rctrnf.anchoredPosition3D = new Vector3 (0.0f, 0.0f, 0.0f);
		// Zero offsetMin and offsetMax make the popup's rect match its anchors exactly, filling
		// the parent when the prefab is anchored to stretch.
		rctrnf.offsetMin = new Vector2 (0.0f, 0.0f);
		rctrnf.offsetMax = new Vector2 (0.0f, 0.0f);
		rctrnf.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		rctrnf.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Clones "Display" + m_nMenu for menus 0 to 3, stores it in that menu's field and stretches it
	/// over m_trnfBg. Any other m_nMenu leaves rctrnf null for the layout code after the switch.
	/// </summary>
	private void InstantiateMenuDisplay() {
		RectTransform rctrnf = null;
		switch(m_nMenu) {
		case 0:
			m_trnfStoryDungeon = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Display0")).transform;
			rctrnf = m_trnfStoryDungeon.GetComponent<RectTransform> ();
			break;
		case 1:
			m_trnfDailyDungeon = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Display1")).transform;
			rctrnf = m_trnfDailyDungeon.GetComponent<RectTransform> ();
			break;
		case 2:
			m_trnfPartyDungeon = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Display2")).transform;
			rctrnf = m_trnfPartyDungeon.GetComponent<RectTransform> ();
			break;
		case 3:
			m_trnfSkyDungeon = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Display3")).transform;
			rctrnf = m_trnfSkyDungeon.GetComponent<RectTransform> ();
			break;
		default:
			break;
		}
		rctrnf.SetParent (m_trnfBg);
		rctrnf.name = "Display" + m_nMenu;
		rctrnf.anchoredPosition3D = new Vector3 (0.0f, 0.0f, 0.0f);
		rctrnf.offsetMax = new Vector2 (0.0f, 0.0f);
		rctrnf.offsetMin = new Vector2 (0.0f, 0.0f);
		rctrnf.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		rctrnf.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Opens the tab chosen by m_nMenu. InstantiateMenuDisplay has to run first in each case,
	/// because the Find calls that follow read the transform field it has just assigned.
	/// </summary>
	private void InstantiateMenu() {
		switch (m_nMenu) {
		case 0:
			// Resetting to -1 means no continent is selected until the continent grid sets one.
			m_nSelContId = -1;
			InstantiateMenuDisplay ();
			InitString_StoryDungeon ();
			m_ParentStoryContinent = m_trnfStoryDungeon.Find("Continent/Scroll View/List");
			m_ParentStoryDungeon = m_trnfStoryDungeon.Find("Dungeon/Scroll View/List");
			m_scrollSnapCont = m_trnfStoryDungeon.Find ("Continent/Scroll View").GetComponent <ScrollSnap> ();
			m_scrollSnapDun = m_trnfStoryDungeon.Find ("Dungeon/Scroll View").GetComponent <ScrollSnap> ();
			// The handler is attached to the ScrollSnap of the display cloned just above, so each
			// rebuild subscribes it on a new instance.
			m_scrollSnapDun.onPageChange += DungeonPageChange;
			InstantiateContinentGrid ();
			break;
		case 1:
			InstantiateMenuDisplay ();
			m_ParentDailyDungeon = m_trnfDailyDungeon.Find("Dungeon/Scroll View/List");
			InstantiateDailyDungeonGrid ();
			break;
		case 2:
			InstantiateMenuDisplay ();
			InitString_PartyDungeon ();
			m_ParentPartyDungeon = m_trnfPartyDungeon.Find("Dungeon/Scroll View/List");
			m_ParentPartyList = m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View0/List");
			m_ParentMemberList = m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View1/List");
			CreatePartyDungeonCard ();
			break;
		case 3:
			InstantiateMenuDisplay ();
			InitString_SkyDungeon ();
			m_ParentSkyDungeon = m_trnfSkyDungeon.Find("Dungeon/Scroll View/List");
			// The party and sky tabs write the same party-list and member-list fields, so those
			// fields point into whichever of the two tabs was built last.
			m_ParentPartyList = m_trnfSkyDungeon.Find("Party/ImageBg/Scroll View0/List");
			m_ParentMemberList = m_trnfSkyDungeon.Find("Party/ImageBg/Scroll View1/List");
			CreateSkyDungeonCard ();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Adds one member card under m_ParentMemberList. It uses Card1 with a fight-power line when a
	/// sky dungeon is set and Card0 otherwise. The card name is the accountHeroId as text.
	/// </summary>
	private void instantiateUserCard (PDAccountHero member, bool isLeader = false) {
		RectTransform trnfUserCard;
		if (m_SkyDungeon == null) {
			trnfUserCard = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Card0")).GetComponent<RectTransform> ();
		} else {
			trnfUserCard = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Card1")).GetComponent<RectTransform> ();
		}
		trnfUserCard.SetParent (m_ParentMemberList);
		trnfUserCard.name = member.accountHeroId.ToString();
		trnfUserCard.anchoredPosition3D = new Vector3 (0.0f, 0.0f, 0.0f);
		trnfUserCard.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		trnfUserCard.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

		// The face sprite name pads both ids to two digits. heroId 3 with faceId 12 gives
		// "img_face_03_12".
		trnfUserCard.Find ("PopupBackground/Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupdungeon", "img_face_" + member.heroId.ToString("00") + "_" + member.faceId.ToString("00"));
		trnfUserCard.Find ("PopupBackground/FaceFrame/Text").GetComponent<Text> ().text = member.name;
		trnfUserCard.Find ("PopupBackground/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A07_TXT_088"], member.battlePower);
		if (m_SkyDungeon != null) {
			trnfUserCard.Find ("PopupBackground/Text1").GetComponent<Text> ().text = Config.instance.Dic["A07_TXT_158"] + " " + string.Format(Config.instance.Dic["A07_TXT_153"], member.fp);
		}

		// Sharing the list's ToggleGroup lets only one card in the list be on at a time.
		trnfUserCard.GetComponent<Toggle> ().group = m_ParentMemberList.GetComponent<ToggleGroup> ();

		trnfUserCard.GetComponent<Toggle> ().onValueChanged.AddListener(delegate (bool value) {
			// Toggling the card of the character being played does nothing. For any other card it
			// records the member's id, moves the Party/Popup panel to 240 units right of the
			// card's x, and shows the panel while the toggle is on and hides it when it goes off.
			if (member.accountHeroId != Config.instance.SelectedPlayCharacter.CharacterAccountId) {
				if (m_SkyDungeon == null) {
					m_nSelAccountHeroId = member.accountHeroId;
					RectTransform line = m_trnfPartyDungeon.Find ("Party/Popup").GetComponent<RectTransform> ();
					line.anchoredPosition3D = new Vector3 (trnfUserCard.anchoredPosition3D.x + 240.0f, line.anchoredPosition3D.y, line.anchoredPosition3D.z);
					m_trnfPartyDungeon.Find ("Party/Popup").gameObject.SetActive (value);
				} else {
					m_nSelAccountHeroId = member.accountHeroId;
					RectTransform line = m_trnfSkyDungeon.Find ("Party/Popup").GetComponent<RectTransform> ();
					line.anchoredPosition3D = new Vector3 (trnfUserCard.anchoredPosition3D.x + 240.0f, line.anchoredPosition3D.y, line.anchoredPosition3D.z);
					m_trnfSkyDungeon.Find ("Party/Popup").gameObject.SetActive (value);
				}
			}
		});

		// A leader card shows only the leader badge. Other cards show the ready badge only while
		// partyDungeonReady is true.
		if (isLeader) {
			trnfUserCard.Find ("Leader").gameObject.SetActive (true);
			trnfUserCard.Find ("Leader/Text").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_089"];
		} else {
			trnfUserCard.Find ("Leader").gameObject.SetActive (false);
			trnfUserCard.Find ("Ready").gameObject.SetActive (member.partyDungeonReady);
			trnfUserCard.Find ("Ready/Text").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_090"];
		}
	}

	/// <summary>
	/// Adds one member action button under Party/Popup/Buttons, in the sky tab when m_SkyDungeon is
	/// set and in the party tab otherwise. The captured type tells OnClickMemberCard which action
	/// was pressed. A type outside the three cases keeps the prefab's name and label.
	/// </summary>
	private void InstantiateButton(BUTTONTYPE type) {
		GameObject gmObj = Instantiate (Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Button0"));
		RectTransform rctrnfButton = gmObj.GetComponent<RectTransform> ();
		if (m_SkyDungeon == null) {
			rctrnfButton.SetParent (m_trnfPartyDungeon.Find ("Party/Popup/Buttons"));
		} else {
			rctrnfButton.SetParent (m_trnfSkyDungeon.Find ("Party/Popup/Buttons"));
		}
		rctrnfButton.anchoredPosition3D = new Vector3 (0.0f, 0.0f, 0.0f);
		rctrnfButton.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		rctrnfButton.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

		rctrnfButton.GetComponent<Button> ().onClick.AddListener (delegate{ OnClickMemberCard (type); });
		switch (type) {
		case BUTTONTYPE.INQUIRY:
			rctrnfButton.name = "INQUIRY";
			rctrnfButton.Find ("Text").GetComponent<Text> ().text = Config.instance.Dic ["A07_BTN_099"];
			break;
		case BUTTONTYPE.BANISH:
			rctrnfButton.name = "BANISH";
			rctrnfButton.Find ("Text").GetComponent<Text> ().text = Config.instance.Dic ["A07_BTN_100"];
			break;
		case BUTTONTYPE.APPOINT_MASTER:
			rctrnfButton.name = "APPOINT_MASTER";
			rctrnfButton.Find ("Text").GetComponent<Text> ().text = Config.instance.Dic ["A07_BTN_101"];
			break;
		}
	}

	private void InstantiateParty() {
		//파티 목록 생성
		for (int i = 0; i < Config.instance.CursedDock.CursedDockDungeonParty.Count; i++) {
			CreatePartyList (Config.instance.CursedDock.CursedDockDungeonParty[i]);
		}
	}

	/// <summary>
	/// Empties the continent scroll list and the matching Continent/Pages children. Both are
	/// deferred destroys, so the removed objects stay in the hierarchy until the end of the frame.
	/// </summary>
	private void DestroyContinentGrid() {
		if (m_ParentStoryContinent.childCount > 0) {
			for (int n = 0; n < m_ParentStoryContinent.childCount; n++) {
				Destroy (m_ParentStoryContinent.GetChild (n).gameObject);
			}
		}

		if (m_trnfStoryDungeon.Find ("Continent/Pages").childCount > 0) {
			for (int n = 0; n < m_trnfStoryDungeon.Find ("Continent/Pages").childCount; n++) {
				Destroy (m_trnfStoryDungeon.Find ("Continent/Pages").GetChild (n).gameObject);
			}
		}
	}

	private void DestroyStoryDungeonGrid() {
		if(m_ParentStoryDungeon.childCount > 0 ) {
			for(int n = 0; n < m_ParentStoryDungeon.childCount; n++ ) {
				Destroy(m_ParentStoryDungeon.GetChild(n).gameObject);
			}
		}

		// Pages is looked up again at every step. The childCount test inside the loop holds
		// whenever the loop body runs.
		for (int n = 0; n < m_trnfStoryDungeon.Find ("Dungeon/Pages").childCount; n++) {
			if (m_trnfStoryDungeon.Find ("Dungeon/Pages").childCount > 0) {
				Destroy (m_trnfStoryDungeon.Find ("Dungeon/Pages").GetChild (n).gameObject);
			}
		}
	}

	private void DestroyDailyDungeonGrid() {
		if(m_ParentDailyDungeon.childCount > 0 ) {
			for(int n = 0; n < m_ParentDailyDungeon.childCount; n++ ) {
				Destroy(m_ParentDailyDungeon.GetChild(n).gameObject);
			}
		}
	}

	private void DestroyPartyDungeonGrid() {
		if(m_ParentPartyDungeon.childCount > 0 ) {
			for(int n = 0; n < m_ParentPartyDungeon.childCount; n++ ) {
				Destroy(m_ParentPartyDungeon.GetChild(n).gameObject);
			}
		}
	}

	private void DestroySkyDungeonGrid() {
		if(m_ParentSkyDungeon.childCount > 0 ) {
			for(int n = 0; n < m_ParentSkyDungeon.childCount; n++ ) {
				Destroy(m_ParentSkyDungeon.GetChild(n).gameObject);
			}
		}
	}

	/// <summary>
	/// Enters the selected story dungeon. m_nSelContId and m_nStoryDungeonId must match entries in
	/// ContinentList. Below StoryDungeonEnterCount entry is free. The next three counts need an
	/// item named by StoryDungeonAdditionalEnterList, looked up by difficulty and turn playcount -
	/// 2. Anything beyond that shows a limit toast.
	/// </summary>
	private void OnClickEnterStoryDungeon(int playcount) {
		StoryDungeon storyDungeon = Config.instance.ContinentList.Find (a => a.ContinentId == m_nSelContId).StoryDungeonList.Find (a => a.StoryDungeonId == m_nStoryDungeonId);
		if (playcount < Config.instance.GameConfig.StoryDungeonEnterCount) {
			Town town = FindObjectOfType<Town> ();
			Config.instance.SelectedPlayCharacter.ContinentId = m_nSelContId;
			Config.instance.SelectedPlayCharacter.StoryDungeonId = storyDungeon.StoryDungeonId;
			Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel = m_nDifficulty;
			m_GameUI.StartCoroutine ("LoadScene", storyDungeon.SceneName);
		} else if ((playcount - 3) < Config.instance.GameConfig.StoryDungeonEnterCount) {
				StoryDungeonAdditionalEnter additionalEnter = Config.instance.StoryDungeonAdditionalEnterList.Find (match => (match.Difficulty == m_nDifficulty) && (match.Turn == (playcount - 2)));
				int itemCount = Config.instance.SelectedPlayCharacter.GetItemCount (additionalEnter.ItemId);
				// Only the presence of the item is checked before the scene is loaded.
				if (itemCount > 0) {
					Town town = FindObjectOfType<Town> ();
					Config.instance.SelectedPlayCharacter.ContinentId = m_nSelContId;
					Config.instance.SelectedPlayCharacter.StoryDungeonId = storyDungeon.StoryDungeonId;
					Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel = m_nDifficulty;
					m_GameUI.StartCoroutine ("LoadScene", storyDungeon.SceneName);
				} else {
					m_GameUI.DisplayToastMessage (Config.instance.Dic ["A07_TXT_139"], 0, ToastPosition.Center);
				}
		} else {
			m_GameUI.DisplayToastMessage (Config.instance.Dic ["A07_TXT_017"], 0, ToastPosition.Center);
		}
	}

	/// <summary>
	/// The limit comes from the first ExpDungeonList entry. The scene name passed to LoadScene is
	/// fixed.
	/// </summary>
	void OnClickEnterExpDungeon(int playcount) {
		if (playcount < Config.instance.ExpDungeonList [0].EnterCount) {
			m_GameUI.StartCoroutine ("LoadScene", "a01_pvp_01");
		} else {
			m_GameUI.DisplayToastMessage (Config.instance.Dic ["A07_TXT_017"], 0, ToastPosition.Center);
		}
	}

	/// <summary>
	/// The limit comes from the first GoldDungeonList entry. The scene name passed to LoadScene is
	/// fixed.
	/// </summary>
	void OnClickEnterGoldDungeon(int playcount) {
		if (playcount < Config.instance.GoldDungeonList [0].EnterCount) {
			m_GameUI.StartCoroutine ("LoadScene", "GoldDungeon");
		} else {
			m_GameUI.DisplayToastMessage (Config.instance.Dic ["A07_TXT_017"], 0, ToastPosition.Center);
		}
	}

	/// <summary>
	/// Sets the two party tab buttons to one of three states. If the quest requirement is not met
	/// or the play count is used up, both are disabled and both overlay images are shown. If
	/// partyCount is 0, only Button1 is usable. Otherwise both are usable. Each disabled button
	/// also shows its Image child.
	/// </summary>
	void SetPartyButtonActivation(int enterCount, int partyCount, int playCount, int requiredMainQuestId) {
		if(Config.instance.SelectedPlayCharacter.MainQuestId < requiredMainQuestId || playCount >= enterCount) {
			// Only Button.enabled is turned off here, not the GameObject, so the button stays
			// visible under its overlay image.
			m_trnfPartyDungeon.Find ("Party/Buttons/Button0/Image").gameObject.SetActive (true);
			m_trnfPartyDungeon.Find ("Party/Buttons/Button0").GetComponent<Button> ().enabled = false;
			m_trnfPartyDungeon.Find ("Party/Buttons/Button1/Image").gameObject.SetActive (true);
			m_trnfPartyDungeon.Find ("Party/Buttons/Button1").GetComponent<Button> ().enabled = false;
		} else {
			if(partyCount == 0) {
				m_trnfPartyDungeon.Find ("Party/Buttons/Button0/Image").gameObject.SetActive (true);
				m_trnfPartyDungeon.Find ("Party/Buttons/Button0").GetComponent<Button> ().enabled = false;
				m_trnfPartyDungeon.Find ("Party/Buttons/Button1/Image").gameObject.SetActive (false);
				m_trnfPartyDungeon.Find ("Party/Buttons/Button1").GetComponent<Button> ().enabled = true;
			} else {
				m_trnfPartyDungeon.Find ("Party/Buttons/Button0/Image").gameObject.SetActive (false);
				m_trnfPartyDungeon.Find ("Party/Buttons/Button0").GetComponent<Button> ().enabled = true;
				m_trnfPartyDungeon.Find ("Party/Buttons/Button1/Image").gameObject.SetActive (false);
				m_trnfPartyDungeon.Find ("Party/Buttons/Button1").GetComponent<Button> ().enabled = true;
			}
		}
	}
}
