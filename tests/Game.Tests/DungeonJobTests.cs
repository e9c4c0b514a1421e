using System.Linq;
using System.Text;

using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The dungeons of the first half, each from the town: entered through its popup, its pushed start, waves and
/// clear (or victory), its result, and back to the town; and a mistake its code checks for.
/// </summary>
public class DungeonJobTests
{
    const string Dungeon = "Canvas/PanelPopupDungeon/";
    const string Training = "Canvas/PanelPopupTraining/";
    const string Out = "Canvas/PanelInDungeon/PanelBackground/ImageTimeBg/ButtonOut";
    const string Alert = "Canvas/PanelInDungeon/PopupAlert/PopupBackground/";

    [Fact]
    public void StoryDungeonIsEnteredFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenDungeonPopup();
            Press(Dungeon + "PopupBackground/Display0/Dungeon/Scroll View/List/Grid0/Card1/ImagePrev");
            Transform popup = Built(run, Dungeon + "Popup", "PopupStory");
            run.Steps(30); // the difficulty the reply selects asks again
            Press(popup.Find("Buttons/Button1"));
            Entered<DungeonController>(run);

            AsksBeforeLeaving();
            run.Servers.Push((ServerEventName)ClientEventName.SEBStoryDungeonBossBattleStart, new SEBStoryDungeonBossBattleStartEventBody { monsters = new[] { Monster<PDStoryDungeonMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.StepUntil(() => UI.IsMovable); // the boss's entrance played
            run.Servers.Push((ServerEventName)ClientEventName.SEBStoryDungeonClear, new SEBStoryDungeonClearEventBody { accountHero = Hero(), clearGradeId = 1, pickEntries = Picks() });
            Shows(run, "NewDisplayDungeonWin");
            Press(Out);
            run.Servers.Push((ServerEventName)ClientEventName.SEBStoryDungeonExit, new SEBStoryDungeonExitEventBody());
            BackInTown(run);
        }
    }

    [Fact]
    public void ExpDungeonIsEnteredFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterDaily(run, "CardExp", "A07_NAME_030");
            Entered<ExpDungeonController>(run);

            run.Servers.Push(ServerEventName.ExpDungeonWaveStart, new SEBExpDungeonWaveStartEventBody { wave = 1, monsters = new[] { Monster<PDExpDungeonMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            AsksBeforeLeaving();
            run.Servers.Push(ServerEventName.ExpDungeonClear, new SEBExpDungeonClearEventBody { accountHero = Hero(), clearGradeId = 1, pickEntries = Picks() });
            Shows(run, "NewDisplayDungeonWin");
            Press(Out);
            run.Servers.Push(ServerEventName.ExpDungeonExit, new SEBExpDungeonExitEventBody());
            BackInTown(run);
        }
    }

    [Fact]
    public void GoldDungeonIsEnteredItsWaveComesItIsClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterDaily(run, "CardGold", "A07_NAME_031");
            Entered<GoldDungeonController>(run);

            run.Servers.Push(ServerEventName.GoldDungeonWaveStartEvent, new SEBGoldDungeonWaveStartEventBody { wave = 1, monsterCount = 1 });
            run.Servers.Push((ServerEventName)(1 + GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = Monster<PDMonsterInstance>() });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            AsksBeforeLeaving();
            run.Servers.Push(ServerEventName.GoldDungeonClearEvent, new SEBGoldDungeonClearEventBody());
            // its clear plays the clear's music and closes its own popup; Out then leaves without asking
            run.StepUntil(() => SoundController.Instance.PlayingBGMKey == "BGM_A_DungeonClear");
            Press(Out);
            Assert.False(Find("Canvas/PanelInDungeon/PopupAlert").gameObject.activeSelf);
            run.Servers.Push(ServerEventName.GoldDungeonExitEvent, new SEBGoldDungeonExitEventBody());
            BackInTown(run);
        }
    }

