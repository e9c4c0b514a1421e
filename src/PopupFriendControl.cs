/*
 * Drives a three-tab friend popup whose data comes from server replies: tab 0 shows entries of
 * Type 1, tab 1 shows Type 3 and tab 2 shows Type 2, five cards to a page in a snapping scroll
 * view. Requests go out through the public events. The Update* methods take the replies, merge
 * them into m_FriendList, grow the shared card pool and redraw the open tab. Tapping a card
 * records it in m_nSelectedNameCard and opens a floating menu whose actions lead to an alert, a
 * whisper or a character inquiry. The add-by-name, recommend and alert popups are instantiated on
 * first use, kept under this object and found again by name. Awake must run before any public
 * method, because every later step relies on the transforms and prefabs it caches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System;
using System.Collections.Generic;

public class PopupFriendControl : MonoBehaviour {
	private Transform m_trnfBg;

	/// <summary>
	/// Pages of the scroll content in child order. Card i lives on page i / 5 as child i % 5, so
	/// card 7 sits on page 1, slot 2.
	/// </summary>
	private List<Transform> m_trnfPageList = new List<Transform>();
	/// <summary>
	/// Page last reported by the scroll snap. SelectNameCard uses it to find the tapped card, and
	/// InitDisplay uses it to decide whether to scroll back to page 0.
	/// </summary>
	private int m_nNowPage;

	private Transform m_trnfFriendMenu;

	private Transform m_trnfDisplay;
	/// <summary>
	/// Open tab, 0 to 2. Only OnChangeLeftToggleValue sets it, so it stays 0 until a tab toggle
	/// fires.
	/// </summary>
	private int m_nDisplayIndex;

	/// <summary>
	/// Number of card objects created so far. It equals the largest count of any single type and
	/// never drops, so all three tabs share one pool.
	/// </summary>
	private int m_nNameCardCount;
	/// <summary>
	/// Every entry of all three types, sorted by RegTime after each merge.
	/// </summary>
	private List<Friend> m_FriendList = new List<Friend>();
	/// <summary>
	/// Entries of the open tab's type, rebuilt by ChangeDisplay. Card i shows entry i, and
	/// m_nSelectedNameCard indexes into this list.
	/// </summary>
	private List<Friend> m_NowFriendList = new List<Friend>();

	/// <summary>
	/// Set once the card pool exists. Until then, ChangeDisplay requests the list instead of
	/// drawing.
	/// </summary>
	private bool m_bCreateNameCardList;
	private GameObject m_objFriendCard;

	/// <summary>
	/// Index into m_NowFriendList of the card whose menu is open, or -1 after each redraw. Menu and
	/// alert actions read m_NowFriendList at this index.
	/// </summary>
	private int m_nSelectedNameCard = -1;
	private UnityEngine.UI.Extensions.ScrollSnap m_scrollSnap;

	private bool m_bCreateAddFriend;

	private bool m_bCreateRecommendFriend;
	private List<Friend> m_recommendFriendList = new List<Friend>();
	/// <summary>
	/// AccountHeroIds of the ticked recommend rows. Each row's toggle listener adds or removes its
	/// id, and the confirm button sends the list as an array.
	/// </summary>
	private List<int> m_nSelectedRecommendFriendList = new List<int>();
	/// <summary>
	/// Number of recommend rows instantiated so far. Rows are reused on later opens, so this count
	/// only grows.
	/// </summary>
	private int m_nRecommendFriendSlotCount;

	private bool m_bCreateAlert;
	/// <summary>
	/// AccountHeroId of the selected card. UpdateFriendAdd reads it back to drop that entry from
	/// its old type, then resets it to 0.
	/// </summary>
	private int m_nAccountHeroId;
	/// <summary>
	/// Name typed in the add popup. It is kept until UpdateFriendAddToName uses it to drop the
	/// older entry and to build its toast.
	/// </summary>
	private string m_sAddFriendName = string.Empty;

	private GameObject m_objRecommendFriend;

	// 메시지
	public delegate void SendFriendListDelegate();
	/// <summary>
	/// Raised when a tab must be drawn before the card pool exists; the reply is expected through
	/// UpdateFriendList.
	/// </summary>
	public event SendFriendListDelegate SendFriendListEvent;

	public delegate void SendFriendRecommendListDelegate();
	public event SendFriendRecommendListDelegate SendFriendRecommendListEvent;

	public delegate void SendFriendAddDelegate(int nAccountHeroId, int nType);
	/// <summary>
	/// nType is the target type, 1 to 3, to which the selected account is moved.
	/// </summary>
	public event SendFriendAddDelegate SendFriendAddEvent;

	public delegate void SendFriendAddRecommendDelegate(int[] nAccountHeroIdArr);
	public event SendFriendAddRecommendDelegate SendFriendAddRecommendEvent;

	public delegate void SendFriendAddToNameDelegate(string sName, int nType);
	public event SendFriendAddToNameDelegate SendFriendAddToNameEvent;

	public delegate void SendFriendDeleteDelegate(int accountHeroId);
	public event SendFriendDeleteDelegate SendFriendDeleteEvent;

	public delegate void InquiryFriendDelegate(int nAccountHeroId);
	public event InquiryFriendDelegate InquiryFriendEvent;

	public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
	public event ToastingDelegate ToastingEvent;

	public delegate void PlaySoundDelegate(string sSound);
	/// <summary>
	/// Receives a sound key: BTN for buttons and card taps, CHK for recommend row toggles.
	/// </summary>
	public event PlaySoundDelegate PlaySound;

	public delegate void GoWhisperDelegate(string sName);
	public event GoWhisperDelegate GoWhisperEvent;

	//------------------------------------------------------------------------------
	// Monobehavior 메소드
	//------------------------------------------------------------------------------
	void Awake() {
		// Order matters here. Transforms must be cached before components, strings, toggles and
		// buttons look them up, and the page-change hook is in place before any tab is drawn.
		InitResource();
		InitTransform();
		InitComponent();
		InitString();
		InitToggle();
		InitButton();
	}

	// 초기화
	private void InitResource() {
		// Both prefabs are loaded once here; one is instantiated per card, the other per recommend
		// row.
		m_objFriendCard = Config.instance.LoadBundleAsset<GameObject>("gui_friend", "FriendItem");
		m_objRecommendFriend = Config.instance.LoadBundleAsset<GameObject>("gui_friend", "RecommendFriendItem");
	}

	private void InitTransform() {
		m_trnfBg = transform.Find("PopupBackground");
		m_trnfDisplay = m_trnfBg.Find("Display");
		m_trnfFriendMenu = m_trnfBg.Find("FriendMenu");

		// Every child already under the content counts as a page. Cards are later parented to
		// these pages, so the page count limits how many cards can be placed.
		Transform contentTranform = m_trnfDisplay.Find("ScrollView/Viewport/Content");
		m_trnfPageList.Clear();
		for(int i=0; i<contentTranform.childCount; i++) {
			m_trnfPageList.Add(contentTranform.GetChild(i));
		}
	}

	private void InitComponent() {
		m_scrollSnap = m_trnfDisplay.Find("ScrollView").GetComponent<UnityEngine.UI.Extensions.ScrollSnap>();
		// Keeps m_nNowPage and the page dots in step with swipes.
		m_scrollSnap.onPageChange += OnSettingScrollSnap;
	}

	private void InitString() {
		m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A16_NAME_001"];

		m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_001"];
		m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_002"];
		m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_003"];

		m_trnfBg.Find("FriendMenu/ButtonMenuItem0/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_006"];
		m_trnfBg.Find("FriendMenu/ButtonMenuItem1/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_007"];
		m_trnfBg.Find("FriendMenu/ButtonMenuItem2/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_008"];
		m_trnfBg.Find("FriendMenu/ButtonMenuItem3/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_016"];
		m_trnfBg.Find("FriendMenu/ButtonMenuItem4/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_009"];
		m_trnfBg.Find("FriendMenu/ButtonMenuItem5/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_010"];

		m_trnfBg.Find("Buttons/ButtonRecommend/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_004"];
		m_trnfBg.Find("Buttons/ButtonAdd/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_005"];
		m_trnfBg.Find("Buttons/ButtonEnemy/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_018"];
		m_trnfBg.Find("Buttons/ButtonBlock/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_024"];
	}

	private void InitToggle() {
		Transform trnfToggles = m_trnfBg.Find("Toggles");

		// Each toggle's listeners are cleared before adding, so handlers cannot stack. Turning a
		// tab on restyles its label and redraws; turning it off only restyles.
		trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
			if (value) {
				OnChangeLeftToggleValue(0);
			}
			else {
				OffChangeLeftToggleValue(0);
			}
		});

		trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
			if (value) {
				OnChangeLeftToggleValue(1);
			}
			else {
				OffChangeLeftToggleValue(1);
			}
		});

		trnfToggles.Find("Toggle2").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		trnfToggles.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
			if (value) {
				OnChangeLeftToggleValue(2);
			}
			else {
				OffChangeLeftToggleValue(2);
			}
		});

		// Type 1 attaches the button sound and replaces any EventTrigger entries the toggle
		// already had.
		InsertSoundEvent(trnfToggles.Find("Toggle0"), 1);
		InsertSoundEvent(trnfToggles.Find("Toggle1"), 1);
		InsertSoundEvent(trnfToggles.Find("Toggle2"), 1);
	}

	private void InitButton() {
		Transform trnfButtons = m_trnfBg.Find("Buttons");

		// Each bottom button opens the add popup for its own type: Add uses Type 1, Enemy uses
		// Type 3 and Block uses Type 2. Which button is visible depends on the open tab.
		trnfButtons.Find("ButtonAdd").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfButtons.Find("ButtonAdd").GetComponent<Button>().onClick.AddListener(() => {
			OpenAddFriendPopup(1);
			CloseMenu();
		});

		trnfButtons.Find("ButtonEnemy").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfButtons.Find("ButtonEnemy").GetComponent<Button>().onClick.AddListener(() => {
			OpenAddFriendPopup(3);
			CloseMenu();
		});

		trnfButtons.Find("ButtonBlock").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfButtons.Find("ButtonBlock").GetComponent<Button>().onClick.AddListener(() => {
			OpenAddFriendPopup(2);
			CloseMenu();
		});

		trnfButtons.Find("ButtonRecommend").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfButtons.Find("ButtonRecommend").GetComponent<Button>().onClick.AddListener(() => {
			SendFriendRecommendList();
			CloseMenu();
		});

		InsertSoundEvent(trnfButtons.Find("ButtonAdd"), 1);
		InsertSoundEvent(trnfButtons.Find("ButtonEnemy"), 1);
		InsertSoundEvent(trnfButtons.Find("ButtonBlock"), 1);
		InsertSoundEvent(trnfButtons.Find("ButtonRecommend"), 1);


		// Every menu item acts on m_NowFriendList[m_nSelectedNameCard], so it relies on a card
		// having been selected since the last redraw.
		m_trnfBg.Find("FriendMenu/ButtonMenuItem0").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("FriendMenu/ButtonMenuItem0").GetComponent<Button>().onClick.AddListener(() => {
			InquiryFriend();
			CloseMenu();
		});

		m_trnfBg.Find("FriendMenu/ButtonMenuItem1").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("FriendMenu/ButtonMenuItem1").GetComponent<Button>().onClick.AddListener(() => {
			// Alert type 0 is the confirmation for removing the selected entry.
			OpenAlertPopup(0);
			CloseMenu();
		});

		m_trnfBg.Find("FriendMenu/ButtonMenuItem2").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("FriendMenu/ButtonMenuItem2").GetComponent<Button>().onClick.AddListener(() => {
			// Unlike the other items, the whisper item leaves the menu open.
			GoWhisperEvent(m_NowFriendList[m_nSelectedNameCard].Name);
		});

		m_trnfBg.Find("FriendMenu/ButtonMenuItem3").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("FriendMenu/ButtonMenuItem3").GetComponent<Button>().onClick.AddListener(() => {
			// The cap is checked against all Type 1 entries in m_FriendList, not just the open
			// tab. At the cap, a toast replaces the alert.
			if(m_FriendList.FindAll(delegate(Friend friend) { return friend.Type == 1; }).Count < Config.instance.GameConfig.MaxFriendCount)
				OpenAlertPopup(1);
			else
				ToastingEvent(string.Format(Config.instance.Dic["A16_TXT_038"], Config.instance.Dic["A16_TXT_053"]), 1, ToastPosition.Center);

			CloseMenu();
		});

		m_trnfBg.Find("FriendMenu/ButtonMenuItem4").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("FriendMenu/ButtonMenuItem4").GetComponent<Button>().onClick.AddListener(() => {
			// Same rule for Type 3, checked against MaxEnemyFriendCount.
			if(m_FriendList.FindAll(delegate(Friend friend) { return friend.Type == 3; }).Count < Config.instance.GameConfig.MaxEnemyFriendCount)
				OpenAlertPopup(3);
			else
				ToastingEvent(string.Format(Config.instance.Dic["A16_TXT_038"], Config.instance.Dic["A16_TXT_054"]), 1, ToastPosition.Center);

			CloseMenu();
		});

		m_trnfBg.Find("FriendMenu/ButtonMenuItem5").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("FriendMenu/ButtonMenuItem5").GetComponent<Button>().onClick.AddListener(() => {
			// Same rule for Type 2, checked against MaxBlockFriendCount.
			if(m_FriendList.FindAll(delegate(Friend friend) { return friend.Type == 2; }).Count < Config.instance.GameConfig.MaxBlockFriendCount)
				OpenAlertPopup(2);
			else
				ToastingEvent(string.Format(Config.instance.Dic["A16_TXT_038"], Config.instance.Dic["A16_TXT_055"]), 1, ToastPosition.Center);

			CloseMenu();
		});

		InsertSoundEvent(m_trnfBg.Find("FriendMenu/ButtonMenuItem0"), 1);
		InsertSoundEvent(m_trnfBg.Find("FriendMenu/ButtonMenuItem1"), 1);
		InsertSoundEvent(m_trnfBg.Find("FriendMenu/ButtonMenuItem2"), 1);
		InsertSoundEvent(m_trnfBg.Find("FriendMenu/ButtonMenuItem3"), 1);
		InsertSoundEvent(m_trnfBg.Find("FriendMenu/ButtonMenuItem4"), 1);
		InsertSoundEvent(m_trnfBg.Find("FriendMenu/ButtonMenuItem5"), 1);
	}

	//------------------------------------------------------------------------------
	// Public 메소드
	//------------------------------------------------------------------------------
	public void EntryAction() {
		// Opening the popup selects tab 0. If that toggle is already on, Unity's Toggle raises no
		// onValueChanged, so this line then triggers neither a redraw nor a request.
		m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
	}

	/// <summary>
	/// Replaces the whole list with the reply and sorts it by RegTime. Cards are created and the
	/// open tab drawn only on the first reply; later calls update the data without redrawing.
	/// </summary>
	public void UpdateFriendList(Friend[] friends) {
		m_FriendList.Clear();
		for (int i = 0; i < friends.Length; i++) {
			m_FriendList.Add(friends[i]);
		}

		m_FriendList.Sort(delegate(Friend friend1, Friend friend2) {
			return friend1.RegTime.CompareTo(friend2.RegTime);
		});

		Debug.Log("친구, 적대, 차단이 모두 " + m_FriendList.Count + "명 있습니다");
		if (!m_bCreateNameCardList) {
			// CreateNameCardList sets m_bCreateNameCardList, so the ChangeDisplay call that
			// follows draws instead of requesting again.
			CreateNameCardList();
			ChangeDisplay(m_nDisplayIndex);
		}
	}

	/// <summary>
	/// Replaces the recommend list and opens the popup at once, so every reply to
	/// SendFriendRecommendListEvent shows it.
	/// </summary>
	public void UpdateFriendRecommendList(Friend[] recommendFriends) {
		// 현재 추천 친구 목록을 지우고
		m_recommendFriendList.Clear();

		// 새로 입력받은 추천 친구 추가
		for (int i = 0; i < recommendFriends.Length; i++) {
			m_recommendFriendList.Add(recommendFriends[i]);
		}

		// 추천 친구 팝업창 오픈
		OpenRecommendFrientPopup();
	}

	/// <summary>
	/// Handles the reply to SendFriendAddEvent, where friends holds the full new list of the target
	/// type. friends[0] is read, so the array must not be empty. The moved account is first dropped
	/// from its old type by m_nAccountHeroId. The target type is then replaced wholesale, the pool
	/// grown and the target tab shown.
	/// </summary>
	public void UpdateFriendAdd(Friend[] friends) {
		// 친구 리스트에서 선택했던 친구를 삭제하고
		m_FriendList.Remove(m_FriendList.Find(delegate(Friend friend) {
			return friend.AccountHeroId == m_nAccountHeroId;
		}));

		// 추가된 타입의 리스트를 모두 지운다음
		int nFriendType = friends[0].Type;
		m_FriendList.RemoveAll(delegate(Friend friend) {
			return friend.Type == nFriendType;
		});

		// 추가된 타입의 리스트를 새로 추가하고
		for (int i = 0; i < friends.Length; i++) {
			m_FriendList.Add(friends[i]);
		}
		m_FriendList.Sort(delegate(Friend friend1, Friend friend2) {
			return friend1.RegTime.CompareTo(friend2.RegTime);
		});

		UpdateNameCard();

		// Example: an entry moved to Type 3 maps to tab 1. From tab 0, this turns Toggle1 on, and
		// its listener sets m_nDisplayIndex and redraws; if tab 1 is already open, the redraw
		// happens directly.
		int nDisplayIndex = FriendTypeToDisplayIndex(nFriendType);
		if (nDisplayIndex == m_nDisplayIndex) {
			ChangeDisplay(m_nDisplayIndex);
		}
		else {
			m_trnfBg.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>().isOn = true;
		}

		// Cleared so a later reply cannot remove the same account again.
		m_nAccountHeroId = 0;
	}

	/// <summary>
	/// Reply to a recommend request. Only the added entries arrive, so they are appended with a
	/// toast per name instead of replacing a type. The list is then sorted, the pool grown and the
	/// open tab redrawn.
	/// </summary>
	public void UpdateFriendAddRecommend(Friend[] addedFriends) {
		for (int i = 0; i < addedFriends.Length; i++) {
			m_FriendList.Add(addedFriends[i]);
			ToastingEvent(string.Format(Config.instance.Dic["A16_TXT_039"], addedFriends[i].Name), 1, ToastPosition.Center);
		}
		m_FriendList.Sort(delegate(Friend friend1, Friend friend2) {
			return friend1.RegTime.CompareTo(friend2.RegTime);
		});
		UpdateNameCard();
		ChangeDisplay(m_nDisplayIndex);
	}

	/// <summary>
	/// Reply to an add by name. friends holds the full new list of the target type, and friends[0]
	/// must exist.
	/// </summary>
	public void UpdateFriendAddToName(Friend[] friends) {
		// 친구 리스트에서 새로 추가된 친구와 동일한 이름의 친구를 삭제하고
		int nFriendType = friends[0].Type;
		// Find returns the first entry with the typed name in any type, so at most one earlier
		// entry is dropped. When nothing matches, Remove is given null and removes nothing.
		m_FriendList.Remove(m_FriendList.Find(delegate(Friend friend) {
			return friend.Name == m_sAddFriendName;
		}));

		// 추가된 타입의 리스트를 모두 지운다음
		m_FriendList.RemoveAll(delegate(Friend friend) {
			return friend.Type == nFriendType;
		});

		// 추가된 타입의 리스트를 새로 추가하고
		for (int i = 0; i < friends.Length; i++) {
			m_FriendList.Add(friends[i]);
		}
		m_FriendList.Sort(delegate(Friend friend1, Friend friend2) {
			return friend1.RegTime.CompareTo(friend2.RegTime);
		});

		// The toast shows the typed text and the new type's TypeName taken from the reply.
		ToastingEvent(string.Format(Config.instance.Dic["A16_TXT_035"], m_sAddFriendName, friends[0].TypeName), 1, ToastPosition.Center);

		UpdateNameCard();
		ChangeDisplay(m_nDisplayIndex);
		// Cleared after use so the next reply cannot remove by a stale name.
		m_sAddFriendName = string.Empty;
	}

	/// <summary>
	/// Reply to a delete, where friends lists what remains of the removed entry's type. If it has
	/// entries, the selected entry is dropped and that type replaced; if it is empty, only the
	/// selected entry is dropped. Both paths read m_NowFriendList[m_nSelectedNameCard], so the
	/// selection must still be the one the request was made for.
	/// </summary>
	public void UpdateFriendDelete(Friend[] friends) {
		if(friends.Length > 0) {
			int nFriendType = friends[0].Type;
			m_FriendList.Remove(m_NowFriendList[m_nSelectedNameCard]);
			m_FriendList.RemoveAll(delegate (Friend friend) {
				return friend.Type == nFriendType;
			});

			// 추가된 타입의 리스트를 새로 추가하고
			for(int i=0; i<friends.Length; i++) {
				m_FriendList.Add(friends[i]);
			}
			m_FriendList.Sort(delegate (Friend friend1, Friend friend2) {
				return friend1.RegTime.CompareTo(friend2.RegTime);
			});
		}
		else {
			m_FriendList.Remove(m_NowFriendList[m_nSelectedNameCard]);
		}
		
		// The redraw rebuilds m_NowFriendList and resets the selection to -1.
		ChangeDisplay(m_nDisplayIndex);
	}

	/// <summary>
	/// Called when a name lookup finds no account; it only shows a toast.
	/// </summary>
	public void NotFoundFriendName() {
		ToastingEvent(Config.instance.Dic["A16_TXT_037"], 1, ToastPosition.Center);
	}

	//------------------------------------------------------------------------------
	// 메뉴 메소드
	//------------------------------------------------------------------------------
	private void OnChangeLeftToggleValue(int nDisplayIndex) {
		// The label is restyled first. The tab index is stored before drawing so that later menu
		// and alert logic sees the new tab.
		Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);

		m_nDisplayIndex = nDisplayIndex;
		ChangeDisplay(nDisplayIndex);
	}

	private void OffChangeLeftToggleValue(int nDisplayIndex) {
		Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);
	}

	private void ChangeToggleLabel(Toggle toggle) {
		Text label = toggle.transform.Find("Label").GetComponent<Text>();
		// Selected tabs get size 33, the darker colour and an outline; unselected ones get size
		// 30. resizeTextMaxSize follows fontSize so best-fit text cannot grow past it. The label
		// needs an Outline component.
		if (toggle.isOn == true) {
			label.fontSize = 33;
			label.resizeTextMaxSize = 33;
			label.color = new Color32(109, 60, 30, 255);
			label.GetComponent<Outline>().enabled = true;
		}
		else {
			label.fontSize = 30;
			label.resizeTextMaxSize = 30;
			label.color = new Color32(219, 167, 113, 255);
			label.GetComponent<Outline>().enabled = false;
		}
	}

	/// <summary>
	/// Draws tab nIndex. It filters m_FriendList by the tab's type, shows the matching bottom
	/// button and menu items, fills the first m_NowFriendList.Count cards and hides the rest. It
	/// then resets the selection and page, and hides unused pages. Before the pool exists, it only
	/// raises SendFriendListEvent.
	/// </summary>
	private void ChangeDisplay(int nIndex) {
		if (!m_bCreateNameCardList) {
			SendFriendList();
			return;
		}

		int nHeroType = 0;
		// m_NowFriendList is then replaced by a new list from FindAll. For an index outside 0 to 2
		// it stays empty, so every card is hidden.
		m_NowFriendList.Clear();
		switch (nIndex) {
			case 0:
				m_NowFriendList = m_FriendList.FindAll(delegate (Friend friend){ return friend.Type == 1; });
				m_trnfBg.Find("Buttons/ButtonAdd").gameObject.SetActive(true);
				m_trnfBg.Find("Buttons/ButtonRecommend").gameObject.SetActive(true);
				m_trnfBg.Find("Buttons/ButtonEnemy").gameObject.SetActive(false);
				m_trnfBg.Find("Buttons/ButtonBlock").gameObject.SetActive(false);

				// Menu items 0 and 1 are never toggled here, so they show on every tab. Item 2
				// shows only on tab 0, item 3 only on tab 2, item 5 on tabs 0 and 1, and item 4 on
				// none.
				m_trnfFriendMenu.Find("ButtonMenuItem2").gameObject.SetActive(true);
				m_trnfFriendMenu.Find("ButtonMenuItem3").gameObject.SetActive(false);
				m_trnfFriendMenu.Find("ButtonMenuItem4").gameObject.SetActive(false);
				m_trnfFriendMenu.Find("ButtonMenuItem5").gameObject.SetActive(true);

				nHeroType = 1;
				break;
			case 1:
				m_NowFriendList = m_FriendList.FindAll(delegate (Friend friend) { return friend.Type == 3; });
				m_trnfBg.Find("Buttons/ButtonAdd").gameObject.SetActive(false);
				m_trnfBg.Find("Buttons/ButtonRecommend").gameObject.SetActive(false);
				m_trnfBg.Find("Buttons/ButtonEnemy").gameObject.SetActive(true);
				m_trnfBg.Find("Buttons/ButtonBlock").gameObject.SetActive(false);

				m_trnfFriendMenu.Find("ButtonMenuItem2").gameObject.SetActive(false);
				m_trnfFriendMenu.Find("ButtonMenuItem3").gameObject.SetActive(false);
				m_trnfFriendMenu.Find("ButtonMenuItem4").gameObject.SetActive(false);
				m_trnfFriendMenu.Find("ButtonMenuItem5").gameObject.SetActive(true);

				nHeroType = 3;
				break;
			case 2:
				m_NowFriendList = m_FriendList.FindAll(delegate (Friend friend) { return friend.Type == 2; });
				m_trnfBg.Find("Buttons/ButtonAdd").gameObject.SetActive(false);
				m_trnfBg.Find("Buttons/ButtonRecommend").gameObject.SetActive(false);
				m_trnfBg.Find("Buttons/ButtonEnemy").gameObject.SetActive(false);
				m_trnfBg.Find("Buttons/ButtonBlock").gameObject.SetActive(true);

				m_trnfFriendMenu.Find("ButtonMenuItem2").gameObject.SetActive(false);
				m_trnfFriendMenu.Find("ButtonMenuItem3").gameObject.SetActive(true);
				m_trnfFriendMenu.Find("ButtonMenuItem4").gameObject.SetActive(false);
				m_trnfFriendMenu.Find("ButtonMenuItem5").gameObject.SetActive(false);

				nHeroType = 2;
				break;
		}
		// m_FriendList is already sorted and FindAll keeps that order, so this sort leaves the
		// same RegTime order.
		m_NowFriendList.Sort(delegate(Friend friend1, Friend friend2) {
			return friend1.RegTime.CompareTo(friend2.RegTime);
		});

		// Card i sits on page i / 5, slot i % 5. With 7 entries and a pool of 12, cards 0 to 6 are
		// filled and shown, and cards 7 to 11 are hidden.
		for (int i = 0; i < m_nNameCardCount; i++) {
			if (i < m_NowFriendList.Count) {
				// Copied so the click listener built in AssembleNameCard keeps this card's own
				// index.
				int nCardIndex = i;
				AssembleNameCard(
					m_trnfPageList[i / 5].GetChild(i % 5),
					m_NowFriendList[i],
					nCardIndex,
					nHeroType);
				m_trnfPageList[i / 5].GetChild(i % 5).gameObject.SetActive(true);
			}
			else {
				m_trnfPageList[i / 5].GetChild(i % 5).gameObject.SetActive(false);
			}
		}
		// Runs after the cards are filled, so the menu closes and the scroll resets against the
		// new list.
		InitDisplay();
		CheckPageCount();
	}

	private void InitDisplay() {
		CloseMenu();
		m_nSelectedNameCard = -1;

		// With no entries, swiping is turned off.
		if(m_NowFriendList.Count == 0) {
			m_scrollSnap.enabled = false;
		}
		else {
			m_scrollSnap.enabled = true;
		}

		// Scrolls back only when away from page 0. m_nNowPage itself changes only through
		// OnSettingScrollSnap.
		if(m_nNowPage != 0) {
			m_scrollSnap.ChangePage(0);
		}
	}

	/// <summary>
	/// Shows page i and its dot when the page holds at least one entry. With Count = 12, 12 / 5 =
	/// 2: pages 0 and 1 are full, page 2 holds 12 % 5 = 2 entries and shows, and page 3 onward
	/// hides. With Count = 10, page 2 would be empty (10 % 5 = 0) and hides; with Count = 0, even
	/// page 0 hides. CircleGroup needs one child per page.
	/// </summary>
	private void CheckPageCount() {
		for(int i=0; i<m_trnfPageList.Count; i++) {

			if (m_NowFriendList.Count / 5 >= i) {
				if (m_NowFriendList.Count / 5 == i) {
					if (m_NowFriendList.Count % 5 == 0) {
						m_trnfPageList[i].gameObject.SetActive(false);
						m_trnfDisplay.Find("CircleGroup").GetChild(i).gameObject.SetActive(false);
					}
					else {
						m_trnfPageList[i].gameObject.SetActive(true);
						m_trnfDisplay.Find("CircleGroup").GetChild(i).gameObject.SetActive(true);
					}
				}
				else {
					m_trnfPageList[i].gameObject.SetActive(true);
					m_trnfDisplay.Find("CircleGroup").GetChild(i).gameObject.SetActive(true);
				}
			}
			else {
				m_trnfPageList[i].gameObject.SetActive(false);
				m_trnfDisplay.Find("CircleGroup").GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	//------------------------------------------------------------------------------
	// NameCard 메소드
	//------------------------------------------------------------------------------
	private void CreateNameCardList() {
		// The pool size is the largest count of any one type, so every tab has a card for each of
		// its entries. Example: 7 of Type 1, 3 of Type 2 and 12 of Type 3 give 12 cards over pages
		// 0 to 2.
		int nTypeCardCount = 0;
		for (int i = 1; i <= 3; i++) {
			for (int j = 0; j < m_FriendList.Count; j++) {
				if (m_FriendList[j].Type == i)
					nTypeCardCount++;
			}
			if (m_nNameCardCount < nTypeCardCount) {
				m_nNameCardCount = nTypeCardCount;
			}
			nTypeCardCount = 0;
		}

		for (int i = 0; i < m_nNameCardCount; i++) {
			CreateNameCard(i);
		}
		// Set last; ChangeDisplay uses it to choose between drawing and requesting.
		m_bCreateNameCardList = true;
	}

	private void CreateNameCard(int nCardIndex) {
		// Each card goes on page nCardIndex / 5 and is named by its index. Position, rotation and
		// scale are reset after parenting, so the card sits at its parent's anchor with unit scale
		// and no rotation.
		RectTransform rttrnfNameCard = Instantiate(m_objFriendCard).GetComponent<RectTransform>();
		rttrnfNameCard.transform.SetParent(m_trnfPageList[nCardIndex / 5]);
		rttrnfNameCard.name = "NameCard" + nCardIndex;
		rttrnfNameCard.anchoredPosition3D = Vector3.zero;
		rttrnfNameCard.rotation = Quaternion.Euler(Vector3.zero);
		rttrnfNameCard.localScale = Vector3.one;
	}

	/// <summary>
	/// Fills one card from a Friend. The face sprite name pads both ids to two digits, so
	/// CharacterId 3 with FaceId 12 gives img_face_03_12.
	/// </summary>
	private void AssembleNameCard(Transform trnfCard, Friend friend, int nCardIndex, int nType) {
		// 이미지 변경
		trnfCard.Find("ImageFace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_face_" + friend.CharacterId.ToString("D2") + "_" + friend.FaceId.ToString("D2"));

		// 오른쪽부터 이름, 레벨, 전투력
		trnfCard.Find("ImageFace/ImageFrame/TextName").GetComponent<Text>().text = friend.Name;
		// The shown level adds Tradition * 100, so level 45 with Tradition 2 shows 245.
		trnfCard.Find("ImageFace/ImageFrame/TextLevel").GetComponent<Text>().text = (friend.Level + friend.Tradition * 100).ToString();
		// The #,###,##0 format groups thousands and keeps a single 0 for zero: 1234567 gives
		// 1,234,567.
		trnfCard.Find("ImageFace/ImageFrame/TextBP").GetComponent<Text>().text = string.Format(Config.instance.Dic["A16_TXT_002"], friend.BattlePower.ToString("#,###,##0"));

		// 접속하지 않은 상태
		if(!friend.IsOnline) {
			// Offline cards hide the place text and show the off text and the off overlay.
			trnfCard.Find("ImageFace/ImageFrame/TextPlace").gameObject.SetActive(false);
			trnfCard.Find("ImageFace/ImageFrame/TextOff").gameObject.SetActive(true);
			trnfCard.Find("ImageFace/ImageFrame/TextOff").GetComponent<Text>().text = Config.instance.Dic["A16_TXT_004"];
			trnfCard.Find("ImageFace/ImageOff").gameObject.SetActive(true);
		}
		else {
			// Place text comes from the Location with the same id, and one must exist; its width
			// is limited to 160. Ids 1 to 8 use their own padded icon, so 5 gives ico_location_05.
			// Ids 101 to 103 and 112 share ico_location_101, and 104 to 111 share
			// ico_location_104. Id 0 shows a fixed text with no icon. Any other id leaves the text
			// and icon as this reused card last had them.
			switch (friend.LocationId) {
				case 0:
					trnfCard.Find("ImageFace/ImageFrame/TextPlace").GetComponent<Text>().text = Config.instance.Dic["A16_TXT_056"];
					LimitTextSize(trnfCard.Find("ImageFace/ImageFrame/TextPlace"), 160);
					trnfCard.Find("ImageFace/ImageFrame/TextPlace/ImagePlace").gameObject.SetActive(false);
					break;
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
					trnfCard.Find("ImageFace/ImageFrame/TextPlace").GetComponent<Text>().text = Config.instance.LocationList.Find(delegate(Location location) { return location.LocationId == friend.LocationId; }).Name;
					LimitTextSize(trnfCard.Find("ImageFace/ImageFrame/TextPlace"), 160);
					trnfCard.Find("ImageFace/ImageFrame/TextPlace/ImagePlace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_friend", "ico_location_" + friend.LocationId.ToString("D2"));
					trnfCard.Find("ImageFace/ImageFrame/TextPlace/ImagePlace").gameObject.SetActive(true);
					break;
				case 101:
				case 102:
				case 103:
				case 112:
					trnfCard.Find("ImageFace/ImageFrame/TextPlace").GetComponent<Text>().text = Config.instance.LocationList.Find(delegate(Location location) { return location.LocationId == friend.LocationId; }).Name;
					LimitTextSize(trnfCard.Find("ImageFace/ImageFrame/TextPlace"), 160);
					trnfCard.Find("ImageFace/ImageFrame/TextPlace/ImagePlace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_friend", "ico_location_101");
					trnfCard.Find("ImageFace/ImageFrame/TextPlace/ImagePlace").gameObject.SetActive(true);
					break;
				case 104:
				case 105:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 111:
					trnfCard.Find("ImageFace/ImageFrame/TextPlace").GetComponent<Text>().text = Config.instance.LocationList.Find(delegate(Location location) { return location.LocationId == friend.LocationId; }).Name;
					LimitTextSize(trnfCard.Find("ImageFace/ImageFrame/TextPlace"), 160);
					trnfCard.Find("ImageFace/ImageFrame/TextPlace/ImagePlace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_friend", "ico_location_104");
					trnfCard.Find("ImageFace/ImageFrame/TextPlace/ImagePlace").gameObject.SetActive(true);
					break;
			}
			// Runs for every online case after the switch, so the place text shows and the offline
			// parts hide.
			trnfCard.Find("ImageFace/ImageFrame/TextPlace").gameObject.SetActive(true);
			trnfCard.Find("ImageFace/ImageFrame/TextOff").gameObject.SetActive(false);
			trnfCard.Find("ImageFace/ImageOff").gameObject.SetActive(false);
		}

		// 카드 컨트롤 이벤트 삽입
		trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
		// Listeners are replaced on each fill, so a reused card reports its current index and
		// plays the button sound.
		trnfCard.GetComponent<Button>().onClick.AddListener(() => {
			SelectNameCard(nCardIndex);
			PlaySound("BTN");
		});
	}

	/// <summary>
	/// Grows the pool after the list changes by recomputing the largest per-type count and creating
	/// only the missing cards. Cards are never destroyed, so a shrinking list just leaves more
	/// hidden cards.
	/// </summary>
	private void UpdateNameCard() {
		int nMaxCardCount = 0;
		int nTypeCardCount = 0;

		// 친구 타입, 차단 타입, 적대 타입 순의 반복문
		for (int i = 1; i <= 3; i++) {
			for (int j = 0; j < m_FriendList.Count; j++) {
				if (m_FriendList[j].Type == i)
					nTypeCardCount++;
			}
			if (nMaxCardCount < nTypeCardCount) {
				nMaxCardCount = nTypeCardCount;
			}
			nTypeCardCount = 0;
		}

		if (nMaxCardCount > m_nNameCardCount) {
			// The menu is no card: it leaves the page before cards are added after it.
			m_trnfFriendMenu.SetParent(m_trnfBg);
			// New cards continue the numbering: with 10 cards and a new maximum of 13, cards 10,
			// 11 and 12 are created on page 2.
			for (int i = 0; i < nMaxCardCount - m_nNameCardCount; i++) {
				CreateNameCard(m_nNameCardCount + i);
			}
			m_nNameCardCount = nMaxCardCount;
		}
	}

	private void SelectNameCard(int nCardIndex) {
		// 이미 고른 카드인 경우 카드 메뉴 끄기
		if (m_nSelectedNameCard == nCardIndex) {
			// Tapping the already selected card only shows or hides the menu, without moving it.
			m_trnfFriendMenu.gameObject.SetActive(!m_trnfFriendMenu.gameObject.activeSelf);
			return;
		}

		// The card is taken from the page in m_nNowPage at slot nCardIndex % 5. This matches the
		// card's own page, nCardIndex / 5, when that page is the one shown.
		Transform trnfParentCard = m_trnfPageList[m_nNowPage].GetChild(nCardIndex % 5);

		// 카드 위치에 따라 메뉴 위치 조정
		if (nCardIndex % 5 == 4) {
			// The last slot on a page opens the menu to its left with the right tail; other slots
			// open it to the right. The menu is parented to the card only to apply the -200 or 200
			// offset, then moved under the page. Because SetParent keeps world position by
			// default, the menu stays beside the card without becoming its child.
			m_trnfFriendMenu.Find("ImageTailRight").gameObject.SetActive(true);
			m_trnfFriendMenu.Find("ImageTailLeft").gameObject.SetActive(false);

			m_trnfFriendMenu.SetParent(trnfParentCard);

			m_trnfFriendMenu.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200.0f, 0.0f, 0.0f);
			m_trnfFriendMenu.GetComponent<RectTransform>().rotation = Quaternion.identity;
			m_trnfFriendMenu.GetComponent<RectTransform>().localScale = Vector3.one;

			m_trnfFriendMenu.SetParent(m_trnfPageList[m_nNowPage]);
			m_trnfFriendMenu.gameObject.SetActive(true);
		}
		else {
			m_trnfFriendMenu.Find("ImageTailRight").gameObject.SetActive(false);
			m_trnfFriendMenu.Find("ImageTailLeft").gameObject.SetActive(true);

			m_trnfFriendMenu.SetParent(trnfParentCard);

			m_trnfFriendMenu.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200.0f, 0.0f, 0.0f);
			m_trnfFriendMenu.GetComponent<RectTransform>().rotation = Quaternion.identity;
			m_trnfFriendMenu.GetComponent<RectTransform>().localScale = Vector3.one;

			m_trnfFriendMenu.SetParent(m_trnfPageList[m_nNowPage]);
			m_trnfFriendMenu.gameObject.SetActive(true);
		}

		// Stores the index used by the menu actions and the AccountHeroId that UpdateFriendAdd
		// needs when its reply arrives.
		m_nSelectedNameCard = nCardIndex;
		m_nAccountHeroId = m_NowFriendList[nCardIndex].AccountHeroId;
	}

	private void CloseMenu() {
		m_trnfFriendMenu.gameObject.SetActive(false);
	}
	//------------------------------------------------------------------------------
	// 선택한 친구의 캐릭터 조회
	//------------------------------------------------------------------------------
	private void InquiryFriend() {
		// Only online entries can be inquired; offline ones get a toast instead.
		if(m_NowFriendList[m_nSelectedNameCard].IsOnline) {
			InquiryFriendEvent(m_NowFriendList[m_nSelectedNameCard].AccountHeroId);
		}
		else {
			ToastingEvent(Config.instance.Dic["A16_TXT_050"], 1, ToastPosition.Center);
		}
	}

	//------------------------------------------------------------------------------
	// Event - 페이지 변경
	//------------------------------------------------------------------------------
	private void OnSettingScrollSnap(int nPage) {
		// Repeated pages are ignored. The dot is found by name, so CircleGroup needs a Toggle
		// called Toggle plus each page index.
		if(m_nNowPage != nPage) {
			m_trnfDisplay.Find("CircleGroup/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
			m_nNowPage = nPage;
		}
	}

	//------------------------------------------------------------------------------
	// 문자열 관련
	//------------------------------------------------------------------------------
	private int FriendTypeToDisplayIndex(int nType) {
		// Tab order differs from type numbers: Type 1 is tab 0, Type 3 is tab 1 and Type 2 is tab
		// 2. Unknown types fall back to tab 0.
		int displayIndex = 0;
		switch (nType) {
			case 1:
				displayIndex = 0;
				break;
			case 2:
				displayIndex = 2;
				break;
			case 3:
				displayIndex = 1;
				break;
		}
		return displayIndex;
	}

	private string FriendTypeToTypeName(int nType) {
		// Unknown types give an empty name.
		string typeName = string.Empty;
		switch (nType) {
			case 1:
				typeName = Config.instance.Dic["A16_TXT_053"];
				break;
			case 2:
				typeName = Config.instance.Dic["A16_TXT_055"];
				break;
			case 3:
				typeName = Config.instance.Dic["A16_TXT_054"];
				break;
		}
		return typeName;
	}

	//------------------------------------------------------------------------------
	// 문자열 레이아웃 - 너비 제한
	//------------------------------------------------------------------------------
	private void LimitTextSize(Transform trnfText, int nLimitSize) {
		// Only text wider than the limit gets a LayoutElement capping its preferred width, so
		// short text keeps its natural width. The object needs a Text component.
		if(trnfText.GetComponent<Text>().preferredWidth > nLimitSize) {
			trnfText.gameObject.AddComponent<LayoutElement>();
			trnfText.GetComponent<LayoutElement>().preferredWidth = nLimitSize;
		}
	}

	//------------------------------------------------------------------------------
	// 사운드
	//------------------------------------------------------------------------------
	private void InsertSoundEvent(Transform trnf, int nType) {
		// Builds one PointerClick entry and replaces every trigger on the object with it, so
		// repeated calls still leave exactly one entry. Type 1 plays BTN and type 2 plays CHK; any
		// other type leaves an entry with no listener. The object needs an EventTrigger component.
		EventTrigger.Entry soundEvent = new EventTrigger.Entry();
		soundEvent.callback.RemoveAllListeners();
		soundEvent.eventID = EventTriggerType.PointerClick;
		switch(nType) {
			case 1:
				soundEvent.callback.AddListener(PlayButtonSound);
				break;
			case 2:
				soundEvent.callback.AddListener(PlayToggleSound);
				break;
		}

		trnf.GetComponent<EventTrigger>().triggers.Clear();
		trnf.GetComponent<EventTrigger>().triggers.Add(soundEvent);
	}

	private void PlayButtonSound(BaseEventData data) {
		PlaySound("BTN");
	}

	private void PlayToggleSound(BaseEventData data) {
		PlaySound("CHK");
	}

	//------------------------------------------------------------------------------
	// 친구 추가 팝업
	//------------------------------------------------------------------------------
	private void CreateAddFriendPopup() {
		// Instantiated once and parented to this object under a fixed name, which the open, close
		// and add helpers use with transform.Find. Offsets are zeroed so its rect matches its
		// anchors.
		RectTransform rttrnfPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_friend", "PopupAddFriend").transform).GetComponent<RectTransform>();

		rttrnfPopup.name = "PopupAddFriend";
		rttrnfPopup.SetParent(transform);
		rttrnfPopup.anchoredPosition3D = Vector3.zero;
		rttrnfPopup.localScale = Vector3.one;
		rttrnfPopup.offsetMin = Vector2.zero;
		rttrnfPopup.offsetMax = Vector2.zero;
		m_bCreateAddFriend = true;

		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonClose"), 1);
		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonAdd"), 1);
	}

	private void InitAddFriendPopupString() {
		Transform trnf = transform.Find("PopupAddFriend/PopupBackground");

		trnf.Find("Display/TextUserName").GetComponent<Text>().text = Config.instance.Dic["A16_TXT_011"];
		trnf.Find("ButtonAdd/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_011"];
	}

	private void OpenAddFriendPopup(int nType) {
		// The first open creates the popup and sets its fixed strings. Later opens only retitle it
		// and rebind its buttons.
		if (!m_bCreateAddFriend) {
			CreateAddFriendPopup();
			InitAddFriendPopupString();
		}

		Transform trnf = transform.Find("PopupAddFriend/PopupBackground");
		// Each type from 1 to 3 picks its own title entry; any other type keeps the previous
		// title.
		switch (nType) {
			case 1:
				trnf.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A16_NAME_002"];
				break;
			case 2:
				trnf.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A16_NAME_005"];
				break;
			case 3:
				trnf.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A16_NAME_004"];
				break;
		}

		trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
			CloseAddFriendPopup();
		});

		// Rebound on each open so the Add button sends the type this popup was opened for.
		trnf.Find("ButtonAdd").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonAdd").GetComponent<Button>().onClick.AddListener(() => {
			AddFriend(nType);
		});

		trnf.parent.gameObject.SetActive(true);
	}

	private void CloseAddFriendPopup() {
		Transform trnf = transform.Find("PopupAddFriend/PopupBackground");
		// Closing clears the typed name so the next open starts empty.
		trnf.Find("Display/TextUserName/InputField").GetComponent<InputField>().text = string.Empty;

		trnf.parent.gameObject.SetActive(false);
	}

	private void AddFriend(int nType) {
		Transform trnf = transform.Find("PopupAddFriend/PopupBackground");
		InputField friendName = trnf.Find("Display/TextUserName/InputField").GetComponent<InputField>();

		// The name is stored even when SendFriendAddToName refuses with a toast. It is read only
		// when UpdateFriendAddToName is called.
		SendFriendAddToName(friendName.text, nType);
		m_sAddFriendName = friendName.text;

		CloseAddFriendPopup();
	}

	//------------------------------------------------------------------------------
	// 추천 친구 추가 팝업
	//------------------------------------------------------------------------------
	private void CreateRecommendFriendPopup() {
		RectTransform rttrnfPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_friend", "PopupRecommendFriend").transform).GetComponent<RectTransform>();

		rttrnfPopup.name = "PopupRecommendFriend";
		rttrnfPopup.SetParent(transform);
		rttrnfPopup.anchoredPosition3D = Vector3.zero;
		rttrnfPopup.localScale = Vector3.one;
		rttrnfPopup.offsetMin = Vector2.zero;
		rttrnfPopup.offsetMax = Vector2.zero;
		m_bCreateRecommendFriend = true;

		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonClose"), 1);
		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonAll"), 1);
		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonAdd"), 1);
	}

	private void InitRecommendFriendPopupString() {
		Transform trnf = transform.Find("PopupRecommendFriend/PopupBackground");

		trnf.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A16_NAME_003"];
		trnf.Find("ButtonAll/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_012"];
		trnf.Find("ButtonAdd/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_013"];
	}

	/*
	 * 추천 친구 리스트를 구성하고 팝업창 개방
	 * */
	private void OpenRecommendFrientPopup() {
		// Each open rebuilds the rows from m_recommendFriendList, scrolls back to the top and
		// rebinds the three buttons.
		if (!m_bCreateRecommendFriend) {
			CreateRecommendFriendPopup();
			InitRecommendFriendPopupString();
		}

		Transform trnf = transform.Find("PopupRecommendFriend/PopupBackground");
		Transform trnfContent = trnf.Find("Display/Viewport/Content");
		CreateRecommendFriendList(trnfContent);
		trnf.Find("Display").GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;

		trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
			CloseRecommendFrientPopup();
		});

		trnf.Find("ButtonAll").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonAll").GetComponent<Button>().onClick.AddListener(() => {
			AllSelectionFriend();
		});

		trnf.Find("ButtonAdd").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonAdd").GetComponent<Button>().onClick.AddListener(() => {
			AddRecommendedFriend();
		});

		trnf.parent.gameObject.SetActive(true);
	}

	/*
	 * 추천 친구 추가 창 닫기
	 */
	private void CloseRecommendFrientPopup() {
		Transform trnf = transform.Find("PopupRecommendFriend/PopupBackground");
		Transform trnfContent = trnf.Find("Display/Viewport/Content");
		// The selection is cleared before the toggles go off, so their listeners' Remove calls
		// find nothing. Hidden rows have no listeners at all.
		m_nSelectedRecommendFriendList.Clear();
		for (int i = 0; i < trnfContent.childCount; i++) {
			trnfContent.GetChild(i).Find("Toggle").GetComponent<Toggle>().isOn = false;
		}

		trnf.parent.gameObject.SetActive(false);
	}

	/*
	 * 친구 전체 선택하기
	 */
	private void AllSelectionFriend() {
		Transform trnf = transform.Find("PopupRecommendFriend/PopupBackground");
		Transform trnfContent = trnf.Find("Display/Viewport/Content");

		// Every child row counts, hidden ones included. If any toggle is off, all are turned on;
		// only when all are on are they all turned off. Visible rows' listeners keep
		// m_nSelectedRecommendFriendList in step.
		bool bAllTrueCheck = true;
		for(int i=0; i<trnfContent.childCount; i++) {
			if (!trnfContent.GetChild(i).Find("Toggle").GetComponent<Toggle>().isOn) {
				bAllTrueCheck = false;
				break;
			}
		}

		// 모두 선택해져있으면 모두 선택 해제
		if (bAllTrueCheck) {
			for (int i = 0; i < trnfContent.childCount; i++) {
				trnfContent.GetChild(i).Find("Toggle").GetComponent<Toggle>().isOn = false;
			}
		}
		else {
			for (int i = 0; i < trnfContent.childCount; i++) {
				trnfContent.GetChild(i).Find("Toggle").GetComponent<Toggle>().isOn = true;
			}
		}
	}

	private void AddRecommendedFriend() {
		Transform trnf = transform.Find("PopupRecommendFriend/PopupBackground");

		// With nothing ticked, a toast shows and the popup stays open. Otherwise the request is
		// sent, or refused with a toast, and the popup closes in both cases.
		if(m_nSelectedRecommendFriendList.Count > 0) {
			SendFriendAddRecommend();
			CloseRecommendFrientPopup();
		}
		else {
			ToastingEvent(Config.instance.Dic["A16_TXT_041"], 1, ToastPosition.Center);
		}
	}

	/* 
	 * 추천 친구 리스트 생성
	 * 직업, 닉네임, 레벨
	 */
	private void CreateRecommendFriendList(Transform trnfParent) {
		
		// Rows left from an earlier open are reused for the first entries. Only rows beyond them
		// are created, and old rows past a shorter new list are hidden.
		for (int i = 0; i < m_nRecommendFriendSlotCount; i++) {
			// tmpIndex is copied per iteration so each listener reads its own row's entry.
			int tmpIndex = i;
			if (i >= m_recommendFriendList.Count) {
				trnfParent.GetChild(i).Find("Toggle").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
				trnfParent.GetChild(i).gameObject.SetActive(false);
				continue;
			}
			trnfParent.GetChild(i).gameObject.SetActive(true);
			AssembleRecommendFriend(trnfParent.GetChild(i), i);
			trnfParent.GetChild(i).Find("Toggle").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			trnfParent.GetChild(i).Find("Toggle").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
				if (value) {
					m_nSelectedRecommendFriendList.Add(m_recommendFriendList[tmpIndex].AccountHeroId);
				}
				else {
					m_nSelectedRecommendFriendList.Remove(m_recommendFriendList[tmpIndex].AccountHeroId);
				}
			});
		}

		// Rows beyond the existing pool are instantiated, named by index and given the CHK toggle
		// sound. Reused rows keep the sound they already have.
		for (int i = m_nRecommendFriendSlotCount; i < m_recommendFriendList.Count; i++) {
			int tmpIndex = i;
			RectTransform rttrnfNameCard = Instantiate(m_objRecommendFriend).GetComponent<RectTransform>();
			rttrnfNameCard.name = "RecommendFriendItem" + i;
			rttrnfNameCard.SetParent(trnfParent);
			rttrnfNameCard.anchoredPosition3D = Vector3.zero;
			rttrnfNameCard.localScale = Vector3.one;

			AssembleRecommendFriend(rttrnfNameCard.transform, i);
			rttrnfNameCard.Find("Toggle").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			rttrnfNameCard.Find("Toggle").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
				if (value) {
					m_nSelectedRecommendFriendList.Add(m_recommendFriendList[tmpIndex].AccountHeroId);
				}
				else {
					m_nSelectedRecommendFriendList.Remove(m_recommendFriendList[tmpIndex].AccountHeroId);
				}
			});
			InsertSoundEvent(rttrnfNameCard.Find("Toggle"), 2);

		}
		// The row count only grows. With 6 rows and a reply of 4, rows 4 and 5 are hidden and the
		// count stays 6.
		m_nRecommendFriendSlotCount = Math.Max(m_nRecommendFriendSlotCount, m_recommendFriendList.Count);
	}

	private void AssembleRecommendFriend(Transform trnf, int nIndex) {
		// The job name comes from the DefaultCharacter with the same CharacterId, and one must
		// exist. The level shows Level + Tradition * 100, as on the cards.
		trnf.Find("TextJob").GetComponent<Text>().text = Config.instance.DefaultCharacterList.Find(delegate(DefaultCharacter character) { return character.CharacterId == m_recommendFriendList[nIndex].CharacterId;}).Name;
		trnf.Find("TextName").GetComponent<Text>().text = m_recommendFriendList[nIndex].Name;
		trnf.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A16_TXT_012"],m_recommendFriendList[nIndex].Level + m_recommendFriendList[nIndex].Tradition * 100);
	}

	//------------------------------------------------------------------------------
	// 알림 팝업
	//------------------------------------------------------------------------------
	private void CreateAlertPopup() {
		// Created once under the fixed name PopupAlert, which OpenAlertPopup and CloseAlertPopup
		// look up by name.
		RectTransform rttrnfPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_friend", "PopupAlert")).GetComponent<RectTransform>();

		rttrnfPopup.name = "PopupAlert";
		rttrnfPopup.SetParent(transform);
		rttrnfPopup.anchoredPosition3D = Vector3.zero;
		rttrnfPopup.localScale = Vector3.one;
		rttrnfPopup.offsetMin = Vector2.zero;
		rttrnfPopup.offsetMax = Vector2.zero;
		m_bCreateAlert = true;

		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonClose"), 1);
		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonApply"), 1);
		InsertSoundEvent(rttrnfPopup.Find("PopupBackground/ButtonCancel"), 1);
	}

	private void InitAlertPopupString() {
		Transform trnf = transform.Find("PopupAlert/PopupBackground");

		trnf.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A16_NAME_006"];
		trnf.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_026"];
		trnf.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A16_BTN_027"];
	}

	private void OpenAlertPopup(int nType) {
		if (!m_bCreateAlert) {
			CreateAlertPopup();
			InitAlertPopupString();
		}

		Transform trnf = transform.Find("PopupAlert/PopupBackground");
		Transform trnfDetail = trnf.Find("Display/Text");
		string sFriendTypeName = string.Empty;
		// The open tab's type name fills the first slot of each message. Types 1 to 3 also name
		// the destination type, and type 0 is the removal message.
		switch (m_nDisplayIndex) {
			case 0:
				sFriendTypeName = Config.instance.Dic["A16_TXT_053"];
				break;
			case 1:
				sFriendTypeName = Config.instance.Dic["A16_TXT_054"];
				break;
			case 2:
				sFriendTypeName = Config.instance.Dic["A16_TXT_055"];
				break;
		}
		switch (nType) {
			case 0:
				trnfDetail.GetComponent<Text>().text = string.Format(Config.instance.Dic["A16_TXT_051"], sFriendTypeName);
				break;
			case 1:
				trnfDetail.GetComponent<Text>().text = string.Format(Config.instance.Dic["A16_TXT_052"], sFriendTypeName, Config.instance.Dic["A16_TXT_053"]);
				break;
			case 2:
				trnfDetail.GetComponent<Text>().text = string.Format(Config.instance.Dic["A16_TXT_052"], sFriendTypeName, Config.instance.Dic["A16_TXT_055"]);
				break;
			case 3:
				trnfDetail.GetComponent<Text>().text = string.Format(Config.instance.Dic["A16_TXT_052"], sFriendTypeName, Config.instance.Dic["A16_TXT_054"]);
				break;
		}


		trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
			CloseAlertPopup();
		});

		// Rebound on every open so Apply carries this open's nType.
		trnf.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() => {
			ApplyAlertPopup(nType);
		});

		trnf.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
		trnf.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() => {
			CancelAlertPopup();
		});

		trnf.parent.gameObject.SetActive(true);
	}

	private void CloseAlertPopup() {
		Transform trnf = transform.Find("PopupAlert/PopupBackground");
		trnf.parent.gameObject.SetActive(false);
	}

	private void ApplyAlertPopup(int nType) {
		// Type 0 deletes the selected entry, and types 1 to 3 move it to that type. Both read the
		// selection at apply time, and the popup closes afterwards.
		switch(nType) {
			case 0:
				SendFriendDelete();
				break;
			case 1:
			case 2:
			case 3:
				SendFriendAdd(m_NowFriendList[m_nSelectedNameCard].AccountHeroId, nType);
				break;
			
		}
		CloseAlertPopup();
	}

	private void CancelAlertPopup() {
		CloseAlertPopup();
	}

	//------------------------------------------------------------------------------
	// 네트워크 - 보낼 메소드
	//------------------------------------------------------------------------------
	private void SendFriendList() {
		// The reply arrives through UpdateFriendList.
		SendFriendListEvent();
	}

	private void SendFriendRecommendList() {
		// The reply arrives through UpdateFriendRecommendList, which opens the popup.
		SendFriendRecommendListEvent();
	}

	private void SendFriendAdd(int nAccountHeroId, int nType) {
		SendFriendAddEvent(nAccountHeroId, nType);
	}

	private void SendFriendAddRecommend() {
		// The cap is checked against the open tab's list. The recommend button shows only on tab
		// 0, so this is the Type 1 count.
		if (m_NowFriendList.Count < Config.instance.GameConfig.MaxFriendCount) {
			SendFriendAddRecommendEvent(m_nSelectedRecommendFriendList.ToArray());
		}
		else {
			ToastingEvent(Config.instance.Dic["A16_TXT_040"], 1, ToastPosition.Center);
		}
	}

	/// <summary>
	/// The add buttons appear only on the tab of their own type, so m_NowFriendList here is the
	/// list of nType.
	/// </summary>
	private void SendFriendAddToName(string sName, int nType) {
		int nMaxCount = 0;
		// Resolved first so both refusals below can name the target type.
		string sTargetType = FriendTypeToTypeName(nType);
		switch(nType) {
			case 1:
				nMaxCount = Config.instance.GameConfig.MaxFriendCount;
				break;
			case 2:
				nMaxCount = Config.instance.GameConfig.MaxBlockFriendCount;
				break;
			case 3:
				nMaxCount = Config.instance.GameConfig.MaxEnemyFriendCount;
				break;
		}

		// A name already on the open tab is refused with a toast, and nothing is sent.
		if(m_NowFriendList.Find(delegate(Friend friend) { return friend.Name == sName; }) != null) {
			ToastingEvent(string.Format(Config.instance.Dic["A16_TXT_036"], sName, sTargetType), 1, ToastPosition.Center);
			return;
		}

		// Sends only while the tab is below its cap. Example: with MaxFriendCount 50 and 50
		// entries on tab 0, the full toast shows instead.
		if (nMaxCount > m_NowFriendList.Count) {
			SendFriendAddToNameEvent(sName, nType);
		}
		else {
			ToastingEvent(string.Format(Config.instance.Dic["A16_TXT_038"], sTargetType), 1, ToastPosition.Center);
		}
	}

	/// <summary>
	/// Sends the selected entry's AccountHeroId; the reply comes back through UpdateFriendDelete.
	/// </summary>
	private void SendFriendDelete() {
		SendFriendDeleteEvent(m_NowFriendList[m_nSelectedNameCard].AccountHeroId);
	}
}
