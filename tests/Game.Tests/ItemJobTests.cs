using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The item jobs from the town, as a player presses through them: slots and the buttons the code wires are pressed,
/// the handlers the screens' inspectors wire (page toggles, info buttons) are called. The hero is the data's new hero.
/// </summary>
public class ItemJobTests
{
    const string Bag = "Canvas/PanelPopupCharacter/PopupBackground/Display1/";
    const string Refinery = "Canvas/PanelPopupRefinery/PopupBackground/";
    const string AlertApply = "Canvas/PanelPopupRefinery/PopupAlert/PopupBackground/ButtonApply";
    const string Warehouse = "Canvas/PanelPopupWarehouse/";
    const string Item = "EquipmentInfo/ImageItemInfo/";
    const string Gear = "EquipmentInfo/ImageEquipmentInfo/Buttons/";

    static InventorySlot Slot(int nSlotNo) { return Hero.InventoryList.Find(a => a.SlotNo == nSlotNo); }

    [Fact]
    public void TheBagUsesDividesSellsExtendsEquipsSwapsDisassemblesAndArranges()
    {
        using (GameRun run = GameRun.InTown())
        {
            // HUD 의 물약 칸에 고른 물약 (the potion picked for the HUD's potion slot)
            UI.OnPotionPointerDown();
            UI.OpenPotionPopup(1);
            Tap("Canvas/PanelPotion/Background/ScrollView/Viewport/Content/Potion1");
            OpenBag(run);
            Tap(Bag + "ImageInventory/List/Grid0/InvenItem000");
            Info(Item + "Buttons/ButtonUse").OnUseHeroItem();
            run.StepUntil(() => Slot(0).Count == 19);

            // 나누기: 스테퍼는 묶음 전체에서 시작하고, 전체는 나뉘지 않는다 (the stepper starts at the whole stack, which is not divided)
            run.StepUntil(() => Object.FindObjectOfType<PopupCharacterControl>().HpCoolTime <= 0);
            Tap(Bag + "ImageInventory/List/Grid0/InvenItem000");
            Assert.Equal("19", Stepper().text);
            Info(Item + "Buttons/ButtonDiv").OnSplitHeroItem();
            run.Steps(10);
            Assert.Null(Slot(12));
            Assert.Equal(19, Slot(0).Count);
            Tap(Bag + "ImageInventory/List/Grid0/InvenItem000");
            StepDownTo("2");
            Info(Item + "Buttons/ButtonDiv").OnSplitHeroItem();
            run.StepUntil(() => Slot(12) != null);
            Assert.Equal(new[] { 17, 2 }, new[] { Slot(0).Count, Slot(12).Count });

            Tap(Bag + "ImageInventory/List/Grid0/InvenItem005");
            StepDownTo("3");
            Info(Item + "Buttons/ButtonSell").OnSellHeroItem();
            run.StepUntil(() => Hero.OwnGold == 30);
            Assert.Equal(2, Slot(5).Count);

            // 물약 하나를 팔면 HUD 의 물약 칸이 새 수를 보인다 (a potion sold: the HUD's potion slot shows the new count)
            Tap(Bag + "ImageInventory/List/Grid0/InvenItem012");
            StepDownTo("1");
            Info(Item + "Buttons/ButtonSell").OnSellHeroItem();
            run.StepUntil(() => Slot(12).Count == 1);
            Assert.Equal("18", Find("Canvas/PanelMenuRight/ButtonPotion/TextCount").GetComponent<Text>().text);

            // 슬롯 39 까지는 가진 다이아보다 비싸다 (up to slot 39 costs more diamonds than the hero has)
            Tap(Bag + "ImageInventory/List/Grid1/InvenItem039");
            Info("ImageExtendSlot/ButtonExtend").OnExtendSlots();
            Tap(Bag + "ImageInventory/List/Grid1/InvenItem030");
            Info("ImageExtendSlot/ButtonExtend").OnExtendSlots();
            run.StepUntil(() => Hero.Dia == 800);
            Assert.Equal(31, Hero.InventorySlotCount);

            Tap(Bag + "ImageInventory/List/Grid0/InvenItem002");
            Info(Gear + "ButtonWear").OnPutOnGear();
            run.StepUntil(() => Hero.GetEquippedHeroGear(9) != null && Slot(2) == null);
            Tap(Bag + "ImageCenterBackground/Inventory/Equipments/Eqmt09/InvenItem");
            Info(Gear + "ButtonOff").OnTakeOffGear();
            run.StepUntil(() => Hero.GetEquippedHeroGear(9) == null && Slot(2) != null);

            Tap(Bag + "ImageInventory/List/Grid0/InvenItem001");
            Info(Gear + "ButtonWear").OnPutOnGear();
            run.StepUntil(() => Hero.GetEquippedHeroGear(6).AccountHeroGearId.EndsWith("2301"));
            Assert.Equal(101, ((HeroGear)Slot(1).SlotItem).GearId);

            // 등급 1 을 고르면 옷이 든다; 칼 하나를 더한다 (grade 1 picks the suit; a blade is added)
            Tap(Bag + "Inventory/ButtonDisassemble");
            Tap(Bag + "ImageInventory/List/Grid0/InvenItem003");
            Tap(Bag + "ImageCenterBackground/Disassemble/ButtonDisassemble");
            run.StepUntil(() => Hero.MagicPowder == 1005);
            Assert.Null(Slot(2));
            Assert.Null(Slot(3));

            Tap(Info().transform.Find("ImageDisassembleAcqList/ButtonConfirm"));
            // the arranged bag holds what the bag held, the disassembled gear not among it
            System.Func<string[]> held = () => Hero.InventoryList.Select(a => (a.SlotItem is HeroGear gear ? gear.AccountHeroGearId : a.SlotItemId.ToString()) + "x" + a.Count).OrderBy(a => a).ToArray();
            string[] before = held();
            InventorySlot first = Slot(0);
            Tap(Bag + "Inventory/ButtonArrange");
            run.StepUntil(() => Slot(0) != first);
            Assert.Equal(before, held());
        }
    }