    [Fact]
    public void AbyssTowerFloorIsChallengedClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenTrainingPopup();
            TurnOn(Training + "PopupBackground/Toggles/Toggle5");
            run.StepUntil(() => Find(Training + "PopupBackground/Display5/Section0/ImageBanner/TextTopRecord/TextFloor").GetComponent<Text>().text == "0");
            // nothing cleared yet: nothing to sweep
            Assert.False(Find(Training + "PopupBackground/Display5/ButtonClear").GetComponent<Button>().interactable);
            Press(Training + "PopupBackground/Display5/ButtonChallenge");
            Entered<AbyssTowerController>(run);

            run.Servers.Push((ServerEventName)ServerEventSubCode.ABYSS_TOWER_START, new SEBAbyssTowerStartEventBody { monsters = new[] { Monster<PDMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.Servers.Push((ServerEventName)ServerEventSubCode.ABYSS_TOWER_CLEAR, new SEBAbyssTowerClearEventBody { ownGold = 10, starEssense = 1 });
            Shows(run, "DisplayTowerClear");
            Assert.Equal(1, Config.instance.SelectedPlayCharacter.AbyssTowerFloor);
            Press(Out);
            BackInTown(run);
        }
    }

    [Fact]
    public void AnkouTombIsEnteredItsWaveFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterMission(run, "AnkouTomb", "A10_NAME_003");
            Entered<AnkouTombController>(run);

            run.Servers.Push((ServerEventName)ServerEventSubCode.ANKOU_TOMB_START, new SEBAnkouTombStartEventBody());
            run.Servers.Push((ServerEventName)ServerEventSubCode.ANKOU_TOMB_WAVE_START, new SEBAnkouTombWaveStartEventBody { wave = 1, monsters = new[] { Monster<PDAnkouTombMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            Assert.Equal(1, Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == 8).CurrentObjectCount);
            AsksBeforeLeaving();
            run.Servers.Push((ServerEventName)ServerEventSubCode.ANKOU_TOMB_CLEAR, new SEBAnkouTombClearEventBody { accountHero = Hero(), point = 10, randomRewardItemId = 2701, randomRewardItemCount = 1 });
            Shows(run, "DisplayTrainingWin");
            Press(Out);
            BackInTown(run);
        }
    }

    [Fact]
    public void ArenaIsEnteredFoughtWonAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterMission(run, "Arena", "A10_NAME_005");
            Entered<ArenaController>(run);

            run.Servers.Push((ServerEventName)ServerEventBodyName.SEB_ARENA_START, new SEBArenaStartEventBody());
            run.StepUntil(() => Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == 14).CurrentObjectCount == 1);
            AsksBeforeLeaving();
            run.Servers.Push((ServerEventName)ServerEventBodyName.SEB_ARENA_VICTORY, new SEBArenaVictoryEventBody { hp = 200, level = 1, point = 5, winnerBuffRemainingTime = 60 });
            Shows(run, "PopupArenaResult");
            Press(Out);
            BackInTown(run);
        }
    }

    [Fact]
    public void BossAnnihilationIsEnteredItsBossFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterMission(run, "BossAnnihilation", "A10_NAME_004");
            Entered<BossAnnihilationController>(run);

            run.Servers.Push((ServerEventName)SEBTypeCode.BossAnnihilationStart, new SEBBossAnnihilationStartEventBody { monster = Monster<PDMonsterInstance>() });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.Servers.Push((ServerEventName)SEBTypeCode.BossAnnihilationClear, new SEBBossAnnihilationClearEventBody { rank = 1, rewardFamePoint = 1, rewardOwnGold = 10, rewards = new PDReward[0] });
            Shows(run, "DisplayBossWin");
            Press(Out);
            BackInTown(run);
        }
    }

    [Fact]
    public void CursedDockIsRefusedWithoutAPartyThenEnteredFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterParty(run, "CursedDock");
            Entered<CursedDockController>(run);

            run.Servers.Push(ServerEventName.CursedDockPlayStartEvent, new SEBCursedDockPlayStartEventBody());
            // read as the server writes it, without class names: the body's own row type keeps the monster's type (a boss)
            string sMonster = JsonMapper.ToJson(Monster<PDMonsterInstance>()).TrimEnd('}') + ", \"monsterType\": 2}";
            run.Servers.Push(ServerEventName.CursedDockBattleStartEvent, Body.DeserializeRaw<SEBCursedDockBattleStartEventBody>(Encoding.UTF8.GetBytes("{\"monsters\": [" + sMonster + "]}")));
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            Assert.True(InGameController.Inst.FindMonster(1001).isBoss);
            run.Servers.Push(ServerEventName.CursedDockClearEvent, new SEBCursedDockClearEventBody { accountHero = Hero(), clearGradeId = 1, pickEntries = Picks() });
            Shows(run, "NewDisplayDungeonWin");
            Press(Out);
            BackInTown(run);
        }
    }

    [Fact]
    public void FallenCityIsRefusedWithoutAPartyThenEnteredClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterParty(run, "FallenCity");
            Entered<FallenCityController>(run);

            run.Servers.Push((ServerEventName)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_PLAY_START, new SEBFallenCityPlayStartEventBody());
            run.Servers.Push((ServerEventName)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_CLEAR, new SEBFallenCityClearEventBody { accountHero = Hero(), pickEntries = Picks() });
            Shows(run, "NewDisplayDungeonWin");
            Press(Out);
            BackInTown(run);
        }
    }

    [Fact]
    public void FieldOfHonorRefusesTheHeroItselfThenARivalIsChallengedAndBeaten()
    {
        using (GameRun run = GameRun.InTown())
        {
            const string Ranker = Training + "PopupBackground/Display4/ImageBg/Viewport/Content/Ranker";
            UI.OpenTrainingPopup();
            TurnOn(Training + "PopupBackground/Toggles/Toggle4");
            run.StepUntil(() => Find(Ranker + "4/ImageInfoBg/TextName").GetComponent<Text>().text == "Rival");
            Press(Ranker + "5/ButtonChallenge");
            run.StepUntil(() => Toasted("A09_TXT_075"));
            Press(Ranker + "4/ButtonChallenge");
            Entered<FieldOfHonorController>(run);

            run.Servers.Push(ServerEventName.FIELD_OF_HONOR_VICTORY, new SEBFieldOfHonorVictoryEventBody { level = 1, ranking = 9, famePoint = 1, rewardFamePoint = 1 });
            Shows(run, "DisplayArenaVictory");
            Press("Canvas/PanelInDungeon/PanelResult/DisplayArenaVictory/ButtonClose");
            BackInTown(run);
        }
    }

    // -- the shared steps --

    static GameUI UI
    {
        get { return GameObject.FindObjectOfType<GameUI>(); }
    }

    static Transform Find(string sPath)
    {
        string[] parts = sPath.Split(new[] { '/' }, 2);
        Transform root = GameObject.Find(parts[0]).transform;
        return parts.Length > 1 ? root.Find(parts[1]) : root;
    }

    static void Press(string sPath)
    {
        Press(Find(sPath));
    }

    static void Press(Transform button)
    {
        button.GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>Frames until the code has built that child under the parent: the reply it shows has come.</summary>
    static Transform Built(GameRun run, string sParent, string sChild)
    {
        Transform built = null;
        run.StepUntil(() => (built = Find(sParent).Cast<Transform>().FirstOrDefault(t => t.name == sChild)) != null);
        return built;
    }

    static void TurnOn(string sPath)
    {
        Find(sPath).GetComponent<Toggle>().isOn = true;
    }

    /// <summary>A toast with the client text of that key is up.</summary>
    static bool Toasted(string sKey)
    {
        return GameObject.FindObjectOfType<ToastControl>().GetComponentsInChildren<Text>().Any(t => t.text == Config.instance.Dic[sKey]);
    }

    /// <summary>The daily dungeon's card, its popup (titled with that key) and its enter button.</summary>
    static void EnterDaily(GameRun run, string sCard, string sTitleKey)
    {
        UI.OpenDungeonPopup();
        TurnOn(Dungeon + "PopupBackground/Toggles/Toggle1");
        Press(Dungeon + "PopupBackground/Display1/Dungeon/Scroll View/List/Grid0/" + sCard + "/ImagePrev");
        Transform popup = Built(run, Dungeon + "Popup", "PopupDaily");
        Assert.Equal(Config.instance.Dic[sTitleKey], popup.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text);
        Press(popup.Find("Buttons/Button0"));
    }

    /// <summary>The training popup's mission, its enter popup (titled with that key) and its enter button.</summary>
    static void EnterMission(GameRun run, string sMission, string sTitleKey)
    {
        UI.OpenTrainingPopup();
        TurnOn(Training + "PopupBackground/Toggles/Toggle2");
        Press(sMission + "/ImagePrev");
        Transform popup = Built(run, Training + "Popup", "EnterPopup");
        Assert.Equal(Config.instance.Dic[sTitleKey], popup.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text);
        Press(popup.Find("Button"));
    }

    /// <summary>The party dungeon's tab: joined while no party is open (refused), a party made, and started.</summary>
    static void EnterParty(GameRun run, string sDungeon)
    {
        const string Buttons = Dungeon + "PopupBackground/Display2/Party/Buttons/";
        UI.OpenDungeonPopup();
        TurnOn(Dungeon + "PopupBackground/Toggles/Toggle2");
        TurnOn(sDungeon);
        run.Steps(30); // the party list
        Press(Buttons + "Button0");
        run.StepUntil(() => Toasted("A07_TXT_085"));
        Press(Buttons + "Button1");
        Press(Dungeon + "Popup/PopupParty/PopupBackground/Button");
        run.StepUntil(() => Config.instance.SelectedPlayCharacter.IsDungeonParty);
        Press(Buttons + "Button0");
    }

    static void Entered<TController>(GameRun run) where TController : InGameController
    {
        run.StepUntil(() => InGameController.Inst is TController && !UI.IsSceneChanging && InGameController.Inst.FindPlayer() != null);
        run.Steps(10);
    }

    /// <summary>Out pressed mid-run asks first whether to abandon; cancelled, the run goes on.</summary>
    static void AsksBeforeLeaving()
    {
        Press(Out);
        Assert.True(Find("Canvas/PanelInDungeon/PopupAlert").gameObject.activeSelf);
        Assert.Equal(Config.instance.Dic["A28_TXT_086"], Find(Alert + "Display/Text").GetComponent<Text>().text);
        Press(Alert + "ButtonCancel");
        Assert.False(Find("Canvas/PanelInDungeon/PopupAlert").gameObject.activeSelf);
    }

    /// <summary>The result panel holds the named result.</summary>
    static void Shows(GameRun run, string sResult)
    {
        Transform result = Find("Canvas/PanelInDungeon/PanelResult");
        run.StepUntil(() => result.Cast<Transform>().Any(t => t.name == sResult));
    }

    static void BackInTown(GameRun run)
    {
        run.StepUntil(() => InGameController.Inst is TownController && !UI.IsSceneChanging && TownController.Inst.FindPlayer() != null);
    }

    static T Monster<T>() where T : PDMonsterInstance, new()
    {
        return new T { instanceId = 1001, monsterId = 1, monsterCharacterId = 1, nameKey = "MONSTER_NAME_0001", level = 1, hp = 100, maxHP = 100, position = new PDVector3(1, 0, 1), spawnedPosition = new PDVector3(1, 0, 1), moveSpeed = 1, scale = 1, attackRange = 1, hitRange = 1, attackSpeed = 1, visibilityDistance = 10 };
    }

    /// <summary>The hero as a clear event carries it: the client's own.</summary>
    static PDAccountHero Hero()
    {
        Character hero = Config.instance.SelectedPlayCharacter;
        return new PDAccountHero { accountHeroId = hero.CharacterAccountId, heroId = hero.CharacterId, name = hero.Name, level = hero.Level, hp = 200, maxHP = 200, position = new PDVector3(), equippedGears = new PDAccountHeroGear[0], abnormalStateEffects = new PDAbnormalStateEffect[0] };
    }

    /// <summary>The clear popup's four picks: the data's reward items.</summary>
    static PDPickEntry[] Picks()
    {
        return new[] { 2701, 2702, 2703, 2704 }.Select(n => new PDPickEntry { itemId = n }).ToArray();
    }
}
