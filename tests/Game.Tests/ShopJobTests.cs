using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopJobTests
{
    const string Buy = "PopupEquipmentInfo/EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy";

    [Fact]
    public void AProductIsBoughtInEachShopAndTooLittleGoldShowsWhereToEarnIt()
    {
        using (GameRun run = GameRun.InTown())
        {
            GameUI gameUI = GameObject.FindObjectOfType<GameUI>();
            Character hero = Config.instance.SelectedPlayCharacter;

            gameUI.OpenMarketPopup();
            Press("PanelPopupShop/PopupBackground/ImageFrontMenu/ButtonNpc0");
            Press("PanelPopupVarietyShop/PopupBackground/Displays/Display1/ImageItems/Scroll View/Viewport/Content/item0");
            Press("PanelPopupVarietyShop/" + Buy);
            run.StepUntil(() => hero.Gold == 99900 && hero.InventoryList.Find(a => a.SlotNo == 0).Count == 21);
            Press("PanelPopupVarietyShop/PopupBackground/Displays/Display1/ImageItems/Scroll View/Viewport/Content/item1");
            Press("PanelPopupVarietyShop/" + Buy);
            Assert.NotNull(GameObject.FindObjectOfType<PopupGetWayControl>());
            Assert.Equal(99900, hero.Gold);
            Press("PanelPopupGetWay/PopupBackground/ButtonClose");
            Press("PanelPopupVarietyShop/PopupBackground/ButtonClose");

            // 판매의 응답이 금화를 정한다 (the sale's reply sets the gold: set apart, it shows the luxury shop's sale answered)
            hero.Gold = 0;
            gameUI.OpenLuxuryMarketPopup();
            run.StepUntil(() => At("PanelPopupLuxuryShop/PopupBackground/Displays/Display0") != null);
            Tab("PanelPopupLuxuryShop/PopupBackground/Toggles/Toggle2");
            Press("PanelPopupLuxuryShop/PopupBackground/Displays/Display2/ImageItems/Scroll View/Viewport/Content/item0");
            Press("PanelPopupLuxuryShop/" + Buy);
            run.StepUntil(() => hero.Gold == 99900);
            Press("PanelPopupLuxuryShop/PopupBackground/ButtonClose");

            hero.OwnGold = 1000;
            DailyExchangeProduct exchange = Config.instance.DailyExchangeProductList[0];
            gameUI.OpenDailyExchangeMarketPopup();
            run.StepUntil(() => At("PanelPopupDailyExchangeShop/PopupBackground/Displays/Display0") != null);
            Press("PanelPopupDailyExchangeShop/PopupBackground/Displays/Display0/ImageBackground/ButtonChange");
            run.StepUntil(() => exchange.ExchangedCount == 1);
            Press("PanelPopupDailyExchangeShop/PopupBackground/ButtonClose");

            gameUI.OpenGachaMarketPopup();
            run.StepUntil(() => At("PanelPopupGachaShop/PopupBackground/Displays/Display0") != null);
            Press("PanelPopupGachaShop/PopupBackground/Displays/Display0/Scroll View/Viewport/Content/item1/ButtonPick");
            Press("PanelPopupGachaShop/PopupGachaDetail/Background/Button1");
            run.StepUntil(() => hero.Dia == 900 && hero.PickProductList.Count == 1);
        }
    }

    [Fact]
    public void ADiamondPackAndAPackageBoughtStayUnpaid()
    {
        using (GameRun run = GameRun.InTown())
        {
            GameUI gameUI = GameObject.FindObjectOfType<GameUI>();
            Character hero = Config.instance.SelectedPlayCharacter;

            gameUI.OpenLuxuryMarketPopup();
            run.StepUntil(() => At("PanelPopupLuxuryShop/PopupBackground/Displays/Display0/ImageBottomBackground/ImageItems/Scroll View/Viewport/Content/item9001/Button") != null);
            Press("PanelPopupLuxuryShop/PopupBackground/Displays/Display0/ImageBottomBackground/ImageItems/Scroll View/Viewport/Content/item9001/Button");
            Press("PanelPopupLuxuryShop/PopupBuyDia/PopupBackground/ImageInnerDetail/ButtonOk");
            run.StepUntil(() => AlertShown("A21_TXT_075"));
            Tap(GameObject.Find("Canvas2").transform.Find("Modal Panel/Model Dialogue Panel/Button Panel/Button1"));
            Press("PanelPopupLuxuryShop/PopupBackground/ButtonClose");

            gameUI.OpenPackagePopup();
            run.StepUntil(() => At("PanelPackage/ButtonBuy/Text").GetComponent<Text>().text == "$1.99");
            Press("PanelPackage/ButtonBuy");
            run.StepUntil(() => AlertShown("A21_TXT_075"));
            Assert.Equal(1000, hero.Dia);
            Assert.Equal(0, hero.TotalPurchasedDia);
        }
    }

    [Fact]
    public void AVipGiftPackALevelUpPackageALoginAndADay30RewardAreTaken()
    {
        using (GameRun run = GameRun.InTown())
        {
            GameUI gameUI = GameObject.FindObjectOfType<GameUI>();
            Character hero = Config.instance.SelectedPlayCharacter;

            // VIP 1 에 이른 영웅 (a hero at VIP level 1, whose gift pack may be claimed)
            hero.VIPLevel = 1;
            gameUI.OpenVIPPopup();
            Press("PanelPopupVip/PopupBackground/Displays/Display0/ImageBottomRight/ImageVipGiftPack/ButtonGetItem");
            run.StepUntil(() => !Config.instance.VIPLevelList[0].Rewardable);
            Press("PanelPopupVip/PopupBackground/ButtonClose");

            gameUI.OpenSpecialEventPopup();
            run.StepUntil(() => Built("PanelPopupSpecialEvent/PopupBackground/LevelUpPackage_Display"));
            Press("PanelPopupSpecialEvent/PopupBackground/LevelUpPackage_Display/Background/Frame/Scroll View/Viewport/Content/Item0/Description/Item/Buttons/Button_Receive");
            run.StepUntil(() => Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList[0].IsRewarded);
            Assert.False(At("PanelPopupSpecialEvent/PopupBackground/LevelUpPackage_Display/Background/Frame/Scroll View/Viewport/Content/Item1/Description/Item/Buttons/Button_Receive").gameObject.activeSelf);
            Press("PanelPopupSpecialEvent/PopupBackground/ButtonClose");

            // 30일 카드를 산 영웅 (a hero who has the 30-day card; the store leaves a purchase unpaid)
            Config.instance.Day30RewardEvent.StartDate = Config.instance.GameConfig.GetCurrentServerTime().Date;
            Config.instance.Day30RewardEvent.EndDate = Config.instance.Day30RewardEvent.StartDate.Value.AddDays(29);
            gameUI.OpenRewardsPopup(1);
            run.StepUntil(() => At("PanelPopupReward/PopupBackground/Displays/Display1/ImageReward/ButtonGetReward") != null);
            Press("PanelPopupReward/PopupBackground/Displays/Display1/ImageReward/ButtonGetReward");
            run.StepUntil(() => Config.instance.Day30RewardEvent.Day30RewardList[0].IsRewarded);
            Tab("PanelPopupReward/PopupBackground/Toggles/Toggle5");
            Press("PanelPopupReward/PopupBackground/Displays/Display5/ImageItem/Scroll View/Viewport/Content/CumulativeAttr0/ButtonGetItem");
            run.StepUntil(() => Config.instance.AccumulateLoginRewardList[0].ReceivedLoginCount == 1);
        }
    }

    [Fact]
    public void SettingsChangedAndHelpOpenedFromItsMessage()
    {
        using (GameRun run = GameRun.InTown())
        {
            GameUI gameUI = GameObject.FindObjectOfType<GameUI>();
            Character hero = Config.instance.SelectedPlayCharacter;

            gameUI.OpenGameSettingPopup();
            run.Steps(1);
            PopupGameSettingControl setting = GameObject.FindObjectOfType<PopupGameSettingControl>();
            Scrollbar hpRate = At("PanelPopupGameSetting/PopupBackground/Display0/Image0/Scroll Bar").GetComponent<Scrollbar>();
            hpRate.value = 0.45f;
            setting.OnValueChangedHPScroll(hpRate);
            setting.OnHpSettingPointerUp();
            Assert.Equal(45, hero.HpPotionAutoRate);
            Press("PanelPopupGameSetting/PopupBackground/Buttons/Button0");
            bool bLootPotion = !hero.IsLootPotion;
            At("PanelPopupGameSetting/Popup/RootPopup/PopupBackground/ImageBg/Toggles/Toggle6").GetComponent<Toggle>().isOn = bLootPotion;
            run.StepUntil(() => hero.IsLootPotion == bLootPotion);
            Press("PanelPopupGameSetting/PopupBackground/ButtonClose");

            gameUI.OpenConfigPopup();
            run.Steps(1);
            At("PanelPopupConfig/PopupBackground/ImageGame/Items/GameItem1").GetComponent<Toggle>().isOn = false;
            run.StepUntil(() => hero.WhisperRefused);

            // 도움말: 레벨 1 의 도움말이 뜨고, 그 위에 연 팝업이 도움말을 닫는다 (the level's help message opens the help; a popup opened over it closes it)
            gameUI.StartHelpMessage(1);
            Press("PanelGame/HelpMessage");
            Assert.NotNull(GameObject.FindObjectOfType<PopupHelpControl>());
            Press("PanelPopupConfig/PopupBackground/ButtonClose");
            gameUI.OpenConfigPopup();
            run.Steps(1);
            Assert.Null(GameObject.FindObjectOfType<PopupHelpControl>());
            Assert.NotNull(GameObject.FindObjectOfType<PopupConfigControl>());
        }
    }

    [Fact]
    public void AMarketListingIsAddedBoughtAndCancelled()
    {
        using (GameRun run = GameRun.InTown())
        {
            GameUI gameUI = GameObject.FindObjectOfType<GameUI>();
            Character hero = Config.instance.SelectedPlayCharacter;
            const string Exchange = "PanelPopupExchangeShop/";

            gameUI.OpenExchangeShopPopup();
            run.StepUntil(() => At(Exchange + "PopupBackground/Display0/ScrollView/Viewport/Content").childCount == 2);
            Press(Exchange + "PopupBackground/Display0/ScrollView/Viewport/Content/11111111-1111-1111-1111-111111111111");
            Press(Exchange + "PopupInfo/ImageItemInfo/ButtonSection/ButtonPurchase");
            run.StepUntil(() => hero.InventoryList.Exists(a => a.SlotNo == 12));

            Tab(Exchange + "PopupBackground/Toggles/Toggle1");
            run.StepUntil(() => At(Exchange + "PopupBackground/Display1/SellBoard/Viewport/Content").childCount == 1);
            Press(Exchange + "PopupBackground/Display1/SellBoard/Viewport/Content/33333333-3333-3333-3333-333333333333");
            run.StepUntil(() => Built(Exchange + "PopupProduct"));
            Press(Exchange + "PopupProduct/PopupBackground/ButtonSection/ButtonCancel");
            run.StepUntil(() => hero.InventoryList.Exists(a => a.SlotNo == 13));

            // 인벤토리의 재료 묶음을 다이아 5 에 판다 (the stack of materials in slot 5 put up for 5 diamonds)
            Transform inventory = At(Exchange + "PopupBackground/Display1/Inventory/Viewport/Content");
            run.StepUntil(() => Child(inventory.GetChild(4), "Slot99") != null);
            Tap(Child(inventory.GetChild(0), "Slot5"));
            Press(Exchange + "PopupInfo/ImageItemInfo/ButtonSection/ButtonRegister");
            Press(Exchange + "PopupProduct/PopupBackground/PriceSection/ButtonInput");
            foreach (string sKey in new[] { "5", "Ok" })
                Press(Exchange + "PopupCalculator/PopupBackground/NumberList/Button" + sKey);
            Press(Exchange + "PopupProduct/PopupBackground/ButtonSection/ButtonRegister");
            run.StepUntil(() => !hero.InventoryList.Exists(a => a.SlotNo == 5));
        }
    }

    [Fact]
    public void ATradeBegunByAnotherHeroIsAcceptedGivenGoldLockedConfirmedAndCancelled()
    {
        using (GameRun run = GameRun.InTown())
        {
            const string Deal = "PanelPopupDeal/PopupDealInventory/";
            run.Servers.Push((ClientCommon.ServerEventName)ClientCommon.ClientEventName.TradeBegin, new ClientCommon.ServerEventBody.SEBTradeBeginEventBody { name = "Otherhero" });
            run.StepUntil(() => GameObject.FindObjectOfType<PopupDealControl>() != null && At("PanelPopupDeal/PopupDealRequested/ButtonOk") != null);
            Press("PanelPopupDeal/PopupDealRequested/ButtonOk");
            run.StepUntil(() => At(Deal + "ImageLeft/ImageBottom/ButtonLock") != null);

            Press(Deal + "ImageLeft/ImageMyInven/ImageGold");
            foreach (string sKey in new[] { "1", "0", "0", "0", "Ok" })
                Press("PanelPopupDeal/PopupGoldInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + sKey);
            run.StepUntil(() => At(Deal + "ImageLeft/ImageMyInven/ImageGold/Text").GetComponent<Text>().text == "1,000");
            Press(Deal + "ImageLeft/ImageBottom/ButtonLock");
            run.StepUntil(() => !At(Deal + "ImageLeft/ImageBottom/ButtonLock").GetComponent<Button>().interactable);
            Press(Deal + "ImageLeft/ImageBottom/ButtonDeal");
            run.StepUntil(() => At(Deal + "ImageLeft/ImageBottom/ButtonDealCancel").gameObject.activeSelf);
            Press(Deal + "ButtonClose");
            run.StepUntil(() => GameObject.FindObjectOfType<PopupDealControl>() == null);
        }
    }

    static bool AlertShown(string sText)
    {
        Transform modal = GameObject.Find("Canvas2").transform.Find("Modal Panel");
        return modal.gameObject.activeSelf && modal.Find("Model Dialogue Panel/Question Panel/Text").GetComponent<Text>().text.StartsWith(sText);
    }

    /// <summary>Whether the screen holds the path yet; unlike a lookup, it asks no placeholder for a child.</summary>
    static bool Built(string sPath)
    {
        Transform t = GameObject.Find("Canvas").transform;
        foreach (string sName in sPath.Split('/'))
            t = t == null ? null : Child(t, sName);
        return t != null;
    }

    /// <summary>The child of that name the screen holds, or null.</summary>
    static Transform Child(Transform parent, string sName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == sName)
                return parent.GetChild(i);
        }
        return null;
    }

    static Transform At(string sPath)
    {
        return GameObject.Find("Canvas").transform.Find(sPath);
    }

    /// <summary>A tap: the button selected, as the event system does, then clicked.</summary>
    static void Press(string sPath)
    {
        Tap(At(sPath));
    }

    static void Tap(Transform t)
    {
        Button button = t.GetComponent<Button>();
        button.Select();
        button.onClick.Invoke();
    }

    /// <summary>A tab tapped: its toggle turned on (the tabs' group, which the popup's prefab holds, turns the one before it off).</summary>
    static void Tab(string sPath)
    {
        Toggle toggle = At(sPath).GetComponent<Toggle>();
        toggle.isOn = false;
        toggle.isOn = true;
    }
}