    [Fact]
    public void TheNextGearsInfoKeepsNoRowOfAGearOfFourBaseStats()
    {
        using (GameRun run = GameRun.InTown())
        {
            // 힘과 민첩을 더한 칼날 (a blade with strength and agility besides its two attacks: four base stats), then the other blade
            HeroGear blade = (HeroGear)Slot(1).SlotItem;
            blade.Strength = 5;
            blade.Agility = 5;
            OpenBag(run);
            Tap(Bag + "ImageInventory/List/Grid0/InvenItem001");
            Tap(Bag + "ImageInventory/List/Grid0/InvenItem003");
            // 그 정보는 그 두 공격력만 보인다 (its info shows its two attacks only)
            Transform stats = Info().transform.Find("EquipmentInfo/ImageEquipmentInfo/TextOption");
            Assert.Equal(new[] { "TextOpt1", "TextOpt2" }, ShownStatRows(stats));
        }
    }

    [Fact]
    public void ABagStepOfFewerSecondsThanDiamondsIsExtended()
    {
        using (GameRun run = GameRun.Played())
        {
            // slot 30's step takes 150 seconds for its 200 diamonds, which the hero has
            foreach (LitJson.JsonData recipe in run.Servers.WebReply("game", "GamePacketDatas")["gameDatas"]["inventorySlotExtendRecipes"])
                if ((int)recipe["slotNo"] == 30)
                    recipe["requiredTime"] = 150;
            run.StepUntil(() => Object.FindObjectOfType<Town>() != null && TownController.Inst.FindPlayer() != null && !UI.IsSceneChanging);
            OpenBag(run);
            run.StepUntil(() => Find(Bag + "ImageInventory/List/Grid1/InvenItem030") != null);
            Tap(Bag + "ImageInventory/List/Grid1/InvenItem030");
            Info("ImageExtendSlot/ButtonExtend").OnExtendSlots();
            run.StepUntil(() => Hero.InventorySlotCount == 31);
        }
    }

