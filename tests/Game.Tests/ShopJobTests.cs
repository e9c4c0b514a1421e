using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class ShopJobTests
{
    const string Buy = "PopupEquipmentInfo/EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy";
    const string Reward = "Canvas/PanelPopupReward/PopupBackground/";

    [Fact]
    public void AProductIsBoughtInEachShopAndTooLittleGoldShowsWhereToEarnIt()
    {
        using (GameRun run = GameRun.InTown())
        {

            UI.OpenMarketPopup();
            Tap("Canvas/PanelPopupShop/PopupBackground/ImageFrontMenu/ButtonNpc0");
            // 상점은 두 번째 분류에서 열린다; 첫 분류의 탭 (the shop opens on its second category: the first one's tab)
            Shown<Toggle>("Canvas/PanelPopupVarietyShop/PopupBackground/Toggles/Toggle1").isOn = true;
            Tap("Canvas/PanelPopupVarietyShop/PopupBackground/Displays/Display1/ImageItems/Scroll View/Viewport/Content/item0");
            Tap("Canvas/PanelPopupVarietyShop/" + Buy);
            run.StepUntil(() => Hero.Gold == 99900 && Hero.InventoryList.Find(a => a.SlotNo == 0).Count == 21);
            Tap("Canvas/PanelPopupVarietyShop/PopupBackground/Displays/Display1/ImageItems/Scroll View/Viewport/Content/item1");
            Tap("Canvas/PanelPopupVarietyShop/" + Buy);
            Assert.NotNull(GameObject.FindObjectOfType<PopupGetWayControl>());
            Assert.Equal(99900, Hero.Gold);
            Tap("Canvas2/PanelPopupGetWay/PopupBackground/ButtonClose");
            Assert.Null(Find("Canvas2/PanelPopupGetWay"));
            Tap("Canvas/PanelPopupVarietyShop/PopupBackground/ButtonClose");

            // 판매의 응답이 금화를 정한다 (the sale's reply sets the gold: set apart, it shows the luxury shop's sale answered)
            Hero.Gold = 0;
            UI.OpenLuxuryMarketPopup();
            run.StepUntil(() => Find("Canvas/PanelPopupLuxuryShop/PopupBackground/Displays/Display0") != null);
            Shown<Toggle>("Canvas/PanelPopupLuxuryShop/PopupBackground/Toggles/Toggle2").isOn = true;
            Tap("Canvas/PanelPopupLuxuryShop/PopupBackground/Displays/Display2/ImageItems/Scroll View/Viewport/Content/item0");
            Tap("Canvas/PanelPopupLuxuryShop/" + Buy);
            run.StepUntil(() => Hero.Gold == 99900);
            Tap("Canvas/PanelPopupLuxuryShop/PopupBackground/ButtonClose");

            // the own gold for the exchange, from the hero-level reward
            UI.OpenRewardsPopup();
            run.Steps(30); // the lists it asks for
            Shown<Toggle>(Reward + "Toggles/Toggle3").isOn = true;
            Tap(Reward + "Displays/Display3/ImageBackground/ImageItems/Scroll View/Viewport/Content/List0/ButtonGetItem");
            run.StepUntil(() => Hero.OwnGold == 100);
            Tap(Reward + "ButtonClose");
            DailyExchangeProduct exchange = Config.instance.DailyExchangeProductList[0];
            UI.OpenDailyExchangeMarketPopup();
            run.StepUntil(() => Find("Canvas/PanelPopupDailyExchangeShop/PopupBackground/Displays/Display0") != null);
            run.StepUntil(() => !Toasted("A21_TXT_030")); // the purchases' toasts gone
            Tap("Canvas/PanelPopupDailyExchangeShop/PopupBackground/Displays/Display0/ImageBackground/ButtonChange");
            run.StepUntil(() => exchange.ExchangedCount == 1);
            run.StepUntil(() => Toasted("A21_TXT_030")); // the product's exp for the hero's tradition, toasted on the reply
            Tap("Canvas/PanelPopupDailyExchangeShop/PopupBackground/ButtonClose");

            UI.OpenGachaMarketPopup();
            run.StepUntil(() => Find("Canvas/PanelPopupGachaShop/PopupBackground/Displays/Display0") != null);
            Tap("Canvas/PanelPopupGachaShop/PopupBackground/Displays/Display0/Scroll View/Viewport/Content/item1/ButtonPick");
            Tap("Canvas/PanelPopupGachaShop/PopupGachaDetail/Background/Button1");
            run.StepUntil(() => Hero.Dia == 900 && Hero.PickProductList.Count == 1);
            // x10: its ten items in the draws' warehouse
            Tap("Canvas/PanelPopupGachaShop/PopupBackground/Displays/Display0/Scroll View/Viewport/Content/item1/ButtonPick");
            Tap("Canvas/PanelPopupGachaShop/PopupGachaDetail/Background/Button10");
            run.StepUntil(() => Hero.PickProductList.Count == 11);
            // x10 at its price of 900 refused to a hero with 899 diamonds: where to get them
            Hero.Dia = 899;
            Tap("Canvas/PanelPopupGachaShop/PopupBackground/Displays/Display0/Scroll View/Viewport/Content/item1/ButtonPick");
            Assert.Equal("900", Find("Canvas/PanelPopupGachaShop/PopupGachaDetail/Background/Button10/ImageDia/Text").GetComponent<Text>().text);
            Tap("Canvas/PanelPopupGachaShop/PopupGachaDetail/Background/Button10");
            Assert.NotNull(GameObject.FindObjectOfType<PopupGetWayControl>());
            run.Steps(30);
            Assert.Equal(11, Hero.PickProductList.Count);
            // two draws taken out to the bag (the warehouse tab's slots tapped), the second after the first's reply
            const string Draws = "Canvas/PanelPopupGachaShop/PopupBackground/Displays/Display1/ImageLeftBg/ImageWarehouse/List/Grid0/";
            Tap("Canvas2/PanelPopupGetWay/PopupBackground/ButtonClose");
            Choose("Canvas/PanelPopupGachaShop/PopupBackground/Toggles/Toggle1");
            int nPotions = Hero.GetItemCount(2600);
            Tap(Draws + "WarehouseItem000");
            run.StepUntil(() => Hero.PickProductList.Count == 10);
            Tap(Draws + "WarehouseItem005");
            run.Steps(30);
            Assert.Equal(nPotions + 2, Hero.GetItemCount(2600));

            // 가방의 기본 능력치 넷의 칼날 다음의 칼날은 그 두 공격력만 보인다 (in the bag, the blade after a blade of four base stats shows its two attacks only)
            const string Bag = "Canvas/PanelPopupGachaShop/PopupBackground/Displays/Display1/ImageRightBg/ImageInventory/List/Grid0/";
            HeroGear blade = (HeroGear)Hero.InventoryList.Find(a => a.SlotNo == 1).SlotItem;
            blade.Strength = 5;
            blade.Agility = 5;
            Tap(Bag + "InvenItem001");
            Tap(Bag + "InvenItem003");
            Transform stats = Find("Canvas2/PopupEquipmentInfo/EquipmentInfo/ImageEquipmentInfo/TextOption");
            Assert.Equal(new[] { "TextOpt1", "TextOpt2" }, ShownStatRows(stats));
        }
    }

    [Fact]
    public void ACostumeDrawRefusedForAnotherReasonIsToasted()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Servers.WebReply("photon", "replies")["PickCostume"] = JsonMapper.ToObject("{\"returnCode\": 1}");
            UI.OpenGachaMarketPopup();
            run.StepUntil(() => Find("Canvas/PanelPopupGachaShop/PopupBackground/Displays/Display0") != null);
            // the costume draw's x1 (category 6), as its detail's button sends it
            UI.SendPickGacha(6, 1);
            run.StepUntil(() => Toasted("A22_TXT_039"));
        }
    }

    [Fact]
    public void ADiamondPackAndAPackageBoughtStayUnpaid()
    {
        using (GameRun run = GameRun.InTown())
        {

            UI.OpenLuxuryMarketPopup();
            run.StepUntil(() => Find("Canvas/PanelPopupLuxuryShop/PopupBackground/Displays/Display0/ImageBottomBackground/ImageItems/Scroll View/Viewport/Content/item9001/Button") != null);
            Tap("Canvas/PanelPopupLuxuryShop/PopupBackground/Displays/Display0/ImageBottomBackground/ImageItems/Scroll View/Viewport/Content/item9001/Button");
            Tap("Canvas/PanelPopupLuxuryShop/PopupBuyDia/PopupBackground/ImageInnerDetail/ButtonOk");
            run.StepUntil(() => AlertShown("A21_TXT_075"));
            Tap("Canvas2/Modal Panel/Model Dialogue Panel/Button Panel/Button1");
            Tap("Canvas/PanelPopupLuxuryShop/PopupBackground/ButtonClose");

            UI.OpenPackagePopup();
            run.StepUntil(() => Find("Canvas/PanelPackage/ButtonBuy/Text").GetComponent<Text>().text == "$1.99");
            Tap("Canvas/PanelPackage/ButtonBuy");
            run.StepUntil(() => AlertShown("A21_TXT_075"));
            Assert.Equal(1000, Hero.Dia);
            Assert.Equal(0, Hero.TotalPurchasedDia);
        }
    }

    [Fact]
    public void AVipGiftPackALevelUpPackageADay30AHeroLevelALoginAndADailyAccessRewardAreTaken()
    {
        using (GameRun run = GameRun.InTown())
        {

            // 신서버 이벤트 (the new-server popup, as its HUD button opens it): the level-up master's first entry claimed, its row turns to "got"
            const string NewServerRow = "Canvas/PanelPopupNewServer/PopupBackground/NewServer_Display/RewardList/Contents/ScrollPanel/Event0/Content0/Button/";
            UI.OpenNewServerPopup();
            // 목록에는 진행 중인 다섯 이벤트만 (the list shows the five running events only: an entry past them found no banner when chosen)
            Transform events = Find("Canvas/PanelPopupNewServer/PopupBackground/NewServer_Display/EventList/Contents");
            int nShown = 0;
            for (int i = 0; i < events.childCount; i++)
                if (events.GetChild(i).name.StartsWith("Toggle") && events.GetChild(i).gameObject.activeSelf)
                    nShown++;
            Assert.Equal(5, nShown);
            Assert.False(Find(NewServerRow + "Get").gameObject.activeSelf);
            Tap(NewServerRow + "Agree");
            run.StepUntil(() => Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList[0].IsRewarded);
            Assert.True(Find(NewServerRow + "Get").gameObject.activeSelf);
            Assert.False(Find(NewServerRow + "Agree").gameObject.activeSelf);
            Tap("Canvas/PanelPopupNewServer/PopupBackground/ButtonClose");

            // VIP 1 에 이른 영웅 (a hero at VIP level 1, whose gift pack may be claimed): the level-2 tab fills its pack, not to be claimed yet
            const string Vip = "Canvas/PanelPopupVip/PopupBackground/Displays/Display0/";
            Hero.VIPLevel = 1;
            UI.OpenVIPPopup();
            Choose(Vip + "ImageBottomLeft/Scroll View/Viewport/Content/Toggle1");
            Assert.Equal(Config.instance.VIPLevelList[1].RewardMagicPowder.ToString("#,##0"), Find(Vip + "ImageBottomRight/ImageItems/item4/TextCount").GetComponent<Text>().text);
            Assert.False(Find(Vip + "ImageBottomRight/ImageVipGiftPack/ButtonGetItem").GetComponent<Button>().interactable);
            Choose(Vip + "ImageBottomLeft/Scroll View/Viewport/Content/Toggle0");
            Tap(Vip + "ImageBottomRight/ImageVipGiftPack/ButtonGetItem");
            run.StepUntil(() => !Config.instance.VIPLevelList[0].Rewardable);
            Assert.Equal(21, Hero.GetItemCount(2600)); // its potion in the bag
            Tap("Canvas/PanelPopupVip/PopupBackground/ButtonClose");

            UI.OpenSpecialEventPopup(1); // the level-up package's tab (the first charge's comes first)
            run.Built("Canvas/PanelPopupSpecialEvent/PopupBackground/LevelUpPackage_Display");
            Tap("Canvas/PanelPopupSpecialEvent/PopupBackground/LevelUpPackage_Display/Background/Frame/Scroll View/Viewport/Content/Item0/Description/Item/Buttons/Button_Receive");
            run.StepUntil(() => Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList[0].IsRewarded);
            Assert.False(Find("Canvas/PanelPopupSpecialEvent/PopupBackground/LevelUpPackage_Display/Background/Frame/Scroll View/Viewport/Content/Item1/Description/Item/Buttons/Button_Receive").gameObject.activeSelf);

            // 던전 킹: 로그인의 클리어 횟수로 받는 보상은 빈 칸에, 가방 0 번 칸의 물약은 그대로 (the dungeon king's entry, claimed with the login's clear count: bag slot 0's potions kept)
            const string King = "Canvas/PanelPopupSpecialEvent/PopupBackground/DungeonMaster_Display/Background/Frame/Scroll View/Viewport/Content/Item0/Description/Item/Buttons/";
            Choose("Canvas/PanelPopupSpecialEvent/PopupBackground/Toggles/Toggle2");
            run.Built("Canvas/PanelPopupSpecialEvent/PopupBackground/DungeonMaster_Display");
            Tap(King + "Button_Receive");
            run.StepUntil(() => Find(King + "Button_Get").gameObject.activeSelf);
            Assert.Equal(21, Hero.InventoryList.Find(a => a.SlotNo == 0)?.Count);
            Tap("Canvas/PanelPopupSpecialEvent/PopupBackground/ButtonClose");

            // 30일 카드를 산 영웅 (a hero who has the 30-day card; the store leaves a purchase unpaid)
            Config.instance.Day30RewardEvent.StartDate = Config.instance.GameConfig.GetCurrentServerTime().Date;
            Config.instance.Day30RewardEvent.EndDate = Config.instance.Day30RewardEvent.StartDate.Value.AddDays(29);
            UI.OpenRewardsPopup(1);
            run.StepUntil(() => Find("Canvas/PanelPopupReward/PopupBackground/Displays/Display1/ImageReward/ButtonGetReward") != null);
            Assert.Null(Find("Display1(Clone)")); // the display made once: no copy of it left at the scene's root
            Tap("Canvas/PanelPopupReward/PopupBackground/Displays/Display1/ImageReward/ButtonGetReward");
            run.StepUntil(() => Config.instance.Day30RewardEvent.Day30RewardList[0].IsRewarded);
            Assert.True(Hero.GetItemCount(2600) > 21); // day 1's potions in the bag, toasted (the toasts after wait behind it)
            run.StepUntil(() => Toasted("A07_TXT_121"));
            run.StepUntil(() => !Toasted("A07_TXT_121"));

            // the hero-level reward: the hero's gold and powder are the reply's totals
            Shown<Toggle>(Reward + "Toggles/Toggle3").isOn = true;
            Tap(Reward + "Displays/Display3/ImageBackground/ImageItems/Scroll View/Viewport/Content/List0/ButtonGetItem");
            run.StepUntil(() => Config.instance.HeroLevelRewardList[0].ReceivedRewardNo == 1);
            Assert.Equal(new long[] { 100, 1010 }, new long[] { Hero.OwnGold, Hero.MagicPowder });
            // the accumulated login's reward of two gears, each in a bag slot of its own: one entry a slot
            JsonData login = run.Servers.WebReply("photon", "replies")["AccumulateLoginGetReward"];
            login["changedInventorySlots"] = JsonMapper.ToObject("[{\"slotNo\": 25, \"inventoryItemType\": 1, \"eq_accountHeroGearId\": \"00000000-0000-0000-0000-000000000025\"}, {\"slotNo\": 26, \"inventoryItemType\": 1, \"eq_accountHeroGearId\": \"00000000-0000-0000-0000-000000000026\"}]");
            login["accountHeroGears"] = JsonMapper.ToObject("[{\"id\": \"00000000-0000-0000-0000-000000000025\", \"gearId\": 101}, {\"id\": \"00000000-0000-0000-0000-000000000026\", \"gearId\": 101}]");
            Shown<Toggle>(Reward + "Toggles/Toggle5").isOn = true;
            Tap(Reward + "Displays/Display5/ImageItem/Scroll View/Viewport/Content/CumulativeAttr0/ButtonGetItem");
            run.StepUntil(() => Config.instance.AccumulateLoginRewardList[0].ReceivedLoginCount == 1);
            Assert.Equal(new[] { "00000000-0000-0000-0000-000000000025", "00000000-0000-0000-0000-000000000026" },
                Hero.InventoryList.Where(a => a.SlotNo == 25 || a.SlotNo == 26).OrderBy(a => a.SlotNo).Select(a => ((HeroGear)a.SlotItem).AccountHeroGearId));

            // a hero who has played 11 minutes today: the daily access roulette stops on the reply's reward and toasts it
            run.StepUntil(() => !Toasted("A08_TXT_034"));
            Hero.LoginTime = 660;
            Shown<Toggle>(Reward + "Toggles/Toggle6").isOn = true;
            Tap(Reward + "Displays/Display6/ImageBackground/ButtonGetReward");
            run.StepUntil(() => Toasted("A08_TXT_034"));
            Assert.Equal(1, Config.instance.DailyAccessRewardList[0].ReceivedRewardNo);
            Assert.Equal("1", Find(Reward + "Displays/Display6/ImageBackground/ImageItems/item0/ImageMask/ImageItems/item9/TextCount").GetComponent<Text>().text);

            // 연속 로그인 1일째 (the continuation login's day 1, of the hero's one login): the roulette stops on the reply's day, claimed and marked
            run.StepUntil(() => !Toasted("A08_TXT_034"));
            Shown<Toggle>(Reward + "Toggles/Toggle4").isOn = true;
            Tap(Reward + "Displays/Display4/ImageDisplay/ButtonGetReward");
            run.StepUntil(() => Toasted("A08_TXT_034"));
            Assert.True(Config.instance.ContinuationLoginRewardItemList[0].ReceivedRewardNo == 1 && Find(Reward + "Displays/Display4/ImageDisplay/ImageItems/Item0/ImageComplete").gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheNextRewardGearsInfoKeepsNoRowOfAGearOfFourBaseStats()
    {
        using (GameRun run = GameRun.InTown())
        {
            // 누적 로그인 보상의 장비 둘: 기본 능력치 넷의 칼날, 그리고 하나의 검 (the accumulated login's two reward gears: a blade of four base stats, then a sword of one)
            foreach (int nAttr in new[] { 1, 2, 7, 8 })
                Config.instance.GearAttrList.Add(new GearAttr { GearId = 2301, Type = 1, AttrId = nAttr, MaxValue = 5 });
            Config.instance.GearAttrList.Add(new GearAttr { GearId = 101, Type = 1, AttrId = 7, MaxValue = 5 });
            Config.instance.AccumulateLoginRewardList[0].AccumulateLoginRewardItemList.Add(new AccumulateLoginRewardItem(1, 1, 1, Hero.CharacterId, 2301, 2, 0, 0));
            Config.instance.AccumulateLoginRewardList[0].AccumulateLoginRewardItemList.Add(new AccumulateLoginRewardItem(1, 2, 1, Hero.CharacterId, 101, 1, 0, 0));
            UI.OpenRewardsPopup();
            run.Steps(30);
            Shown<Toggle>(Reward + "Toggles/Toggle5").isOn = true;
            Tap(Reward + "Displays/Display5/ImageItem/Scroll View/Viewport/Content/CumulativeAttr0/Items/item0");
            Tap(Reward + "Displays/Display5/ImageItem/Scroll View/Viewport/Content/CumulativeAttr0/Items/item1");
            // 검의 정보는 그 공격력만 보인다 (the sword's info shows its attack only)
            Transform stats = GameObject.FindObjectOfType<PopupRewardControl>().transform.Find("PopupEquipmentInfo/EquipmentInfo/ImageEquipmentInfo/TextOption");
            Assert.Equal(new[] { "TextOpt1" }, ShownStatRows(stats));
        }
    }

    [Fact]
    public void SettingsChangedAndHelpOpenedFromItsMessage()
    {
        using (GameRun run = GameRun.InTown())
        {

            UI.OpenGameSettingPopup();
            run.Steps(1);
            PopupGameSettingControl setting = GameObject.FindObjectOfType<PopupGameSettingControl>();
            Scrollbar hpRate = Shown<Scrollbar>("Canvas/PanelPopupGameSetting/PopupBackground/Display0/Image0/Scroll Bar");
            hpRate.value = 0.45f;
            setting.OnValueChangedHPScroll(hpRate);
            setting.OnHpSettingPointerUp();
            Assert.Equal(45, Hero.HpPotionAutoRate);
            Tap("Canvas/PanelPopupGameSetting/PopupBackground/Buttons/Button0");
            bool bLootPotion = !Hero.IsLootPotion;
            Shown<Toggle>("Canvas/PanelPopupGameSetting/Popup/RootPopup/PopupBackground/ImageBg/Toggles/Toggle6").isOn = bLootPotion;
            run.StepUntil(() => Hero.IsLootPotion == bLootPotion);
            Tap("Canvas/PanelPopupGameSetting/PopupBackground/ButtonClose");

            UI.OpenConfigPopup();
            run.Steps(1);
            Shown<Toggle>("Canvas/PanelPopupConfig/PopupBackground/ImageGame/Items/GameItem1").isOn = false;
            run.StepUntil(() => Hero.WhisperRefused);

            // 도움말: 레벨 1 의 도움말이 뜨고, 그 위에 연 팝업이 도움말을 닫는다 (the level's help message opens the help; a popup opened over it closes it)
            UI.StartHelpMessage(1);
            Tap("Canvas/PanelGame/HelpMessage");
            Assert.NotNull(GameObject.FindObjectOfType<PopupHelpControl>());
            Tap("Canvas/PanelPopupConfig/PopupBackground/ButtonClose");
            UI.OpenConfigPopup();
            run.Steps(1);
            Assert.Null(GameObject.FindObjectOfType<PopupHelpControl>());
            Assert.NotNull(GameObject.FindObjectOfType<PopupConfigControl>());
        }
    }

    [Fact]
    public void AMarketListingIsBoughtAndCancelledAndTwoAddedButNotWithoutAPrice()
    {
        using (GameRun run = GameRun.InTown())
        {
            const string Exchange = "Canvas/PanelPopupExchangeShop/";

            UI.OpenExchangeShopPopup();
            run.StepUntil(() => Find(Exchange + "PopupBackground/Display0/ScrollView/Viewport/Content").childCount == 2);
            Tap(Exchange + "PopupBackground/Display0/ScrollView/Viewport/Content/11111111-1111-1111-1111-111111111111");
            Tap(Exchange + "PopupInfo/ImageItemInfo/ButtonSection/ButtonPurchase");
            run.StepUntil(() => Hero.InventoryList.Exists(a => a.SlotNo == 12));

            Shown<Toggle>(Exchange + "PopupBackground/Toggles/Toggle1").isOn = true;
            run.StepUntil(() => Find(Exchange + "PopupBackground/Display1/SellBoard/Viewport/Content").childCount == 1);
            Tap(Exchange + "PopupBackground/Display1/SellBoard/Viewport/Content/33333333-3333-3333-3333-333333333333");
            run.Built(Exchange + "PopupProduct");
            Tap(Exchange + "PopupProduct/PopupBackground/ButtonSection/ButtonCancel");
            run.StepUntil(() => Hero.InventoryList.Exists(a => a.SlotNo == 13));

            // 인벤토리의 재료 묶음을 다이아 5 에 판다 (the stack of materials in slot 5 put up for 5 diamonds)
            Transform inventory = Find(Exchange + "PopupBackground/Display1/Inventory/Viewport/Content");
            run.StepUntil(() => Child(inventory.GetChild(4), "Slot99") != null);
            // 가격 없이는 올리지 못한다 (with no price keyed, the sale is refused and the stack stays)
            Tap(Child(inventory.GetChild(0), "Slot5"));
            Tap(Exchange + "PopupInfo/ImageItemInfo/ButtonSection/ButtonRegister");
            Tap(Exchange + "PopupProduct/PopupBackground/ButtonSection/ButtonRegister");
            run.StepUntil(() => Toasted("A24_TXT_047"));
            run.Steps(10);
            Assert.True(Hero.InventoryList.Exists(a => a.SlotNo == 5));
            // two sales in a row: one of slot 5's stack for 5 diamonds, one of slot 6's for 7; the bag keeps the rest
            foreach ((int nSlot, string sPrice) in new[] { (5, "5"), (6, "7") })
            {
                Tap(Child(inventory.GetChild(0), "Slot" + nSlot));
                Tap(Exchange + "PopupInfo/ImageItemInfo/ButtonSection/ButtonRegister");
                Tap(Exchange + "PopupProduct/PopupBackground/PriceSection/ButtonInput");
                foreach (string sKey in new[] { sPrice, "Ok" })
                    Tap(Exchange + "PopupCalculator/PopupBackground/NumberList/Button" + sKey);
                Tap(Exchange + "PopupProduct/PopupBackground/ButtonSection/ButtonRegister");
                run.StepUntil(() => Hero.InventoryList.Find(a => a.SlotNo == nSlot).Count == 4);
            }
            // 내 판매 목록: 올린 두 판매 (my listings: the two sales put up, the cancelled one gone)
            Transform board = Find(Exchange + "PopupBackground/Display1/SellBoard/Viewport/Content");
            run.StepUntil(() => board.GetChild(1).Find("TextName").gameObject.activeSelf);
            Assert.Equal(Config.instance.ItemList.Find(i => i.ItemId == 2301).Name, board.GetChild(0).Find("TextName").GetComponent<Text>().text);
            Assert.Equal(Config.instance.ItemList.Find(i => i.ItemId == 2303).Name, board.GetChild(1).Find("TextName").GetComponent<Text>().text);
            // 올린 판매를 취소하면 그 아이템이 돌아온다 (the first sale shown as put up and cancelled: its stone comes back)
            Tap(board.GetChild(0));
            run.StepUntil(() => Find(Exchange + "PopupProduct/PopupBackground/ItemSection/TextName").GetComponent<Text>().text == Config.instance.ItemList.Find(i => i.ItemId == 2301).Name);
            Tap(Exchange + "PopupProduct/PopupBackground/ButtonSection/ButtonCancel");
            run.StepUntil(() => Hero.GetItemCount(2301) == 5);
        }
    }

    [Fact]
    public void ATradeBegunByAnotherHeroIsAcceptedNotConfirmedBeforeTheLockThenGivenGoldLockedConfirmedAndCancelled()
    {
        using (GameRun run = GameRun.InTown())
        {
            const string Deal = "Canvas/PanelPopupDeal/PopupDealInventory/";
            run.Servers.Push((ClientCommon.ServerEventName)ClientCommon.ClientEventName.TradeBegin, new ClientCommon.ServerEventBody.SEBTradeBeginEventBody { name = "Otherhero" });
            run.StepUntil(() => GameObject.FindObjectOfType<PopupDealControl>() != null && Find("Canvas/PanelPopupDeal/PopupDealRequested/ButtonOk") != null);
            Tap("Canvas/PanelPopupDeal/PopupDealRequested/ButtonOk");
            run.StepUntil(() => Find(Deal + "ImageLeft/ImageBottom/ButtonLock") != null);

            // 기본 능력치 넷의 칼날 다음의 칼날은 그 두 공격력만 보인다 (the blade after a blade of four base stats shows its two attacks only)
            HeroGear blade = (HeroGear)Hero.InventoryList.Find(a => a.SlotNo == 1).SlotItem;
            blade.Strength = 5;
            blade.Agility = 5;
            Tap(Deal + "ImageRight/ImageInventory/List/Grid0/InvenItem001");
            Tap(Deal + "ImageRight/ImageInventory/List/Grid0/InvenItem003");
            Transform stats = Find("Canvas/PanelPopupDeal/PopupEquipmentInfo/EquipmentInfo/ImageEquipmentInfo/TextOption");
            Assert.Equal(new[] { "TextOpt1", "TextOpt2" }, ShownStatRows(stats));

            // 잠그기 전의 확인은 거절된다 (confirming before the lock is refused)
            Tap(Deal + "ImageLeft/ImageBottom/ButtonDeal");
            run.StepUntil(() => Toasted("A22_TXT_016"));
            run.Steps(10);
            Assert.True(Find(Deal + "ImageLeft/ImageBottom/ButtonDeal").gameObject.activeSelf);

            Tap(Deal + "ImageLeft/ImageMyInven/ImageGold");
            foreach (string sKey in new[] { "1", "0", "0", "0", "Ok" })
                Tap("Canvas/PanelPopupDeal/PopupGoldInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + sKey);
            run.StepUntil(() => Find(Deal + "ImageLeft/ImageMyInven/ImageGold/Text").GetComponent<Text>().text == "1,000");
            // 상대가 잠그고 500 골드를 올린다 (he locks and puts up 500 gold: his, not the hero's)
            run.Servers.Push((ClientCommon.ServerEventName)ClientCommon.ClientEventName.TradeLock, new ClientCommon.ServerEventBody.SEBTradeLockEventBody());
            run.Servers.Push((ClientCommon.ServerEventName)ClientCommon.ClientEventName.TradeRegisterGold, new ClientCommon.ServerEventBody.SEBTradeRegisterGoldEventBody { gold = 500 });
            run.StepUntil(() => Find(Deal + "ImageLeft/ImageTargetInven/ImageGold/Text").GetComponent<Text>().text == "500");
            // 그의 잠금만으로의 확인도 거절된다 (confirming with his lock alone is refused too)
            Tap(Deal + "ImageLeft/ImageBottom/ButtonDeal");
            run.Steps(10);
            Assert.True(Find(Deal + "ImageLeft/ImageBottom/ButtonDeal").gameObject.activeSelf);
            Tap(Deal + "ImageLeft/ImageBottom/ButtonLock");
            run.StepUntil(() => !Find(Deal + "ImageLeft/ImageBottom/ButtonLock").GetComponent<Button>().interactable);
            Tap(Deal + "ImageLeft/ImageBottom/ButtonDeal");
            run.StepUntil(() => !Find(Deal + "ImageLeft/ImageBottom/ButtonDeal").gameObject.activeSelf);
            Tap(Deal + "ButtonClose");
            run.StepUntil(() => GameObject.FindObjectOfType<PopupDealControl>() == null);
            Assert.Equal(100000, Hero.Gold); // the cancel's reply gives the hero's gold back as it was
        }
    }
}
