// The start's part of what the unwritten scenes and prefabs hold (see ../shared/DESIGN.md, "The engine
// stand-in"): what their blank placeholders don't hold, and what some assets hold, where the code relies on it.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	/// <summary>What the placeholders hold where the code's lookups and counts rely on it.</summary>
	static void DeclarePlaceholders()
	{
		// 코드가 스스로 만들고 나서 찾는 자식과 뿌리, 다른 씬의 뿌리: 만들어지기 전에는 없다
		// (children and roots the code builds itself and then looks for, and another scene's root: not there before)
		EngineHost.NotHeld(
			"GameUI",
			"npc_\\d+",
			"npcHUD_\\d+",
			"ImageQuestScroll/List/ImageQuest\\d",
			"PanelPopupCharacter[^/]*/PopupBackground/Display\\d+",
			"PanelPopup(Growth|Quest|GachaShop|DailyExchangeShop|Vip|Reward)[^/]*/PopupBackground/Displays/Display\\d+",
			"PanelPopupReward[^/]*/PopupBackground/Displays/Display0/ImageBottom[0-3]",
			"PanelPopupLuxuryShop[^/]*/PopupBackground/Displays/Display(0|[2-9]|\\d\\d+)",
			"PanelPopupVarietyShop[^/]*/PopupBackground/Displays/Display[1-9]\\d*",
			"(InvenItem|WarehouseItem)\\d\\d\\d",
			"PanelPopupCharacter/PopupBackground/Display6/ImageCenterBackground/Constel/(Constel|Steps)",
			"PanelPopupAssignment/PopupBackground/Display1/Display0/Scroll View/List/\\d+",
			"PanelPopupNewServer[^/]*/PopupBackground/NewServer_Display/RewardList/Contents/ScrollPanel/Event\\d+",
			"PanelPopupWarehouse[^/]*/(PopupGoldManagement|PopupGoldInput|PopupEquipmentInfo|PopupExtendSlot)",
			"PanelPopupDeal[^/]*/(PopupDealRequested|PopupDealRequest|PopupDealInventory|PopupEquipmentInfo|PopupGoldInput)");

		// 자기 영웅의 모델만 PlayerControl 을, 영웅 모델들만 CPlayerObject 를, 몬스터 모델들만 CMonsterObject 를 가진다: 인트로의 영웅들은 셋 다 없다
		// (only the player's own models hold a PlayerControl, only the heroes' models a CPlayerObject, and only the monsters' models a CMonsterObject; the intro's heroes hold none; Field.cs declares the models)
		EngineHost.NotHeld(typeof(PlayerControl));
		EngineHost.NotHeld(typeof(CPlayerObject));
		EngineHost.NotHeld(typeof(CMonsterObject));

		// 토스트 번들은 토스트 종류마다 하나씩 (the toast bundle holds a toast of each kind)
		EngineHost.RegisterAsset("gui_toast", bundle =>
		{
			foreach (int nType in Enum.GetValues(typeof(ToastType)))
				((AssetBundle)bundle).LoadAsset<GameObject>("Toast" + nType.ToString("00"));
		});

		// 프리팹들은 Toggles, Toggles0-3, ImageTopToggles, ToggleTop 의 토글들을 한 ToggleGroup 에 둔다: 코드가 그 하나를 켜고 다른 것들은 그 그룹에 맡긴다
		// (the prefabs keep the toggles of a Toggles, Toggles0-3, ImageTopToggles or ToggleTop container in one ToggleGroup: the code looks it up on Toggles
		// (PopupChatControl.cs:1289, PopupMapControl.cs:408, PopupMakingControl.cs:3167) and turns one tab of each on, leaving the others to it
		// (PopupRankingControl.cs:302-306, PopupChatControl.cs:307-318, PopupEnchantControl.cs:1873, PopupDailyExchangeShopControl.cs:149, :177;
		// the workshops' right display keeps one "Toggles" + m_nDisplayIndex per display, read alike: PopupReinforceControl.FilterAndTabs.cs:215, :244, :278-279,
		// PopupEnchantControl.cs:1355, :1411-1412, PopupMakingControl.cs:1421, :1490-1491, one tab turned on: PopupReinforceControl.ShortcutsAndAlerts.cs:80, :140,
		// PopupEnchantControl.cs:3319, PopupMakingControl.cs:3999; the rewards popup's charge lists: PopupRewardControl.HeroItems.cs:320, .DisplayInitAndMenus.cs:443-472),
		// or reads which one is on (PopupWarehouseControl.cs:2652-2694); none is turned on here)
		EngineHost.ToggleGroups("Toggles", "Toggles0", "Toggles1", "Toggles2", "Toggles3", "ImageTopToggles", "ToggleTop");

		// 채팅 창의 입력란은 채팅 메시지의 한도, 128 자까지 받는다; 대화 상대 목록의 항목들은 한 ToggleGroup 에
		// (the chat popup's message field takes up to the chat message's own limit, 128: PopupChatControl.cs:3264, :918; the chat target list's
		// items in one ToggleGroup: an item leaves the previous one to it (:343-351))
		EngineHost.RegisterAsset("PanelPopupChat", popup =>
		{
			((GameObject)popup).transform.Find("PopupBackground/InputChat").GetComponent<InputField>().characterLimit = 128;
			((GameObject)popup).transform.Find("PopupBackground/DropDown/Items").gameObject.AddComponent<ToggleGroup>();	// :147; its toggles :322-353
		});

		// VIP 창의 등급 목록: 열두 등급의 토글이 한 ToggleGroup 에 (the VIP popup's level list: its twelve level toggles in one ToggleGroup)
		EngineHost.RegisterAsset("gui_vip", bundle =>
		{
			Transform list = ((AssetBundle)bundle).LoadAsset<GameObject>("Display0").transform.Find("ImageBottomLeft/Scroll View/Viewport/Content");
			list.gameObject.AddComponent<ToggleGroup>();
			for (int i = 0; i < 12; i++)
				list.Find("Toggle" + i);
		});

		// 보상 창: 충전 이벤트 줄의 완료 표시, 연속 로그인 날마다의 받기 가능, 완료, 가림은 코드가 켤 때까지 숨어 있다
		// (the rewards popup: the charge-event rows' claimed mark, and each continuation login day's "possible", claimed mark and cover, hidden until the code shows them: PopupRewardControl.ChargeRows.cs:298, :410, :519; .DisplayInit.cs:392-406, :418)
		EngineHost.RegisterAsset("gui_reward", bundle =>
		{
			((AssetBundle)bundle).LoadAsset<GameObject>("BottomItemList").transform.Find("ImageComplete").gameObject.SetActive(false);
			Transform days = ((AssetBundle)bundle).LoadAsset<GameObject>("Display4").transform.Find("ImageDisplay/ImageItems");
			for (int i = 0; i < 7; i++)
				foreach (string sMark in new[] { "TextPossible", "ImageComplete", "ImageNotInteractable" })
					days.Find("Item" + i + "/" + sMark).gameObject.SetActive(false);
		});

		// 쪽 목록들 (번들, 프리팹, ScrollSnap 의 자리, 그 ScrollRect 의 내용: 코드가 쪽들을 찾거나 만드는 곳; 쪽 점들의 자리와 수)
		// (the paged lists (bundle, prefab, its ScrollSnap's path, that ScrollRect's content: where the code finds or builds the pages;
		// its page dots' path and count, where the code turns on the new page's dot and leaves the old one to their ToggleGroup))
		string[][] pagedLists =
		{
			new[] { "gui_popupcharacter", "Display1", "ImageInventory", "List", "Pages", "5" },	// PopupCharacterControl.StatsAndInventory.cs:537, :567; dots :522, five pages (.cs:118)
			new[] { "gui_pet", "Display0", "PetInventory/Inventory", "Viewport/Content", "PetInventory/Inventory/Toggles", "2" },	// PopupPetControl.PetInventory.cs:20, :145; dots .SlotsAndPetInfo.cs:369, 30 slots, 20 a page (.PetInventory.cs:206)
			new[] { "gui_pet", "Display1", "BeadInventory/Inventory", "Viewport/Content", "BeadInventory/Inventory/Toggles", "2" },	// PopupPetControl.Disassemble.cs:505, :515; dots .SlotsAndPetInfo.cs:379, 30 slots, 20 a page (.Disassemble.cs:643)
			new[] { "gui_shop", "NewGacha_Display1", "ImageRightBg/ImageInventory", "List", "ImageRightBg/Pages", "5" },	// PopupGachaShopControl.GachaDisplays.cs:160, .PagesAndSlots.cs:39; dots .Init.cs:380, five pages (.cs:35)
			new[] { "gui_shop", "NewGacha_Display1", "ImageLeftBg/ImageWarehouse", "List" },	// PopupGachaShopControl.GachaDisplays.cs:161, .Init.cs:309
			new[] { "gui_shop", "NewGacha_Display2", "ImageInventory", "Viewport/Content", "ImageInventory/Pages", "2" },	// PopupGachaShopControl.Init.cs:158, .PetPagesAndFreePick.cs:120; dots .PicksAndInfoPopups.cs:18, 30 slots, 20 a page (.PicksAndInfoPopups.cs:23)
			new[] { "gui_shop", "NewGacha_Display2", "ImageWarehouse", "Viewport/Content", "ImageWarehouse/Pages", "2" },	// PopupGachaShopControl.Init.cs:160, .PetPagesAndFreePick.cs:181; dots .PicksAndInfoPopups.cs:35, 30 slots, 20 a page (.PicksAndInfoPopups.cs:38)
			new[] { "gui_deal", "PopupDealInventory", "ImageRight/ImageInventory", "List", "ImageRight/Pages", "5" },	// PopupDealControl.cs:299, :900; dots :879, five pages (:36)
			new[] { "gui_warehouse", "PanelPopupWarehouse", "PopupBackground/ImageInventory", "List", "PopupBackground/Inventory/Pages", "5" },	// PopupWarehouseControl.cs:137, :626; dots :583, five pages (:26)
			new[] { "gui_warehouse", "PanelPopupWarehouse", "PopupBackground/ImageWarehouse", "List", "PopupBackground/Warehouse/Pages", "5" },	// PopupWarehouseControl.cs:143, :718; dots :600, five pages (:27)
			new[] { "gui_exchangeshop", "Display1", "Inventory", "Viewport/Content", "Inventory/Toggles", "5" },	// PopupExchangeShopControl.Products.cs:321, .SellInventory.cs:234; dots .AssemblyAndColors.cs:621, five pages (below)
			new[] { "gui_illustrated", "DisplayExchangeEssence", "Scroll View", "List" },	// PopupExchangeEssenceControl.cs:60, :73
			new[] { "gui_illustrated", "Display0", "Scroll View", "List" },	// PopupIllustratedControl.cs:353, :362
			new[] { "gui_guild", "DisplayGuildDungeon", "Section3/Scroll View", "Viewport/Content", "Section3/Scroll View/Toggles", "1" },	// PopupGuildDungeonControl.cs:335, :337; dots :31, the first (the code adds the others: :393-396)
			new[] { "gui_party", "Display1", "ImageBg/ScrollView", "Viewport/Content", "ImageBg/Pages", "2" },	// PopupPartyControl.cs:724, :720; dots :1612, ten parties at most, five a page (:888)
			new[] { "gui_party", "Display2", "ImageBg/ScrollView", "Viewport/Content", "ImageBg/Pages", "2" },	// PopupPartyControl.cs:978, :974; dots :1620, ten users at most, five a page (:1139)
			new[] { "gui_party", "Display3", "ImageBg/Image/ScrollView", "Viewport/Content", "ImageBg/Pages", "2" },	// PopupPartyControl.cs:1229, :1225; dots :1628, two pages as the surrounding lists (four a page: :1383)
			new[] { "gui_chat", "PanelPopupChat", "DisplayFriend/Friend", "Viewport/Content", "DisplayFriend/CircleGroup", "10" },	// PopupChatControl.cs:1904, :1346; dots :1019, :1462, the most friends, five a page
			new[] { "gui_chat", "PanelPopupChat", "DisplayInventory/Inventory", "Viewport/Content", "DisplayInventory/CircleGroup", "5" },	// PopupChatControl.cs:1550, :1417; dots :1019, :1462, the bag's five pages of 20 (:1550)
			new[] { "gui_training", "Display2", "ImageBg/Scroll View", "Viewport/List", "ImageBg/Scroll View/Toggles", "2" },	// PopupTrainingControl.Cards.cs:346, .ItemAndEnterPopups.cs:418; dots .ItemAndEnterPopups.cs:149, two grids (.Cards.cs:348-349)
			new[] { "gui_newserver", "NewServer_Display", "EventList", "Contents" },	// PopupNewServerControl.cs:717, :784
			new[] { "gui_popupdungeon", "Display0", "Continent/Scroll View", "List" },	// PopupDungeonControl.MenusAndRewardLists.cs:221, :223, .GridsAndCards.cs:189
			new[] { "gui_popupdungeon", "Display0", "Dungeon/Scroll View", "List" }	// PopupDungeonControl.MenusAndRewardLists.cs:222, :224, .GridsAndCards.cs:221
		};
		Action<UnityEngine.Object> declarePages = bundle =>
		{
			foreach (string[] list in pagedLists)
				if (list[0] == bundle.name)
				{
					Transform prefab = ((AssetBundle)bundle).LoadAsset<GameObject>(list[1]).transform;
					Transform scroll = prefab.Find(list[2]);
					scroll.GetComponent<ScrollRect>().content = (RectTransform)scroll.Find(list[3]);
					// 쪽마다 점 하나, 한 ToggleGroup 에, 첫 점이 켜져 있다 (a dot a page, in one ToggleGroup, the first on)
					if (list.Length > 4)
					{
						Transform dots = prefab.Find(list[4]);
						dots.gameObject.AddComponent<ToggleGroup>();
						for (int i = 0; i < int.Parse(list[5]); i++)
							dots.Find("Toggle" + i).GetComponent<Toggle>().isOn = i == 0;
					}
				}
		};
		// 이름마다 만드는 것은 하나: 아래 구슬 창과 거래소와 새 서버 창의 것이 이것을 바꾸고 부른다 (one builder a name: the pet, exchange shop and new-server builders below replace this one and call it)
		foreach (string[] list in pagedLists)
			EngineHost.RegisterAsset(list[0], declarePages);

		// 거래소 판매 창의 가방은 다섯 쪽, 넷째와 다섯째가 Page4 와 Page5 (펫을 팔 때 숨는다)
		// (the exchange shop's sell bag has five pages, the fourth and fifth Page4 and Page5, hidden while pets are sold: PopupExchangeShopControl.SellInventory.cs:302, :389)
		EngineHost.RegisterAsset("gui_exchangeshop", bundle =>
		{
			declarePages(bundle);
			Transform pages = ((AssetBundle)bundle).LoadAsset<GameObject>("Display1").transform.Find("Inventory/Viewport/Content");
			pages.GetChild(2);
			pages.Find("Page4");
			pages.Find("Page5");
		});

		// 새 서버 보상 줄의 버튼은 Get, Agree, Dim, Text 를 가지고 (코드가 모두 숨기고 하나를 보인다), Text 의 Require 는 코드가 보일 때까지 숨는다
		// (a new-server reward row's Button holds Get, Agree, Dim and Text, which the code hides before it shows one, and Text's Require is hidden until the code shows it: PopupNewServerControl.cs:353-387, :421-455, :488-521, :554-587, :939-1079)
		EngineHost.RegisterAsset("gui_newserver", bundle =>
		{
			declarePages(bundle);
			Transform button = ((AssetBundle)bundle).LoadAsset<GameObject>("NewServer_Item0").transform.Find("Button");
			foreach (string sChild in new[] { "Get", "Agree", "Dim" })
				button.Find(sChild);
			button.Find("Text/Require").gameObject.SetActive(false);
		});

		// 구슬 만들기와 강화 쪽은 그 토글과 버튼으로만 열린다 (the bead-making and level-up pages are hidden until their toggle or button shows them)
		EngineHost.RegisterAsset("gui_pet", bundle =>
		{
			foreach (string sPage in new[] { "BeadFabricating", "BeadLevelUp" })
				((AssetBundle)bundle).LoadAsset<GameObject>("Display1").transform.Find(sPage).gameObject.SetActive(false);
			declarePages(bundle);
		});

		// 친구 창의 쪽들: 다섯 명씩, 최대 친구 수만큼, 그 ScrollSnap 의 내용; 쪽마다 점 하나, 한 ToggleGroup 에, 첫 점이 켜져 있다
		// (the friend popup's pages, five cards each, for the most friends a hero may have, its ScrollSnap's content; a dot a page, in one ToggleGroup, the first on)
		EngineHost.RegisterAsset(Config.BUNDLE_ASSET_NAME.PanelPopupFriend, popup =>
		{
			Transform display = ((GameObject)popup).transform.Find("PopupBackground/Display");
			Transform content = display.Find("ScrollView/Viewport/Content");
			display.Find("ScrollView").GetComponent<ScrollRect>().content = (RectTransform)content;
			content.GetChild(Config.instance.GameConfig.MaxFriendCount / 5 - 1);
			display.Find("CircleGroup").gameObject.AddComponent<ToggleGroup>();
			for (int i = 0; i < content.childCount; i++)
				display.Find("CircleGroup/Toggle" + i).GetComponent<Toggle>().isOn = i == 0;
		});

		// 안코우 무덤과 무역선 결과의 경험치 선택: 무료, 2 배, 3 배 토글이 한 ToggleGroup 에, 첫째 (무료) 가 켜져 있다
		// (the ankou tomb's and trade ship's result exp choice: its free, x2 and x3 toggles in one ToggleGroup (a Toggles container, named above), the first (free) on, as the choice starts at 0: AnkouTombUIControl.cs:132, :151-175, TradeShipUIControl.cs:124, :149-173, GameUI.DungeonPanel.cs:480-525)
		EngineHost.RegisterAsset("DisplayTrainingWin", prefab =>
		{
			Transform toggles = ((GameObject)prefab).transform.Find("PopupBackground/ImageBackground/Toggles");
			for (int i = 0; i < 3; i++)
				toggles.Find("Toggle" + i).GetComponent<Toggle>().isOn = i == 0;
		});
	}
}