    [Fact]
    public void GearIsReinforcedEnchantedRunedInheritedAndComposedButNotPastTheGold()
    {
        using (GameRun run = GameRun.InTown())
        {
            HeroGear blade = (HeroGear)Slot(1).SlotItem;
            GoRefinery(run, "ImageCenterBackground/Inventory/Equipments/Eqmt06/InvenItem", 11);
            Tap(Refinery + "ReinforcementRefinery(Clone)/LeftDisplay/Display0/ButtonApply");
            run.Steps(20);
            Assert.Equal(2, Hero.GetEquippedHeroGear(6).EnchantLevel);
            Assert.Equal(100000, Hero.Gold);

            GoRefinery(run, "ImageInventory/List/Grid0/InvenItem001", 11);
            Tap(Refinery + "ReinforcementRefinery(Clone)/LeftDisplay/Display0/ButtonApply");
            Tap(AlertApply);
            run.StepUntil(() => blade.EnchantLevel == 1);
            Assert.Equal(99900, Hero.Gold);

            // 원소 선택 팝업이 먼저 뜬다: 그 적용, 그리고 화면의 적용 (the element picker comes up first: its apply, then the page's)
            GoRefinery(run, "ImageInventory/List/Grid0/InvenItem001", 12);
            // 칼날의 원소가 보이고 골라져 있다 (the blade's element, of its material 30nn, shown and picked)
            Assert.True(Shown<Toggle>("Canvas/PanelPopupRefinery/PopupSelectElement/PopupBackground/ImageBoard/Toggles/Toggle" + (blade.attrEnchantMaterialItemId % 100 - 1)).isOn);
            Tap("Canvas/PanelPopupRefinery/PopupSelectElement/PopupBackground/ButtonApply");
            Assert.False(Find("Canvas/PanelPopupRefinery/PopupSelectElement").gameObject.activeSelf);
            Tap(Refinery + "ReinforcementRefinery(Clone)/LeftDisplay/Display1/ButtonApply");
            run.StepUntil(() => blade.AttrEnchantLevel == 1);

            GoRefinery(run, "ImageInventory/List/Grid0/InvenItem001", 13);
            Tap(Refinery + "ReinforcementRefinery(Clone)/LeftDisplay/Display2/ButtonApply");
            run.StepUntil(() => blade.HeroGearRuneList.Count == 1);

            // 장착한 +2 칼에서 칼날로 (from the equipped +2 sword into the blade)
            GoRefinery(run, "ImageInventory/List/Grid0/InvenItem001", 11);
            Tap(Refinery + "ReinforcementRefinery(Clone)/Toggles/Button1");
            Tap(Refinery + "InheritRefinery(Clone)/RightDisplay/Equipped/Mask/Board/RefineryItem(Clone)/Slot");
            Tap(Refinery + "InheritRefinery(Clone)/RightDisplay/Inventory/Mask/Board/RefineryItem(Clone)/Slot");
            Tap(Refinery + "InheritRefinery(Clone)/ButtonApply");
            run.StepUntil(() => blade.EnchantLevel == 2);

            // 같은 칼날 둘이 재료로 골라진다 (the two blades alike are picked to compose with)
            GoRefinery(run, "ImageInventory/List/Grid0/InvenItem001", 21);
            Tap(Refinery + "EnchantRefinery(Clone)/LeftDisplay/Display0/ButtonApply");
            run.StepUntil(() => blade.GearId == 2302);
            Assert.Equal(990, Hero.MagicPowder);
            // 합성된 칼날은 응답의 능력치를 가진다 (the composed blade holds the reply's stats: its attack 30, and 10 of its +2)
            Assert.Equal(30 + 10, blade.PhysicalOffense);
            Assert.Null(Slot(3));

            // 합성 작업장의 칼날 정보, 그 룬 버튼 (42): 강화 작업장의 룬 화면, 그리고 닫힌다 (the enchant workshop's blade info, its rune button, code 42: the reinforcement workshop's rune page; then closed)
            Tap(Refinery + "EnchantRefinery(Clone)/RightDisplay/Inventory/Mask/Board/RefineryItem(Clone)/Slot");
            Tap("Canvas/PanelPopupRefinery/PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionPiercing/Button");
            run.Steps(10);
            Assert.NotNull(Find(Refinery + "ReinforcementRefinery(Clone)"));
            Tap(Refinery + "ButtonClose");
            run.StepUntil(() => Object.FindObjectOfType<PopupRefineryControl>() == null);
        }
    }

