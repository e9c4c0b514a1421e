using System;
using System.Linq;
using System.Reflection;
using ClientCommon;
using ClientCommon.ServerEventBody;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The hero jobs from the town, as a player presses through them: the buttons and toggles the code wires are pressed
/// once shown and enabled, the handlers the scene's menu buttons and the prefabs' page toggles are wired to are called.
/// The hero is the data's new hero.
/// </summary>
public class HeroJobTests
{
    const string Character = "Canvas/PanelPopupCharacter/PopupBackground/";
    const string Pet = "Canvas/PanelPopupPet/";
    const string Quest = "Canvas/PanelPopupQuest/PopupBackground/Displays/";
    const string Training = "Canvas/PanelPopupTraining/PopupBackground/Display0/ImageBottom/Buttons/";
    const string Assignment = "Canvas/PanelPopupAssignment/";

    [Fact]
    public void TheCharacterPagesSpendStatPointsLevelASkillWearACostumeAndTakeAConstellationStepAFameAndAnAchievement()
    {
        using (GameRun run = GameRun.InTown())
        {
            Page(run, 0);
            Shown<Toggle>(Character + "Display0/Toggles/Toggle1").isOn = true;
            StepperControl strength = Shown<Button>(Character + "Display0/DisplayStat/ImageBackground/ImageStrength/Stepper").GetComponent<StepperControl>();
            // 남은 점수보다 더 줄 수 없다 (no more than the free points can be given)
            for (int i = 0; i < 6; i++)
                strength.OnAddValue();
            Assert.Equal(Hero.StatPoint, strength.Value);
            for (int i = 0; i < 4; i++)
                strength.OnSubstractValue();
            Shown<Button>(Character + "Display0/DisplayStat/ImageBackground/ImageAgility/Stepper").GetComponent<StepperControl>().OnAddValue();
            Tap(Character + "Display0/DisplayStat/ButtonConfirm");
            run.StepUntil(() => Hero.StatPoint == 3 && Hero.StatStrength == 1);
            Shown<Toggle>(Character + "Display0/DisplayStat/ImageBackground/ImageRemainStat/Toggle").isOn = true;
            run.StepUntil(() => Hero.StatAutoDistribution);

            Page(run, 3);
            Shown<Toggle>(Character + "Display3/ImageCenterBackground/Skills/ToggleSkillItem1").isOn = true;
            Tap(Character + "Display3/ButtonSkillLevelUp");
            run.StepUntil(() => Hero.AccountHeroSkillList[1].Level == 2);

            Page(run, 2);
            Shown<Toggle>(run.Built(Character + "Display2/ImageBackground/ImageCostumeList/Scroll View/Viewport/Content/ToggleCostume:2401")).isOn = true;
            run.StepUntil(() => Hero.CostumeId == 2401 && Hero.CostumeVisible);

            Page(run, 6);
            Tap(Character + "Display6/ImageCenterBackground/ImageMain/Constels/ButtonConstel01");
            Tap(Character + "Display6/ImageCenterBackground/Constel/ImageCnd/Button");
            run.StepUntil(() => Config.instance.ConstellationList[0].ConstellationStepList[0].MaxEntryId == 1);

            Tap(Character + "ButtonClose");
            UI.OpenHonorPopup();
            Tap("Canvas/PanelPopupHonor/PopupBackground/Section3/ButtonHonor");
            run.StepUntil(() => Hero.FameId == 1);
            Tap("Canvas/PanelPopupHonor/PopupBackground/ButtonClose");
            UI.OpenAchievePopup(0);
            run.Steps(5);
            Tap("Canvas/PanelPopupAchieve/PopupBackground/Display0/Button");
            run.StepUntil(() => Hero.AchieveId == 1);
        }
    }

