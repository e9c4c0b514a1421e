/*
 * Builds and wires the dungeon popup's UI from Config data. Party-popup texts come from the
 * Config.instance.Dic string table, and its toggles, buttons and number pad are hooked to handlers
 * that set flags or forward the pressed transform. Continent cards are laid out five per grid.
 * Selecting a continent sets m_nSelContId and rebuilds the story-dungeon grids, four cards per
 * grid, with one page toggle per grid once there are two or more. A single daily grid holds the
 * exp and gold cards. InitParameter must run before the continent cards are made, because the
 * first card's auto-selection compares against m_nSelContId.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public partial class PopupDungeonControl : MonoBehaviour
{
	// 파티편성 Popup 문자열 초기화
	private void InitString_PopupParty()
	{
		// Each label is filled by looking up a key in Config.instance.Dic, so a renamed child path
		// or a missing key stops this method partway through.
		m_trnfPopupParty.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_NAME_034"];
		m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text0/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_106"];
		m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text0/Text1").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_108"];
		m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text1/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_107"];
		m_trnfPopupParty.Find("PopupBackground/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_085"];

		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_110"];
		// Digit labels 1 to 9 take consecutive keys: i = 1 builds "A07_BTN_0" + "86" =
		// "A07_BTN_086", and i = 9 builds "A07_BTN_094". Digit 0 and OK are set separately below
		// with 095 and 096.
		for (int i = 1; i < 10; i++)
			m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + i + "/Text").GetComponent<Text>().text
				= Config.instance.Dic["A07_BTN_0" + (85 + i).ToString("00")];
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_095"];
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_096"];

		// 파티 편성 텍스트 보물,전투 버튼  Event
		m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text0/Input Field").GetComponent<Button>().onClick.AddListener(OpenNumberPadPopup);
		// The two toggles only record their state in fields. Their starting values come from
		// InitParameter, not from reading the toggles here.
		m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text0/Toggle").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			m_bGetBattlePower = value;
		});

		m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text1/Toggle").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			m_bGetAutoStart = value;
		});
		// 번호패드 여닫기 Event
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseNumberPadPopup);
		// 파티편성 popup CreatePartyBtn
		m_trnfPopupParty.Find("PopupBackground/Button").GetComponent<Button>().onClick.AddListener(() =>
		{
			// A running party-list refresh coroutine is stopped and its handle cleared before
			// party creation, so the two do not run at the same time. The null check keeps
			// StopCoroutine from being called when nothing is running.
			if(m_RefreshPartyList != null)
			{
				StopCoroutine(m_RefreshPartyList);
				m_RefreshPartyList = null;
			}
			OnClickCreateParty();
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button0").GetComponent<Button>().onClick.AddListener(() =>
		{
			// Every digit, Del and OK button forwards its own transform to the shared
			// OnClickDialNumber. That method tells the keys apart from the transform, which the
			// lambda looks up again at click time.
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button0"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button1").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button1"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button2").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button2"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button3").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button3"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button4").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button4"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button5").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button5"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button6").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button6"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button7").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button7"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button8").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button8"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button9").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button9"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel"));
		});
		m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk").GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClickDialNumber(m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk"));
		});
		// 파티편성 popup CloseBtn
		m_trnfPopupParty.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePartyPopup);
	}

	// 멤버 변수 초기화
	private void InitParameter()
	{
		// Resets the selection and input state to its defaults. m_nSelContId = -1 matters because
		// it matches no continent, so the first continent card switched on always counts as a
		// change and builds its dungeon grid.
		m_bClosePopup = false;
		m_nMenu = -1;
		m_nDifficulty = 0;
		m_nSelContId = -1;
		m_bGetBattlePower = true;
		m_bGetAutoStart = true;
		// The battle-power input starts as the text "0", not as an empty string.
		m_sInputBattlePower = "0";
		m_nSelAccountHeroId = -1;
	}

	// 버튼 관련 초기화
	private void InitButton()
	{
		// 메뉴 버튼
		m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			// The handler runs on every value change, both on and off, and passes the toggle
			// itself instead of the bool. OnValueChangedMenuToggle must therefore read isOn
			// itself.
			OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle0").GetComponent<Toggle>());
		});
		m_trnfToggle.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle1").GetComponent<Toggle>());
		});
		m_trnfToggle.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle2").GetComponent<Toggle>());
		});
		m_trnfToggle.Find("Toggle3").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle3").GetComponent<Toggle>());
		});
	}

	// 토글 생성
	private void InstantiateToggle(int idx, Transform parentObj)
	{
		// Every page toggle is cloned from the same "Toggle0" prefab and then renamed by index.
		var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Toggle0"));
		var go_rect = go.GetComponent<RectTransform>();
		go_rect.SetParent(parentObj);
		go_rect.name = "Toggle" + idx;
		// SetParent keeps the world position by default. Position, scale and rotation are reset
		// afterwards so the clone sits at the layout's local origin with unit scale. The other
		// instantiate methods here follow the same pattern.
		go_rect.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		go_rect.localScale = new Vector3(1f, 1f, 1f);
		go_rect.localEulerAngles = new Vector3(0f, 0f, 0f);

		// Only index 0 starts switched on. The ToggleGroup then keeps at most one page toggle on.
		if(idx == 0)
		{
			go_rect.GetComponent<Toggle>().isOn = true;
		}

		go_rect.GetComponent<Toggle>().group = parentObj.GetComponent<ToggleGroup>();
	}

	// 대륙 그리드 생성, 1개의 grid에는 대륙카드 5개가 생성됨
	private void InstantiateContinentGrid()
	{
		Transform grid = null;
		// The card count is the number of continents whose ContinentId is not 0, but each card is
		// looked up by id i + 1. For example, three such continents give cards for ids 1, 2 and 3
		// in that order.
		for(var i = 0; i < Config.instance.ContinentList.FindAll(a => a.ContinentId != 0).Count; i++)
		{
			// A new grid starts at every fifth card: i = 0..4 go to Grid0 and i = 5 opens Grid1.
			// Grid is therefore never null when a card is added.
			if(i % 5 == 0)
			{
				var gridIdx = i / 5;

				var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "ConGrid0"));
				var go_rect = go.GetComponent<RectTransform>();
				grid = go.transform;
				go_rect.SetParent(m_ParentStoryContinent);
				go_rect.name = "Grid" + gridIdx;
				go_rect.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
				go_rect.localScale = new Vector3(1f, 1f, 1f);
				go_rect.localEulerAngles = new Vector3(0f, 0f, 0f);
			}

			// Cards are parented to the grid, and InstantiateContinentCard takes the ToggleGroup
			// from the grid's parent, m_ParentStoryContinent.
			InstantiateContinentCard(Config.instance.ContinentList.Find(a => a.ContinentId == i + 1), grid);
		}
	}

	// 스토리던전 그리드, 1개의 grid에는 던전카드 4개가 생성됨
	private void InstantiateStoryDungeonGrid()
	{
		Transform grid = null;
		Transform pages = null;
		// m_nSelContId must already hold a valid continent id. The continent card's listener sets
		// it just before calling this method.
		var dungeonList = Config.instance.ContinentList.Find(a => a.ContinentId == m_nSelContId).StoryDungeonList;

		for(int i = 0; i < dungeonList.Count; i++)
		{
			// Four dungeon cards per grid: for example, 9 dungeons give Grid0 (0–3), Grid1 (4–7)
			// and Grid2 (8).
			if(i % 4 == 0)
			{
				var gridIdx = i / 4;

				var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "DunGrid0"));
				var go_rect = go.GetComponent<RectTransform>();
				grid = go.transform;
				pages = m_trnfStoryDungeon.Find("Dungeon/Pages");
				go_rect.name = "Grid" + gridIdx;
				go_rect.SetParent(m_ParentStoryDungeon);
				go_rect.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
				go_rect.localScale = new Vector3(1f, 1f, 1f);
				go_rect.localEulerAngles = new Vector3(0f, 0f, 0f);

				// A single grid gets no page toggles. When the second grid appears, toggles 0 and
				// 1 are made together, and each later grid adds one more. With three grids that
				// gives Toggle0, Toggle1 and Toggle2, one per page.
				if(gridIdx > 0)
				{
					if(gridIdx == 1)
					{
						InstantiateToggle(0, pages);
						InstantiateToggle(1, pages);
					}
					else
					{
						InstantiateToggle(gridIdx, pages);
					}
				}
			}

			InstantiateStoryDungeonCard(dungeonList[i], grid);
		}
	}

	// 일일던전 그리드, 경험치던전과 골드던전 1개씩 생성
	private void InstantiateDailyDungeonGrid()
	{
		Transform grid = null;
		// The daily tab always gets exactly one grid, named Grid0, with the exp card first and the
		// gold card second.
		var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "DunGrid1"));
		var go_rect = go.GetComponent<RectTransform>();
		grid = go.transform;
		go_rect.SetParent(m_ParentDailyDungeon);
		go_rect.name = "Grid0";
		go_rect.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		go_rect.localScale = new Vector3(1f, 1f, 1f);
		go_rect.localEulerAngles = new Vector3(0f, 0f, 0f);

		InstantiateExpDungeonCard(grid);
		InstantiateGoldDungeonCard(grid);
	}

	// 대륙 카드 생성
	private void InstantiateContinentCard(Continent continent, Transform parentObj)
	{
		var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Continent0"));
		var trnfMember = go.GetComponent<RectTransform>();
		trnfMember.SetParent(parentObj);
		trnfMember.name = "Cont" + continent.ContinentId;
		trnfMember.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		trnfMember.localScale = new Vector3(1f, 1f, 1f);
		trnfMember.localEulerAngles = new Vector3(0f, 0f, 0f);

		// The icon name pads the id to two digits, so id 3 loads "ico_country_03".
		trnfMember.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupdungeon", "ico_country_" + continent.ContinentId.ToString("00"));
		trnfMember.Find("Text").GetComponent<Text>().text = continent.Name;
		// The ToggleGroup sits on the grid's parent, so the continent cards in every grid share
		// one group.
		trnfMember.GetComponent<Toggle>().group = parentObj.parent.GetComponent<ToggleGroup>();
		trnfMember.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			// The check mark and text outline follow the toggle state. The text colour switches
			// between the selected and unselected colours.
			trnfMember.Find("CheckMark").GetComponent<Image>().enabled = value;
			trnfMember.Find("Text").GetComponent<Outline>().enabled = value;

			if(value)
			{
				_selectedContinent = trnfMember.GetComponent<Toggle>();
				trnfMember.Find("Text").GetComponent<Text>().color = new Color32(190, 60, 30, 255);
			}
			else
			{
				trnfMember.Find("Text").GetComponent<Text>().color = new Color32(219, 167, 113, 255);
			}

			// The grid is rebuilt only when the card turns on and its continent differs from the
			// current one, so selecting the same continent again does nothing. The dungeon scroll
			// is moved back to page 0 before the old grids are destroyed and new ones built for
			// the new id.
			if(value && continent.ContinentId != m_nSelContId)
			{
				m_scrollSnapDun.ChangePage(0);
				DestroyStoryDungeonGrid();
				m_nSelContId = continent.ContinentId;
				InstantiateStoryDungeonGrid();
			}
		});

		// Continent 1 is switched on after its listener is attached. Setting isOn fires
		// onValueChanged, and with m_nSelContId still at -1 this selects continent 1 and builds
		// its dungeon grid.
		if(continent.ContinentId == 1)
		{
			_selectedContinent = trnfMember.GetComponent<Toggle>();
			_selectedContinent.isOn = true;
		}
	}

	// 스토리던전 카드 생성
	private void InstantiateStoryDungeonCard(StoryDungeon dungeon, Transform parentObj)
	{
		var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Dungeon0"));
		var trnfMember = go.GetComponent<RectTransform>();
		var sDifficult = string.Empty;
		int dailyCnt = dungeon.PlayCount;

		trnfMember.SetParent(parentObj);
		trnfMember.name = "Card" + dungeon.StoryDungeonId;
		trnfMember.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		trnfMember.localScale = new Vector3(1f, 1f, 1f);
		trnfMember.localEulerAngles = new Vector3(0f, 0f, 0f);

		trnfMember.Find("ImageTitle/Text").GetComponent<Text>().text = dungeon.Name;
		trnfMember.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], dungeon.RequiredMainQuestId);
		// The preview sprite pads the dungeon id to three digits, so id 12 loads "dungeon_012".
		trnfMember.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(
			"gui_popupdungeon", "dungeon_" + dungeon.StoryDungeonId.ToString("000"));

		// The card unlocks only when the character's MainQuestId is strictly greater than
		// RequiredMainQuestId. Otherwise the panel, lock and button state are left as the prefab
		// has them.
		if(Config.instance.SelectedPlayCharacter.MainQuestId > dungeon.RequiredMainQuestId)
		{
			trnfMember.Find("ImagePanel").gameObject.SetActive(false);
			trnfMember.Find("ImageLock").gameObject.SetActive(false);
			trnfMember.Find("ImagePrev").GetComponent<Button>().interactable = true;
		}

		// 일일 던전 클리어 횟수 초과시
		if(dungeon.PlayCount >= Config.instance.GameConfig.StoryDungeonEnterCount)
		{
			// Once PlayCount reaches StoryDungeonEnterCount, the count label gets the A07_TXT_136
			// prefix and shows PlayCount - 3. For example, with StoryDungeonEnterCount 3 and
			// PlayCount 4, it shows 1. The card is greyed out and made non-clickable only when
			// PlayCount - 3 also reaches that limit, for example PlayCount 6.
			sDifficult = Config.instance.Dic["A07_TXT_136"];
			dailyCnt = dungeon.PlayCount - 3;

			if(dungeon.PlayCount - 3 >= Config.instance.GameConfig.StoryDungeonEnterCount)
			{
				trnfMember.Find("ImagePanel").gameObject.SetActive(true);
				trnfMember.Find("ImageClear").gameObject.SetActive(true);
				trnfMember.Find("ImagePrev").GetComponent<Button>().interactable = false;
			}
		}

		// When sDifficult is empty, the text starts with a single space before the formatted
		// count.
		trnfMember.Find("PlayCount").GetComponent<Text>().text
			= sDifficult + ' ' + string.Format(Config.instance.Dic["A07_TXT_130"], dailyCnt, dungeon.EnterCount);

		trnfMember.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() =>
		{
			// The card's id is stored in m_nStoryDungeonId before OpenStoryDungeonPopup is called,
			// so the id is set before that call runs.
			m_nStoryDungeonId = dungeon.StoryDungeonId;
			OpenStoryDungeonPopup();
		});
	}

	// 경험치던전 카드 생성
	private void InstantiateExpDungeonCard(Transform parentObj)
	{
		var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Dungeon1"));
		var trnfMember = go.GetComponent<RectTransform>();
		trnfMember.SetParent(parentObj);
		trnfMember.name = "CardExp";
		trnfMember.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		trnfMember.localScale = new Vector3(1f, 1f, 1f);
		trnfMember.localEulerAngles = new Vector3(0f, 0f, 0f);

		// The card shows the first entry of ExpDungeonList only.
		var dungeon = Config.instance.ExpDungeonList[0];

		trnfMember.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_044"];
		trnfMember.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], dungeon.RequiredMainQuestId);
		trnfMember.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(
			"gui_popupdungeon", "dungeon_100");
		trnfMember.Find("PlayCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_130"], dungeon.PlayCount, dungeon.EnterCount);

		if(Config.instance.SelectedPlayCharacter.MainQuestId > dungeon.RequiredMainQuestId)
		{
			trnfMember.Find("ImagePanel").gameObject.SetActive(false);
			trnfMember.Find("ImageLock").gameObject.SetActive(false);
			trnfMember.Find("ImagePrev").GetComponent<Button>().interactable = true;
		}

		// Unlike story dungeons, the limit here is the dungeon's own EnterCount. This check runs
		// after the unlock step, so a used-up card is greyed out and disabled even if the quest
		// requirement is met.
		if(dungeon.PlayCount >= dungeon.EnterCount)
		{
			trnfMember.Find("ImagePanel").gameObject.SetActive(true);
			trnfMember.Find("ImageClear").gameObject.SetActive(true);
			trnfMember.Find("ImagePrev").GetComponent<Button>().interactable = false;
		}

		trnfMember.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() =>
		{
			// The click does not open a popup here. It raises ExpDungeonInfoEvent and leaves the
			// response to its subscribers.
			ExpDungeonInfoEvent.Invoke();
		});
	}

	// 골드던전 카드 생성
	private void InstantiateGoldDungeonCard(Transform parentObj)
	{
		var go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Dungeon1"));
		var trnfMember = go.GetComponent<RectTransform>();
		trnfMember.SetParent(parentObj);
		trnfMember.name = "CardGold";
		trnfMember.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
		trnfMember.localScale = new Vector3(1f, 1f, 1f);
		trnfMember.localEulerAngles = new Vector3(0f, 0f, 0f);

		// Built the same way as the exp card, but it reads the first entry of GoldDungeonList,
		// uses sprite "dungeon_101" and raises GoldDungeonInfoEvent.
		var dungeon = Config.instance.GoldDungeonList[0];

		trnfMember.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_045"];
		trnfMember.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], dungeon.RequiredMainQuestId);
		trnfMember.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(
			"gui_popupdungeon", "dungeon_101");
		trnfMember.Find("PlayCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_130"], dungeon.PlayCount, dungeon.EnterCount);

		if(Config.instance.SelectedPlayCharacter.MainQuestId > dungeon.RequiredMainQuestId)
		{
			trnfMember.Find("ImagePanel").gameObject.SetActive(false);
			trnfMember.Find("ImageLock").gameObject.SetActive(false);
			trnfMember.Find("ImagePrev").GetComponent<Button>().interactable = true;
		}

		if(dungeon.PlayCount >= dungeon.EnterCount)
		{
			trnfMember.Find("ImagePanel").gameObject.SetActive(true);
			trnfMember.Find("ImageClear").gameObject.SetActive(true);
			trnfMember.Find("ImagePrev").GetComponent<Button>().interactable = false;
		}

		trnfMember.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() =>
		{
			GoldDungeonInfoEvent.Invoke();
		});
	}

	/// <summary>
	/// Sets the job and level captions of the item-info popup from the string table.
	/// </summary>
	private void InitGearPopupString()
	{
		var trnf = m_trnfPopupItemInfo.Find("ImageItemInfo");
		trnf.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
		trnf.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
	}
}