    [Fact]
    public void AMarbleAndTwoBeadsAreMadeButNotTenBeadsWithoutThePowder()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenRefineryPopup();
            run.Steps(10);
            Tap(Refinery + "ReinforcementRefinery(Clone)/Toggles/Button2");
            run.Steps(10);
            // 구슬 칸이 보이는 것이 만들어진다 (what the marble slot shows, in its info, is what is made)
            Tap(Refinery + "MakingRefinery(Clone)/RightDisplay/MarbleMakingList/Slots/Slot0/Slot");
            string sShown = Find("Canvas/PanelPopupRefinery/PopupInfo/ImageItemInfo/ItemName").GetComponent<Text>().text;
            Tap("Canvas/PanelPopupRefinery/PopupInfo/ImageItemInfo/ButtonClose");
            Tap(Refinery + "MakingRefinery(Clone)/RightDisplay/MarbleMakingList/Slots/Slot0/Tab");
            Tap(Refinery + "MakingRefinery(Clone)/LeftDisplay/Display3/ButtonApply");
            Tap(AlertApply);
            run.StepUntil(() => Slot(12) != null);
            Assert.Equal(new[] { 2, 1 }, new[] { Slot(8).Count, Slot(9).Count });
            Assert.Equal(sShown, Config.instance.ItemList.Find(a => a.ItemId == Slot(12).SlotItemId).Name);
            Tap(Refinery + "ButtonClose");

            // 구슬 만들기 쪽은 그 토글로 열린다 (the bead-making page opens through its toggle)
            UI.OpenPetPopup(1);
            run.Steps(20);
            Assert.False(Find("Canvas/PanelPopupPet/PopupBackground/Display1/BeadFabricating").gameObject.activeSelf);
            Choose("Canvas/PanelPopupPet/PopupBackground/Display1/BeadInventory/ToggleFabricating");
            Tap("Canvas/PanelPopupPet/PopupBackground/Display1/BeadFabricating/Button1Fabricating");
            run.StepUntil(() => Hero.BeadPowder == 40);
            Assert.Single(Hero.BeadInventoryList);
            run.Steps(150);
            Tap("Canvas/PanelPopupPet/PopupBackground/Display1/BeadFabricating/Button10Fabricating");
            run.Steps(20);
            Assert.Equal(40, Hero.BeadPowder);
            // 두 번째 구슬은 다른 칸의 다른 구슬이다 (a second bead is another bead, in another slot)
            Tap("Canvas/PanelPopupPet/PopupBackground/Display1/BeadFabricating/Button1Fabricating");
            run.StepUntil(() => Hero.BeadInventoryList.Count == 2);
            Assert.Equal(new[] { 0, 1 }, Hero.BeadInventoryList.Select(b => b.SlotNo).OrderBy(n => n));
            Assert.NotEqual(Hero.BeadInventoryList[0].HeroBead.AccountHeroBeadId, Hero.BeadInventoryList[1].HeroBead.AccountHeroBeadId);

            // 구슬 1 을 구슬 2 로 올리면 그 정보가 답의 레벨을 보인다 (bead 1 levelled up with bead 2 as material: its info shows the reply's level)
            string sFabricating = "Canvas/PanelPopupPet/PopupBackground/Display1/BeadInventory/ToggleFabricating";
            string sBeads = "Canvas/PanelPopupPet/PopupBackground/Display1/BeadInventory/Inventory/Viewport/Content/GameObject/";
            run.Steps(150);
            Shown<Toggle>(sFabricating).isOn = false;
            Tap(sBeads + "0");
            Tap("Canvas/PanelPopupPet/PopupBeadInfo/PopupBackground/Sections/ButtonSection/ButtonLevelUp");
            Tap(sBeads + "1");
            Tap("Canvas/PanelPopupPet/PopupBackground/Display1/BeadLevelUp/BeadReinforcement/ButtonLevelUp");
            run.Steps(20);
            // 만들기 토글을 켰다 끄면 올리기 쪽에서 나온다 (the making toggle on and off leaves the level-up page)
            Choose(sFabricating);
            Shown<Toggle>(sFabricating).isOn = false;
            Tap(sBeads + "0");
            Assert.Equal("Lv 2", Find("Canvas/PanelPopupPet/PopupBeadInfo/PopupBackground/Sections/BeadSection/TextLevel").GetComponent<Text>().text);