    [Fact]
    public void APetIsEquippedAndLevelledButNotPastItsHeartsOrItsSlotsAndIsRiddenAndUnridden()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenPetPopup();
            run.Steps(10);
            // The pets' bag opens from its menu button.
            Tap(Pet + "PopupBackground/Display0/PetEquipe/Menu/ButtonBag");
            string sInventory = Pet + "PopupBackground/Display0/PetInventory/Inventory/Viewport/Content/GameObject/";
            Tap(sInventory + "0");
            Tap(Pet + "PopupPetInfo/BasicOption/Sections/ButtonSection/ButtonEquip");
            run.StepUntil(() => Hero.EquippedPetList.Count == 1 && Hero.ActivatedAccountHeroPetId == "00000000-0000-0000-0000-000000000301");
            // 풀린 자리는 하나뿐이다 (one slot is unlocked)
            Tap(sInventory + "1");
            Tap(Pet + "PopupPetInfo/BasicOption/Sections/ButtonSection/ButtonEquip");
            Tap(Pet + "PopupPetInfo/BasicOption/ButtonClose");

            Tap(Pet + "PopupBackground/Display0/PetEquipe/ButtonLevelUp");
            run.StepUntil(() => Hero.EquippedPetList[0].HeroPet.Level == 2 && Hero.Heart == 90);
            // 다음 단계는 하트 200 (the next level needs 200 hearts)
            Tap(Pet + "PopupBackground/Display0/PetEquipe/ButtonLevelUp");
            run.Steps(30);
            Assert.Equal(2, Hero.EquippedPetList[0].HeroPet.Level);
            Assert.Single(Hero.EquippedPetList);

