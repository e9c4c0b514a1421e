using System.Linq;
using System.Text;

using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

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
            Tap(Dungeon + "PopupBackground/Display0/Dungeon/Scroll View/List/Grid0/Card1/ImagePrev");
            Transform popup = run.Built(Dungeon + "Popup/PopupStory");
            run.Steps(30); // the difficulty the reply selects asks again
            Tap(popup.Find("Buttons/Button1"));
            run.Entered<DungeonController>();

            AsksBeforeLeaving();
            run.Servers.Push((ServerEventName)ClientEventName.SEBStoryDungeonBossBattleStart, new SEBStoryDungeonBossBattleStartEventBody { monsters = new[] { Monster<PDStoryDungeonMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.StepUntil(() => UI.IsMovable); // the boss's entrance played
            run.Kill(1001);
            // the clear levels the hero up, and keeps its HP update time (an afternoon's)
            Hero.HpUpdateTime = System.DateTime.Today.AddHours(15);
            PDAccountHero hero = AccountHero();
            hero.level++;
            // its last entry an item the item list lacks: every card is still laid out and can be picked
            PDPickEntry[] picks = Picks();
            picks[3].itemId = 9999;
            run.Servers.Push((ServerEventName)ClientEventName.SEBStoryDungeonClear, new SEBStoryDungeonClearEventBody { accountHero = hero, clearGradeId = 1, pickEntries = picks, playTime = 50 });
            run.Shows("NewDisplayDungeonWin");
            Assert.Equal(hero.level, Hero.Level);
            Assert.Equal(System.DateTime.Today.AddHours(15), Hero.HpUpdateTime);
            Assert.Equal(1, Config.instance.ContinentList[1].StoryDungeonList[0].StoryDungeonDifficultyList.Find(d => d.Difficulty == Hero.StoryDungeonDifficultyLevel).StoryDungeonClearGradeId);
            int nFirst = run.Pick(1);
            // the pick button shuffles the cards left closed (the open one goes), and a second is picked: another entry
            Transform pick = Find("Canvas/PanelInDungeon/PanelResult/NewDisplayDungeonWin/PopupBackground/ButtonPick");
            run.StepUntil(() => pick.GetComponent<Button>().interactable);
            Tap(pick);
            Assert.False(pick.parent.Find("Toggles/Toggle1").gameObject.activeSelf);
            Assert.NotEqual(nFirst, run.Pick(3));
            Tap(Out);
            run.Servers.Push((ServerEventName)ClientEventName.SEBStoryDungeonExit, new SEBStoryDungeonExitEventBody());
            run.BackInTown();

            // reopened, its info reply's best time of the clear (50 s, under the clear grade's 60) grades it 1
            UI.OpenDungeonPopup();
            Tap(Dungeon + "PopupBackground/Display0/Dungeon/Scroll View/List/Grid0/Card1/ImagePrev");
            run.Steps(30);
            Assert.Equal(1, Config.instance.ContinentList[1].StoryDungeonList[0].StoryDungeonDifficultyList.Find(d => d.Difficulty == Hero.StoryDungeonDifficultyLevel).StoryDungeonClearGradeId);
        }
    }

    [Fact]
    public void StoryDungeonIsEnteredAfterTheDayRolledOver()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenDungeonPopup();
            Tap(Dungeon + "PopupBackground/Display0/Dungeon/Scroll View/List/Grid0/Card1/ImagePrev");
            Transform popup = run.Built(Dungeon + "Popup/PopupStory");
            run.Steps(30);
            // the server time last synced yesterday: the enter reply's date is another day, and the day's counts reset
            Config.instance.GameConfig.ServerTime = Config.instance.GameConfig.ServerTime.AddDays(-1);
            Tap(popup.Find("Buttons/Button1"));
            run.Entered<DungeonController>();
            Assert.True(Hero.IsFirstPlay);
            AsksBeforeLeaving();
        }
    }

    [Fact]
    public void ExpDungeonIsEnteredFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterDaily(run, "CardExp", "A07_NAME_030");
            run.Entered<ExpDungeonController>();

            run.Servers.Push(ServerEventName.ExpDungeonWaveStart, new SEBExpDungeonWaveStartEventBody { wave = 1, monsters = new[] { Monster<PDExpDungeonMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            AsksBeforeLeaving();
            run.Kill(1001);
            // offered in another order: the card picked turns to the item the bag gets
            run.Servers.Push(ServerEventName.ExpDungeonClear, new SEBExpDungeonClearEventBody { accountHero = AccountHero(), clearGradeId = 1, pickEntries = Picks().Reverse().ToArray() });
            run.Shows("NewDisplayDungeonWin");
            run.Pick(0);
            Tap(Out);
            run.Servers.Push(ServerEventName.ExpDungeonExit, new SEBExpDungeonExitEventBody());
            run.BackInTown();
        }
    }

    [Fact]
    public void GoldDungeonIsEnteredItsWaveComesItIsClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterDaily(run, "CardGold", "A07_NAME_031");
            run.Entered<GoldDungeonController>();

            run.Servers.Push(ServerEventName.GoldDungeonWaveStartEvent, new SEBGoldDungeonWaveStartEventBody { wave = 1, monsterCount = 1 });
            PDMonsterInstance goblin = Monster<PDMonsterInstance>();
            goblin.position = goblin.spawnedPosition = new PDVector3(-6, 0, 8); // 10 units off the hero, at (0,0,0)
            run.Servers.Push((ServerEventName)(1 + GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = goblin });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            AsksBeforeLeaving();
            // auto-play: the hero walks to the goblin, its walk ends within its skill's cast range (2 inside it: this dungeon takes 2 off the stop distance) and it casts there
            CPlayerObject hero = InGameController.Inst.FindPlayer();
            Toggle auto = Shown<Toggle>("Canvas/PanelMenuRight/ToggleAuto");
            auto.isOn = true;
            run.StepUntil(() => !hero.playerControl.m_bAutoMove && hero.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("attack")
                && Vector3.Distance(hero.transform.position, InGameController.Inst.FindMonster(1001).transform.position) <= Config.instance.HeroSkillList.Find(a => a.HeroSkillId == hero.playerControl.CastingSkillIndex).CastRange, 600);
            auto.isOn = false;
            run.Kill(1001);
            // its gold drop falls where it died, and the hero picks it up: looted by the hero, it flies to it and the gold is counted
            run.Servers.Push((ServerEventName)(1 + GameSE.MonsterDrop), new SEBMonsterDropEventBody { monsterInstanceId = 1001, dropObject = new PDDropObject { id = 5001, type = 3, gold = 500, ownerId = Hero.CharacterAccountId, position = new PDVector3() } });
            run.StepUntil(() => GameObject.FindObjectOfType<ItemObject>() != null);
            long lnGold = Hero.Gold + 500;
            run.Servers.Push((ServerEventName)(1 + GameSE.DropObjectLooted), new SEBDropObjectLootedEventBody { accountHeroId = Hero.CharacterAccountId, dropObjectId = 5001 });
            run.Servers.Push((ServerEventName)(1 + GameSE.DropObjectAcquired), new SEBDropObjectAcquiredEventBody { gold = lnGold, ownGold = Hero.OwnGold });
            run.StepUntil(() => GameObject.FindObjectOfType<ItemObject>() == null && Hero.Gold == lnGold);
            run.Servers.Push(ServerEventName.GoldDungeonClearEvent, new SEBGoldDungeonClearEventBody());
            // its clear plays the clear's music and closes its own popup; Out then leaves without asking
            run.StepUntil(() => SoundController.Instance.PlayingBGMKey == "BGM_A_DungeonClear");
            Tap(Out);
            Assert.False(Find("Canvas/PanelInDungeon/PopupAlert").gameObject.activeSelf);
            run.Servers.Push(ServerEventName.GoldDungeonExitEvent, new SEBGoldDungeonExitEventBody());
            run.BackInTown();
        }
    }

    [Fact]
    public void AbyssTowerFloorIsChallengedClearedLeftAndSwept()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenTrainingPopup();
            TurnOn(Training + "PopupBackground/Toggles/Toggle5");
            run.StepUntil(() => Find(Training + "PopupBackground/Display5/Section0/ImageBanner/TextTopRecord/TextFloor").GetComponent<Text>().text == "0");
            // nothing cleared yet: nothing to sweep
            Assert.False(Find(Training + "PopupBackground/Display5/ButtonClear").GetComponent<Button>().interactable);
            Tap(Training + "PopupBackground/Display5/ButtonChallenge");
            run.Entered<AbyssTowerController>();

            run.Servers.Push((ServerEventName)ServerEventSubCode.ABYSS_TOWER_START, new SEBAbyssTowerStartEventBody { monsters = new[] { Monster<PDMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.Kill(1001);
            run.Servers.Push((ServerEventName)ServerEventSubCode.ABYSS_TOWER_CLEAR, new SEBAbyssTowerClearEventBody { ownGold = 10, starEssense = 1 });
            run.Shows("DisplayTowerClear");
            Assert.Equal(1, Hero.AbyssTowerFloor);
            Tap(Out);
            run.BackInTown();

            // the floor cleared is swept: the hero keeps the own gold and star essence the clear gave it
            UI.OpenTrainingPopup();
            TurnOn(Training + "PopupBackground/Toggles/Toggle5");
            Tap(Training + "PopupBackground/Display5/ButtonClear");
            Tap(Training + "Popup/PopupAlert/PopupBackground/ButtonApply");
            run.StepUntil(() => Hero.AbyssTowerSweepCount == 1);
            Assert.Equal(new long[] { 10, 1 }, new long[] { Hero.OwnGold, Hero.StarEssense });
        }
    }

    [Fact]
    public void AnkouTombIsEnteredItsWaveFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterMission(run, "AnkouTomb", "A10_NAME_003");
            run.Entered<AnkouTombController>();

            run.Servers.Push((ServerEventName)ServerEventSubCode.ANKOU_TOMB_START, new SEBAnkouTombStartEventBody());
            run.Servers.Push((ServerEventName)ServerEventSubCode.ANKOU_TOMB_WAVE_START, new SEBAnkouTombWaveStartEventBody { wave = 1, monsters = new[] { Monster<PDAnkouTombMonsterInstance>() } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            Assert.Equal(1, Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == 8).CurrentObjectCount);
            AsksBeforeLeaving();
            run.Kill(1001);
            PDAccountHero hero = AccountHero();
            hero.exp = 100;
            run.Servers.Push((ServerEventName)ServerEventSubCode.ANKOU_TOMB_CLEAR, new SEBAnkouTombClearEventBody { accountHero = hero, point = 10, randomRewardItemId = 2701, randomRewardItemCount = 1 });
            run.Shows("DisplayTrainingWin");
            // the doubled exp: refused to a hero with 50 diamonds (its price is 100), then taken: its reply takes the hero out, the exp the clear gave kept
            Choose("Canvas/PanelInDungeon/PanelResult/DisplayTrainingWin/PopupBackground/ImageBackground/Toggles/Toggle1");
            Hero.Dia = 50;
            Tap("Canvas/PanelInDungeon/PanelResult/DisplayTrainingWin/PopupBackground/ImageBackground/Button");
            run.StepUntil(() => Toasted("A10_TXT_158"));
            Hero.Dia = 1000;
            Tap("Canvas/PanelInDungeon/PanelResult/DisplayTrainingWin/PopupBackground/ImageBackground/Button");
            run.BackInTown();
            Assert.Equal(100, Hero.Experience);

            // the day's one entry used: a second is refused
            EnterMission(run, "AnkouTomb", "A10_NAME_003");
            run.StepUntil(() => Toasted("A10_TXT_034"));
        }
    }

    [Fact]
    public void ArenaIsEnteredFoughtWonAndLeftThenItsStatueIsPraised()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterMission(run, "Arena", "A10_NAME_005");
            run.Entered<ArenaController>();

            run.Enters(77, "Rival");
            run.Servers.Push((ServerEventName)ServerEventBodyName.SEB_ARENA_START, new SEBArenaStartEventBody());
            run.StepUntil(() => Config.instance.DailyActiveEntryList.Find(a => a.ObjectType == 14).CurrentObjectCount == 1);
            Assert.True(InGameController.Inst.FindHero(77).CompareTag("Mob")); // the rival a target
            run.TapInWorld(InGameController.Inst.FindHero(77).transform.position);
            Assert.True(Find("Canvas/PanelGame/Target").gameObject.activeSelf); // tapped, its target panel
            Assert.Equal("Rival", Find("Canvas/PanelGame/Target/TextName").GetComponent<Text>().text);
            AsksBeforeLeaving();
            run.KillHero(77);
            Assert.Equal(1, InGameController.Inst.FindPlayer().ContinuousKillCount);
            run.Servers.Push((ServerEventName)ServerEventBodyName.SEB_ARENA_VICTORY, new SEBArenaVictoryEventBody { hp = 200, level = 1, point = 5, winnerBuffRemainingTime = 60 });
            run.Shows("PopupArenaResult");
            Tap(Out);
            run.BackInTown();

            // the arena's statue raised in the town, the hero runs near it by the joystick, taps it and praises it
            run.Servers.Push(ServerEventName.ArenaStatueChangeEvent, new SEBArenaStatueChangeEventBody { statue = new PDArenaStatue { accountHeroId = 77, heroId = 2, name = "Rival", level = 1, equippedGears = new PDArenaStatueEquippedGear[0] } });
            Transform statue = null;
            run.StepUntil(() => (statue = GameObject.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "ArenaStatue")) != null);
            Input.Press(GameObject.Find("JoystickImg"), -40, 12);
            run.Steps(60);
            Input.Release();
            run.TapInWorld(statue.position);
            Tap(run.Built("Canvas/PanelPopupStatue").Find("PopupBackground/ImageStatue/ImagePraise/ButtonPraise"));
            run.StepUntil(() => Toasted("A32_TXT_009"));
        }
    }

    [Fact]
    public void BossAnnihilationIsEnteredItsBossFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterMission(run, "BossAnnihilation", "A10_NAME_004");
            run.Entered<BossAnnihilationController>();

            run.Enters(77, "Rival");
            run.Servers.Push((ServerEventName)SEBTypeCode.BossAnnihilationStart, new SEBBossAnnihilationStartEventBody { monster = Monster<PDMonsterInstance>() });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.Kill(1001);
            run.Servers.Push((ServerEventName)SEBTypeCode.BossAnnihilationClear, new SEBBossAnnihilationClearEventBody { rank = 1, rewardFamePoint = 1, rewardOwnGold = 10, rewards = new PDReward[0] });
            run.Shows("DisplayBossWin");
            Tap(Out);
            run.BackInTown();
        }
    }

    [Fact]
    public void CursedDockIsRefusedWithoutAPartyThenEnteredFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterParty(run, "CursedDock");
            run.Entered<CursedDockController>();

            run.Servers.Push(ServerEventName.CursedDockPlayStartEvent, new SEBCursedDockPlayStartEventBody());
            // read as the server writes it, without class names: the body's own row type keeps the monster's type (a boss)
            string sMonster = JsonMapper.ToJson(Monster<PDMonsterInstance>()).TrimEnd('}') + ", \"monsterType\": 2}";
            run.Servers.Push(ServerEventName.CursedDockBattleStartEvent, Body.DeserializeRaw<SEBCursedDockBattleStartEventBody>(Encoding.UTF8.GetBytes("{\"monsters\": [" + sMonster + "]}")));
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            Assert.True(InGameController.Inst.FindMonster(1001).isBoss);
            run.Kill(1001);
            Assert.Equal(1, Hero.BossMonsterKillCount);
            run.Servers.Push(ServerEventName.CursedDockClearEvent, new SEBCursedDockClearEventBody { accountHero = AccountHero(), clearGradeId = 1, pickEntries = Picks() });
            run.Shows("NewDisplayDungeonWin");
            run.Pick(2);
            Tap(Out);
            run.BackInTown();
        }
    }

    [Fact]
    public void CursedDockIsFailedItsLoseScreenCountsDownAndLeaves()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterParty(run, "CursedDock");
            run.Entered<CursedDockController>();

            run.Servers.Push(ServerEventName.CursedDockPlayStartEvent, new SEBCursedDockPlayStartEventBody());
            run.Servers.Push(ServerEventName.CursedDockFailEvent, new SEBCursedDockFailEventBody());
            run.Shows("DisplayDungeonLose");
            // the lose screen stays while its countdown (a sixth of the reward duration, 1 s) runs; then the exit takes the hero out
            run.Steps(10);
            Assert.IsType<CursedDockController>(InGameController.Inst);
            run.BackInTown();
        }
    }

    [Fact]
    public void FallenCityIsRefusedWithoutAPartyThenEnteredFoughtClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterParty(run, "FallenCity");
            run.Entered<FallenCityController>();

            run.Servers.Push((ServerEventName)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_PLAY_START, new SEBFallenCityPlayStartEventBody());
            // the panel's lines: the city's boss, then the hidden bosses Fenrir and Garm
            string Line(int i) => Find("Canvas/PanelInDungeon/PanelBackground/ImageInfoBg/ImageBg").GetChild(i).Find("Text").GetComponent<Text>().text;
            PDMonsterInstance fenrir = Monster<PDMonsterInstance>();
            fenrir.instanceId = 1002;
            fenrir.monsterId = Config.instance.FallenCity.FallenCityHiddenBossMonsterList[0].MonsterId;
            run.Servers.Push((ServerEventName)(1 + GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = fenrir });
            run.StepUntil(() => InGameController.Inst.FindMonster(1002) != null);
            run.Kill(1002);
            Assert.Equal(Config.instance.Dic["A28_TXT_144"], Line(1));
            Assert.Equal(Config.instance.Dic["A28_TXT_121"], Line(0));
            run.Servers.Push((ServerEventName)(1 + GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = Monster<PDMonsterInstance>() });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.Kill(1001);
            Assert.Equal(Config.instance.Dic["A28_TXT_122"], Line(0));
            run.Servers.Push((ServerEventName)ClientEvent.CLIENT_EVENT_SERVER_EVENTCODE_FALLENCITY_CLEAR, new SEBFallenCityClearEventBody { accountHero = AccountHero(), pickEntries = Picks() });
            run.Shows("NewDisplayDungeonWin");
            run.Pick(3);
            Tap(Out);
            run.BackInTown();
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
            Tap(Ranker + "5/ButtonChallenge");
            run.StepUntil(() => Toasted("A09_TXT_075"));
            Tap(Ranker + "4/ButtonChallenge");
            run.Entered<FieldOfHonorController>();

            // the rival challenged (the data's 2701) made as the opponent, who opens the match with its skill
            CPvpUserObject rival = null;
            run.StepUntil(() => (rival = InGameController.Inst.FindHero(2701) as CPvpUserObject) != null && rival.Attack);
            Assert.Equal("Rival", rival.AccountHeroData.Name);
            // the opener's skill state casts the opener (its id a multiple of 5), not a skill rolled meanwhile
            run.StepUntil(() => rival.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("skill5"), 30);
            Assert.Equal(0, rival.SkillId % 5);
            run.KillHero(2701);
            run.Servers.Push(ServerEventName.FIELD_OF_HONOR_VICTORY, new SEBFieldOfHonorVictoryEventBody { level = 1, ranking = 9, famePoint = 1, rewardFamePoint = 1 });
            run.Shows("DisplayArenaVictory");
            Tap("Canvas/PanelInDungeon/PanelResult/DisplayArenaVictory/ButtonClose");
            run.BackInTown();
        }
    }

    // -- the shared steps --

    static void TurnOn(string sPath)
    {
        Shown<Toggle>(sPath).isOn = true;
    }

    /// <summary>The daily dungeon's card, its popup (titled with that key) and its enter button.</summary>
    static void EnterDaily(GameRun run, string sCard, string sTitleKey)
    {
        UI.OpenDungeonPopup();
        TurnOn(Dungeon + "PopupBackground/Toggles/Toggle1");
        Tap(Dungeon + "PopupBackground/Display1/Dungeon/Scroll View/List/Grid0/" + sCard + "/ImagePrev");
        Transform popup = run.Built(Dungeon + "Popup/PopupDaily");
        Assert.Equal(Config.instance.Dic[sTitleKey], popup.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text);
        Tap(popup.Find("Buttons/Button0"));
    }

    /// <summary>The training popup's mission, its enter popup (titled with that key) and its enter button.</summary>
    static void EnterMission(GameRun run, string sMission, string sTitleKey)
    {
        UI.OpenTrainingPopup();
        TurnOn(Training + "PopupBackground/Toggles/Toggle2");
        Tap(sMission + "/ImagePrev");
        Transform popup = run.Built(Training + "Popup/EnterPopup");
        Assert.Equal(Config.instance.Dic[sTitleKey], popup.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text);
        Tap(popup.Find("Button"));
    }

    /// <summary>The party dungeon's tab: its join button off while no party is open, a party made, and started.</summary>
    static void EnterParty(GameRun run, string sDungeon)
    {
        const string Buttons = Dungeon + "PopupBackground/Display2/Party/Buttons/";
        UI.OpenDungeonPopup();
        TurnOn(Dungeon + "PopupBackground/Toggles/Toggle2");
        TurnOn(sDungeon);
        run.Steps(30); // the party list
        Assert.False(Find(Buttons + "Button0").GetComponent<Button>().enabled);
        Tap(Buttons + "Button1");
        Tap(Dungeon + "Popup/PopupParty/PopupBackground/Button");
        run.StepUntil(() => Hero.IsDungeonParty);
        Tap(Buttons + "Button0");
    }

    /// <summary>Out pressed mid-run asks first whether to abandon; cancelled, the run goes on.</summary>
    static void AsksBeforeLeaving()
    {
        Tap(Out);
        Assert.True(Find("Canvas/PanelInDungeon/PopupAlert").gameObject.activeSelf);
        Assert.Equal(Config.instance.Dic["A28_TXT_086"], Find(Alert + "Display/Text").GetComponent<Text>().text);
        Tap(Alert + "ButtonCancel");
        Assert.False(Find("Canvas/PanelInDungeon/PopupAlert").gameObject.activeSelf);
    }

    static T Monster<T>() where T : PDMonsterInstance, new()
    {
        return new T { instanceId = 1001, monsterId = 1, monsterCharacterId = 1, nameKey = "MONSTER_NAME_0001", level = 1, hp = 100, maxHP = 100, position = new PDVector3(1, 0, 1), spawnedPosition = new PDVector3(1, 0, 1), moveSpeed = 1, scale = 1, attackRange = 1, hitRange = 1, attackSpeed = 1, visibilityDistance = 10 };
    }
}