            // 다시 구슬 3 으로 올리면 (40 exp, 모든 단계를 지난다) 최대 레벨이 목표다 (bead 1 again with a third bead: its 40 exp passes every level, the target is the max level's)
            Choose(sFabricating);
            Tap("Canvas/PanelPopupPet/PopupBackground/Display1/BeadFabricating/Button1Fabricating");
            run.StepUntil(() => Hero.BeadInventoryList.Count == 2);
            run.Steps(150);
            Shown<Toggle>(sFabricating).isOn = false;
            Tap(sBeads + "0");
            Tap("Canvas/PanelPopupPet/PopupBeadInfo/PopupBackground/Sections/ButtonSection/ButtonLevelUp");
            Tap(sBeads + "1");
            Assert.Equal("Lv 100", Find("Canvas/PanelPopupPet/PopupBackground/Display1/BeadLevelUp/BeadInfo/BeadSlot/ImageLevelBg/Text").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void TheWarehouseTakesAndGivesBackAnItemAndGoldIsExtendedAndArranged()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenWarehousePopup();
            run.StepUntil(() => Find(Warehouse + "PopupBackground/ImageInventory/List/Grid0/InvenItem005") != null);
            PopupWarehouseControl warehouse = Object.FindObjectOfType<PopupWarehouseControl>();
            // 자동 넣기를 끄고 (its button's handler) 돌 5 개 중 3 개를 넣고, 그중 2 개를 뺀다 (3 of the 5 stones in, 2 of them out)
            warehouse.AutoInsertOff();
            int nStone = Slot(5).SlotItemId;
            Tap(Warehouse + "PopupBackground/ImageInventory/List/Grid0/InvenItem005");
            StepUp(2);
            Tap(Warehouse + "PopupEquipmentInfo/EquipmentInfo/ImageItemInfo/Buttons/ButtonIn");
            run.StepUntil(() => Slot(5).Count == 2);
            InventorySlot stones = Hero.WarehouseList.Find(a => a.SlotItemId == nStone);
            Assert.Equal(3, stones.Count);
            Tap(Warehouse + "PopupBackground/ImageWarehouse/List/Grid0/WarehouseItem" + stones.SlotNo.ToString("000"));
            StepUp(1);
            Tap(Warehouse + "PopupEquipmentInfo/EquipmentInfo/ImageItemInfo/Buttons/ButtonOut");
            run.StepUntil(() => stones.Count == 1);
            Assert.Equal(4, Slot(5).Count);

            KeyGold(warehouse, "100");
            Tap(Warehouse + "PopupGoldManagement/PopupBackground/ButtonStorage");
            run.StepUntil(() => Hero.WarehouseGold == 1100);
            Assert.Equal(99900, Hero.Gold);
            // 금화 지갑 다음에 귀속 금화 지갑 (한 ToggleGroup): 귀속 금화 0 에서는 넣지 못한다 (the gold wallet, then the owned-gold wallet, in one group: refused, the owned gold being 0)
            KeyGold(warehouse, "100");
            Shown<Toggle>(Warehouse + "PopupGoldManagement/PopupBackground/ImageGoldManagement/Toggles/ToggleBelongGold").isOn = true;
            Tap(Warehouse + "PopupGoldManagement/PopupBackground/ButtonStorage");
            run.Steps(30);
            Assert.True(Toasted("A06_TXT_010"));
            KeyGold(warehouse, "100");
            Tap(Warehouse + "PopupGoldManagement/PopupBackground/ButtonGetBack");
            run.StepUntil(() => Hero.WarehouseGold == 1000);

            Tap(Warehouse + "PopupBackground/ImageWarehouse/List/Grid0/WarehouseItem020");
            Tap(Warehouse + "PopupExtendSlot/PopupBackground/ButtonExtend");
            run.StepUntil(() => Hero.WarehouseSlotCount == 21);

            // 정리된 창고는 창고가 가진 것을 가진다 (the arranged warehouse holds what the warehouse held)
            System.Func<string[]> stored = () => Hero.WarehouseList.Select(a => a.SlotItemId + "x" + a.Count).OrderBy(a => a).ToArray();
            string[] before = stored();
            InventorySlot first = Hero.WarehouseList[0];
            Shown<Button>(Warehouse + "PopupBackground/Warehouse/ButtonArrange");
            warehouse.OnArrangeWarehouse();
            run.StepUntil(() => Hero.WarehouseList[0] != first);
            Assert.Equal(before, stored());

            // 기본 능력치 넷의 칼날 다음의 칼날은 그 두 공격력만 보인다 (the blade after a blade of four base stats shows its two attacks only)
            HeroGear blade = (HeroGear)Slot(1).SlotItem;
            blade.Strength = 5;
            blade.Agility = 5;
            Tap(Warehouse + "PopupBackground/ImageInventory/List/Grid0/InvenItem001");
            Tap(Warehouse + "PopupBackground/ImageInventory/List/Grid0/InvenItem003");
            Transform stats = Find(Warehouse + "PopupEquipmentInfo/EquipmentInfo/ImageEquipmentInfo/TextOption");
            Assert.Equal(new[] { "TextOpt1", "TextOpt2" }, ShownStatRows(stats));
        }
    }

    /// <summary>The character popup at its bag page, as its left menu toggle's handler (inspector-wired) opens it.</summary>
    static void OpenBag(GameRun run)
    {
        UI.OpenCharacterPopup(1);
        run.Steps(5);
        Object.FindObjectOfType<PopupCharacterControl>().OnValueChangedLeftLeftMenu(Find("Canvas/PanelPopupCharacter/PopupBackground/Toggles/Toggle1").GetComponent<Toggle>());
        run.StepUntil(() => Find(Bag + "ImageInventory/List/Grid0/InvenItem000") != null);
    }

    /// <summary>The gear's info, from its slot in the bag page, and the info's enchant button for the workshop of that code.</summary>
    static void GoRefinery(GameRun run, string sSlot, int nCode)
    {
        if (Object.FindObjectOfType<PopupRefineryControl>() != null)
        {
            Tap(Refinery + "ButtonClose");
            run.Steps(10);
        }
        OpenBag(run);
        Tap(Bag + sSlot);
        Info(Gear + "ButtonEnch").OnGoRefinery(nCode);
        run.Steps(20);
    }

    /// <summary>The gold popup (its button's handler), the amount keyed on its dial and the gold toggle on.</summary>
    static void KeyGold(PopupWarehouseControl warehouse, string sGold)
    {
        Shown<Button>(Warehouse + "PopupBackground/Warehouse/ButtonGoldManagement");
        warehouse.DisplayGoldManagement();
        Tap(Warehouse + "PopupGoldManagement/PopupBackground/GoldQuantity/ButtonInputGoldQuantity");
        foreach (char c in sGold)
            Tap(Warehouse + "PopupGoldInput/PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + c);
        Tap(Warehouse + "PopupGoldInput/PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk");
        Shown<Toggle>(Warehouse + "PopupGoldManagement/PopupBackground/ImageGoldManagement/Toggles/ToggleGold").isOn = true;
    }

    /// <summary>The warehouse info's stepper pressed up that many times (its RepeatButton's click, which the code wires).</summary>
    static void StepUp(int nTimes)
    {
        for (int i = 0; i < nTimes; i++)
            Find(Warehouse + "PopupEquipmentInfo/EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton>().OnPointerClick(null);
    }

    static PopupCharacterPopupControl Info()
    {
        return Object.FindObjectOfType<PopupCharacterPopupControl>();
    }

    /// <summary>The info, once its button at that path is seen shown and enabled: the handler its inspector wires is called next.</summary>
    static PopupCharacterPopupControl Info(string sButton)
    {
        Shown<Button>(Info().transform.Find(sButton));
        return Info();
    }

    /// <summary>The info's stepper pressed down to that count.</summary>
    static void StepDownTo(string sCount)
    {
        for (int i = 0; i < 30 && Stepper().text != sCount; i++)
            Info(Item + "SellDiv/TextCount/Stepper/ButtonMinus").StepperMinus(Stepper());
        Assert.Equal(sCount, Stepper().text);
    }

    static Text Stepper()
    {
        return Info().transform.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
    }
}