            Tap(Pet + "PopupBackground/ButtonClose");
            UI.TogglePetRideButton();
            run.StepUntil(() => Hero.IsRiding);
            run.Steps(10);
            UI.TogglePetRideButton();
            run.StepUntil(() => !Hero.IsRiding);
        }
    }

    [Fact]
    public void TheDailyAndSuppressionRoundsAreClaimedAfterTheirKillsAndTheMainQuestIsTalkedThroughAndCompleted()
    {
        using (GameRun run = GameRun.InTown())
        {
            for (int i = 0; i < 10; i++)
                run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterKill), new SEBMonsterKillEventBody { monsterId = 1, date = DateTime.Today });
            run.StepUntil(() => Hero.SuppressionQuest.CurrentRound.MonsterKillCount == 10);
            UI.OpenQuestPopup(1);
            run.Steps(10);
            Tap(Quest + "Display1/ImageRightBottomBg/ImageCompensations/ButtonNormal");
            run.StepUntil(() => Hero.DailyQuest.CurrentRound.No == 2);
            Tap("Canvas/PanelPopupQuest/PopupBackground/ButtonClose");
            UI.OpenQuestPopup(2);
            run.Steps(10);
            Tap(Quest + "Display2/ImageRightBottomBg/ButtonCompleteImmediately");
            run.StepUntil(() => Hero.SuppressionQuest.CurrentRound.No == 2 && Hero.OwnDia == 105);
            Tap("Canvas/PanelPopupQuest/PopupBackground/ButtonClose");

            // 마을의 NPC 를 누르면 그의 말, 퀘스트의 보상 창이 열린다 (the NPC tapped in the town opens its talk, the quest's reward)
            run.TapInWorld(UnityEngine.Object.FindObjectOfType<NPCControl>().transform.position);
            run.StepUntil(() => UnityEngine.Object.FindObjectOfType<PopupQuestRewardControl>() != null);
            UnityEngine.Object.FindObjectOfType<PopupQuestRewardControl>().OnGetQuestReward();
            run.StepUntil(() => Hero.MainQuest.MainQuestId == 2);
            Assert.Equal(4, Hero.MainQuest.Type);

            // 보상을 받으면 다음 퀘스트의 대화가 스스로 열린다 (the reward taken, the next quest's talk opens by itself), talked through
            run.StepUntil(() => UnityEngine.Object.FindObjectOfType<PopupNpcTalkControl>() != null);
            PopupNpcTalkControl talk = UnityEngine.Object.FindObjectOfType<PopupNpcTalkControl>();
            Button next = Find("Canvas/PanelPopupNpcTalk/PopupBackground/ButtonNext").GetComponent<Button>();
            for (int i = 0; i < Hero.MainQuest.MainQuestDialogueList.Count; i++)
            {
                run.StepUntil(() => next.interactable);
                talk.OnNextScript();
            }
            run.Steps(5);
            Assert.Null(UnityEngine.Object.FindObjectOfType<PopupNpcTalkControl>());

            // 일일 퀘스트의 이동 단추는 그 몬스터의 자리로 걷는다 (the daily's move button walks the hero to its monster's spot, in Region 1)
            UI.OpenQuestPopup(1);
            run.Steps(10);
            Tap(Quest + "Display1/ImageRightBottomBg/ButtonMoveImmediately");
            run.StepUntil(() => Hero.ContinentId == 1 && InGameController.Inst.FindPlayer() != null && Vector3.Distance(new Vector3(10, 0, -6), InGameController.Inst.FindPlayer().transform.position) < 3.5f, 3000);

            // 로그아웃하고 다시 들어와도 퀘스트 2 다 (logged out and back in, the hero is on quest 2)
            UnityEngine.Object.FindObjectOfType<Touch>().enabled = false;
            UI.GotoLogin();
            run.StepUntil(() => UnityEngine.Object.FindObjectOfType<Intro>() != null && ((IntroController)UnityEngine.Object.FindObjectOfType<Intro>().Controller).SelectedServer != null);
            run.Steps(30);
            Tap("Canvas/MainLobby/GameStart");
            run.StepUntil(() => typeof(Intro).GetField("CurrentOperation", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UnityEngine.Object.FindObjectOfType<Intro>()).ToString() == "CharacterSelect");
            Tap("Canvas/CharacterSelect/GameStartButton");
            run.StepUntil(() => UnityEngine.Object.FindObjectOfType<InGame>() != null && InGameController.Inst.FindPlayer() != null);
            Assert.Equal(2, Hero.MainQuest.MainQuestId);
        }
    }

    [Fact]
    public void TrainingIsStartedItsExpTakenAndEnded()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenTrainingPopup();
            run.Steps(10);
            Shown<Toggle>(Training + "Button3").isOn = true;
            run.StepUntil(() => Hero.IsTraining);
            // 쌓인 수련 시간의 보상은 1 초마다 다시 센다 (the reward of the time trained is counted again each second)
            run.Steps(40);
            Tap(Training + "Button1");
            run.StepUntil(() => Hero.Experience == 20 && Hero.CurrentTrainingTime < 600);
            Shown<Toggle>(Training + "Button3").isOn = false;
            run.StepUntil(() => !Hero.IsTraining);
        }
    }

    [Fact]
    public void AnEssenceGoesInTheBookGrowthIsShownAndYesterdaysTaskRewardIsTakenInGold()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenIllustedPopup();
            run.Steps(10);
            // 도감의 에센스 교환 (the book's essence exchange): continent 2's card opened and closed, continent 1's round 1 takes an
            // essence, its reward is taken, the next round keeps the hero's gold, and back on the cards a swipe turns to page 2
            Tap("Canvas/PanelPopupIllustrated/PopupBackground/Display0/ButtonExchangeEssence");
            string sExchange = "Canvas/PanelPopupExchangeEssence/PopupBackground/";
            string sCards = sExchange + "DisplayExchangeEssence/Scroll View/List/Grid0/";
            Tap(run.Built(sCards + "Continent2/Image"));
            run.Steps(20);
            Tap(sExchange + "ButtonClose");
            Tap(sCards + "Continent1/Image");
            run.Steps(20);
            Tap(sExchange + "DisplayExchangeEssenceDetail/Button");
            run.StepUntil(() => Hero.GetInventoryItemCount(2401) == 2);
            Tap(sExchange + "DisplayExchangeEssenceDetail/Display0/ButtonSend");
            run.StepUntil(() => Config.instance.ContinentList[1].EssenceExchangeRoundList[0].Received);
            long lnGold = Hero.Gold;
            Tap(sExchange + "DisplayExchangeEssenceDetail/Display0/ButtonSend");
            Tap("Canvas/PanelPopupExchangeEssence/PopupConfirm/PopupBackground/ButtonApply");
            run.StepUntil(() => Config.instance.ContinentList[1].GetCurrentEssenceExchangeRound().Round == 2);
            Tap(sExchange + "ButtonClose");
            Input.Press(Find(sCards + "Continent1/Image").gameObject, 640, 300);
            Input.Drag(630, 300);
            Input.Drag(560, 300);
            Input.Release();
            Assert.Equal((true, lnGold), (Find(sExchange + "DisplayExchangeEssence/Pages/Toggle1").GetComponent<Toggle>().isOn, Hero.Gold));
            Tap(sExchange + "ButtonClose");
            run.Steps(10);

            UI.OpenIllustedPopup();
            run.Steps(10);
            Tap(run.Built("Canvas/PanelPopupIllustrated/PopupBackground/Display0/Scroll View/List/Grid0/Continent1/Image"));
            run.Steps(20);
            // the essences held in two stacks: the reply empties two slots for the one monster's essences submitted
            run.Servers.WebReply("photon", "replies")["SubmitMonsterEssence"]["changedInventorySlots"].Add(JsonMapper.ToObject("{\"slotNo\": 21, \"inventoryItemType\": 0}"));
            Tap("Canvas/PanelPopupIllustrated/PopupBackground/Display1/Button");
            run.StepUntil(() => Config.instance.ContinentList[1].MonsterBookList[0].Count == 3 && Hero.GetInventoryItemCount(2401) == 0);
            // The close button goes back to the continents first, then closes the book.
            Tap("Canvas/PanelPopupIllustrated/PopupBackground/ButtonClose");
            Tap("Canvas/PanelPopupIllustrated/PopupBackground/ButtonClose");

            UI.OpenGrowthPopup();
            run.Steps(10);
            string sGrowth = "Canvas/PanelPopupGrowth/PopupBackground/Displays/Display0/ImageBackground/Display0Bottom/Viewport/Content/";
            Assert.Equal("Growth 9: Squire", Find(sGrowth + "Display0Item9/TextGoal").GetComponent<Text>().text);
            // 1단계 장비: 기본 능력치 넷의 검 다음의 옷은 그 둘만 보인다 (tier 1's set gears: the suit after a sword of four base stats shows its two only)
            Config.instance.HeroSetGearList.Add(new HeroSetGear(Hero.CharacterId, 1, 101, 1, 0));
            Config.instance.HeroSetGearList.Add(new HeroSetGear(Hero.CharacterId, 1, 201, 1, 0));
            foreach (int nAttr in new[] { 1, 2, 7, 8 })
                Config.instance.GearAttrList.Add(new GearAttr { GearId = 101, Type = 1, AttrId = nAttr, MaxValue = 5 });
            foreach (int nAttr in new[] { 9, 10 })
                Config.instance.GearAttrList.Add(new GearAttr { GearId = 201, Type = 1, AttrId = nAttr, MaxValue = 5 });
            Choose("Canvas/PanelPopupGrowth/PopupBackground/Toggles/Toggle1");
            string sEquipments = "Canvas/PanelPopupGrowth/PopupBackground/Displays/Display1/ImageCenterBackground/Inventory/Equipments/";
            Tap(sEquipments + "Eqmt06");
            Tap(sEquipments + "Eqmt07");
            Transform stats = Find("Canvas/PanelPopupGrowth/PopupEquipmentInfo/EquipmentInfo/ImageEquipmentInfo/TextOption");
            Assert.Equal(new[] { "TextOpt1", "TextOpt2" }, ShownStatRows(stats));
            Tap("Canvas/PanelPopupGrowth/PopupEquipmentInfo/EquipmentInfo/ImageEquipmentInfo/ButtonClose");
            Choose("Canvas/PanelPopupGrowth/PopupBackground/Toggles/Toggle0");
            Tap(run.Built(sGrowth + "Display0Item10/ButtonImmediatelyMove"));
            run.StepUntil(() => UnityEngine.Object.FindObjectOfType<PopupAchieveControl>() != null);
            Tap("Canvas/PanelPopupAchieve/PopupBackground/ButtonClose");

            UI.OpenAssignmentPopup();
            run.Steps(20);
            // 오늘 과제의 골드 보상 필터 (today's tasks' gold filter): the book's row (MoveType 17), no task's, is hidden
            Choose(Assignment + "PopupBackground/Display0/Template/Content/3");
            Assert.False(run.Built(Assignment + "PopupBackground/Display0/Scroll View/List/17").gameObject.activeSelf);
            Shown<Toggle>(Assignment + "PopupBackground/Toggles/Toggle1").isOn = true;
            // 지난 임무 쪽은 서버의 답이 만든다 (the server's reply builds the past tasks' page)
            Shown<Toggle>(run.Built(Assignment + "PopupBackground/Display1/Display0/Scroll View/List/2")).isOn = true;
            Tap(Assignment + "PopupBackground/Display1/Buttons/Button0");
            Tap(Assignment + "SmallPopup/PopupMessage/PopupBackground/Buttons/Button0");
            // 가진 골드가 모자라 한 번 더 묻는다 (the owned gold falls short, so it asks once more)
            Tap(Assignment + "SmallPopup/PopupAlarm/PopupBackground/Buttons/Button0");
            run.StepUntil(() => Config.instance.TaskEntryList[0].ReceivedEntryId == 1);
            // 받은 임무의 줄은 빠지고 지난 임무가 없다고 보인다 (the claimed task's row goes and "no past tasks" shows)
            Text none = Find(Assignment + "PopupBackground/Display1/Display0/Text").GetComponent<Text>();
            run.StepUntil(() => none.text == Config.instance.Dic["A25_TXT_037"] && none.gameObject.activeInHierarchy);
            Assert.Equal(0, Find(Assignment + "PopupBackground/Display1/Display0/Scroll View/List").childCount);
        }
    }

    [Fact]
    public void YesterdaysDailyRoundsAllDoneWithNoRecordOfThemLeaveNoPastTask()
    {
        using (GameRun run = GameRun.InTown())
        {
            // 어제의 일일 퀘스트 10 회를 다 했다는 답, 영웅에게 어제의 기록은 없다 (the reply: all 10 of yesterday's daily rounds done; the hero has no record of yesterday's)
            run.Servers.WebReply("photon", "replies")["LastTaskInfo"] = JsonMapper.ToObject("{\"lastTaskEntries\": [{\"entryId\": 2, \"count\": 10}]}");
            UI.OpenAssignmentPopup();
            run.Steps(20);
            Shown<Toggle>(Assignment + "PopupBackground/Toggles/Toggle1").isOn = true;
            Text none = run.Built(Assignment + "PopupBackground/Display1").Find("Display0/Text").GetComponent<Text>();
            Assert.True(none.text == Config.instance.Dic["A25_TXT_037"] && none.gameObject.activeInHierarchy);
        }
    }

    /// <summary>The character popup on a page: opened from the hero's portrait, its page's tab pressed. The prefab wires the
    /// tabs to OnValueChangedLeftLeftMenu in a group: the tab on before turns off, each calls it, as the opening's tab did.</summary>
    static void Page(GameRun run, int nPage)
    {
        if (UnityEngine.Object.FindObjectOfType<PopupCharacterControl>() == null)
        {
            Tap("Canvas/PanelCharacterInfo/ImageCharacter/Button");
            run.Steps(5);
        }
        PopupCharacterControl popup = UnityEngine.Object.FindObjectOfType<PopupCharacterControl>();
        Toggle tab = Shown<Toggle>(Character + "Toggles/Toggle" + nPage);
        foreach (Toggle before in tab.transform.parent.GetComponentsInChildren<Toggle>().Where(t => t != tab && t.isOn))
        {
            before.isOn = false;
            popup.OnValueChangedLeftLeftMenu(before);
        }
        tab.isOn = true;
        popup.OnValueChangedLeftLeftMenu(tab);
        run.Steps(10);
    }
}
