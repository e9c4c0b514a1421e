/*
 * Drives the running game from the town into each second-half dungeon and back, through the same
 * UI paths a player taps and the server events the client waits for. Each test opens a GameRun
 * already in town inside a using block, so the run is disposed when the test ends. Server events
 * are pushed with run.Servers.Push in the order the client expects them: start, progress, then
 * clear or complete. StepUntil waits on a condition, and run.Shows and BackInTown check the result
 * display and the return to town. The shared steps EnterMission, MakeGuild and MakeParty build
 * their tap paths from the path constants.
 */
using System;
using System.Linq;

using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// The dungeons of the second half, each from the town: entered through its popup, its pushed start, progress and end,
/// its result, and back to the town; and a mistake its code checks for (no guild, no party, too few diamonds).
/// </summary>
public class Dungeon2JobTests
{
    /// <summary>
    /// Root path of the training popup, ending with a slash so sub-paths can be appended directly.
    /// </summary>
    const string Training = "Canvas/PanelPopupTraining/";
    /// <summary>
    /// Path from a training page (DisplayN) to its first mission grid. It starts and ends with a
    /// slash, so "Display7" + Missions + "TeamBattleField" forms a full card path.
    /// </summary>
    const string Missions = "/ImageBg/Scroll View/Viewport/List/Grid0/";
    /// <summary>
    /// Format string whose {0} is the dungeon popup's page number; page 2 gives
    /// ".../Display2/Party/Buttons/". There, Button0 starts the dungeon and Button1 leads to making
    /// a party.
    /// </summary>
    const string Party = "Canvas/PanelPopupDungeon/PopupBackground/Display{0}/Party/Buttons/";
    /// <summary>
    /// The leave button every test taps once the result display shows, before waiting to be back in
    /// town.
    /// </summary>
    const string Out = "Canvas/PanelInDungeon/PanelBackground/ImageTimeBg/ButtonOut";

    [Fact]
    public void TeamBattlefieldIsEnteredFoughtWonAndLeft()
    {
        // Starts from a run already in the town; the run is disposed when the using block ends.
        using (GameRun run = GameRun.InTown())
        {
            // Display7 is page 7 of the training popup; EnterMission reads that digit to open the
            // page.
            EnterMission(run, "Display7" + Missions + "TeamBattleField");
            run.Entered<TeamBattlefieldController>();

            // The hero's own id, listed below in team 1, the team the complete event names as
            // winner.
            int nId = AccountHero().accountHeroId;
            // Rival (id 77) is put on the map before the start event lists him, unlike the next
            // test, where the other team's member has not been shown yet.
            run.Enters(77, "Rival");
            // Team 1 is the hero's and team 2 is Rival's.
            run.Servers.Push(ServerEventName.TEAMBATTLEFIELD_START, new SEBTeamBattlefieldStartEventBody { members = new[] { new PDTeamBattlefieldMember { id = nId, name = "Newhero", teamNo = 1 }, new PDTeamBattlefieldMember { id = 77, name = "Rival", teamNo = 2 } } });
            run.Servers.Push(ServerEventName.TEAMBATTLEFIELD_BATTLESTART, new SEBTeamBattlefieldBattleStartEventBody());
            // Rival is killed only after the battle start has tagged him Mob, which makes him a
            // target.
            run.StepUntil(() => InGameController.Inst.FindHero(77).CompareTag("Mob")); // the other team's hero a target
            run.KillHero(77);
            // One kill worth 10 points for the hero, the same point total the complete event then
            // carries.
            run.Servers.Push(ServerEventName.TEAMBATTLEFIELD_MEMBER_POINT_CHANGED, new SEBTeamBattlefieldMemberPointChangedEventBody { id = nId, killCount = 1, point = 10 });
            // winnerTeamNo 1 is the hero's team, so the win display is expected.
            run.Servers.Push(ServerEventName.TEAMBATTLEFIELD_COMPLETE, new SEBTeamBattlefieldCompletedEventBody { winnerTeamNo = 1, point = 10, hp = 200, level = 1 });
            run.Shows("DisplayTeamBattleFieldWin");
            Tap(Out);
            run.BackInTown();
        }
    }

    [Fact]
    public void TeamBattlefieldStartsWithAMemberNotYetShown()
    {
        using (GameRun run = GameRun.InTown())
        {
            EnterMission(run, "Display7" + Missions + "TeamBattleField");
            run.Entered<TeamBattlefieldController>();

            // The play count before the start. A count raised by one shows the start event was
            // handled to the end, although member 78 was never shown.
            int nPlays = Config.instance.TeamBattlefield.PlayCount;
            run.Servers.Push(ServerEventName.TEAMBATTLEFIELD_START, new SEBTeamBattlefieldStartEventBody { members = new[] { new PDTeamBattlefieldMember { id = AccountHero().accountHeroId, name = "Newhero", teamNo = 1 }, new PDTeamBattlefieldMember { id = 78, name = "Far", teamNo = 2 } } });
            run.StepUntil(() => Config.instance.TeamBattlefield.PlayCount == nPlays + 1); // its start ran on
        }
    }

    [Fact]
    public void GuildBattlefieldIsRefusedWithoutAGuildThenEnteredWonAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            // First attempt with no guild yet: entry stops at a toast instead of reaching the
            // controller.
            EnterMission(run, "Display7" + Missions + "GuildBattleField");
            run.StepUntil(() => Toasted("A10_TXT_197"));
            // The training popup is closed before the guild popup is opened.
            Tap(Training + "PopupBackground/ButtonClose");
            UI.OpenGuildPopup();
            // MakeGuild returns Hero.Guild, whose string GuildId and Name supply the camp id and
            // winner id below.
            Guild guild = MakeGuild(run);
            Tap("Canvas/PanelPopupGuild/PopupBackground/ButtonClose");
            run.Steps(1); // the popup gone
            // The second attempt, now with a guild, reaches the battlefield controller.
            EnterMission(run, "Display7" + Missions + "GuildBattleField");
            run.Entered<GuildBattlefieldController>();

            // The only camp is the hero's guild; its id is parsed from the guild's string id with
            // new Guid, and the hero is its only member.
            run.Servers.Push(ServerEventName.GuildBattlefieldStartEvent, new SEBGuildBattlefieldStartEventBody
            {
                camps = new[] { new PDGuildBattlefieldCamp { id = new Guid(guild.GuildId), name = guild.Name } },
                members = new[] { new PDGuildBattlefieldMember { id = AccountHero().accountHeroId, campId = new Guid(guild.GuildId), name = "Newhero" } }
            });
            // The winner guild is the hero's, so the win display is expected.
            run.Servers.Push(ServerEventName.GuildBattlefieldCompletedEvent, new SEBGuildBattlefieldCompletedEventBody { winnerGuildId = new Guid(guild.GuildId), winnerGuildName = guild.Name, hp = 200, level = 1 });
            run.Shows("DisplayBattleFieldWin");
            Tap(Out);
            run.BackInTown();
        }
    }

    [Fact]
    public void GuildDungeonIsRefusedWithoutAGuildThenEnteredClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            // The guild dungeon page inside the guild popup. Its ButtonEntrance is hidden while
            // the boss list shows and appears once a boss is chosen, as the two waits below check.
            const string Page = "Canvas/PanelPopupGuild/PopupBackground/GuildDungeon(Clone)/DisplayGuildDungeon(Clone)/";
            UI.OpenGuildPopup();
            // Without a guild, the popup's NonGuildManagement page is used; its Button2 toggle
            // opens the raid and is refused with a toast.
            Tap(run.Built("Canvas/PanelPopupGuild/PopupBackground/NonGuildManagement(Clone)").Find("Toggles/Button2")); // the raid
            run.StepUntil(() => Toasted("A27_TXT_014"));
            // After the guild is made, the raid toggle is taken from the GuildManagement page
            // instead.
            MakeGuild(run);
            Tap(run.Built("Canvas/PanelPopupGuild/PopupBackground/GuildManagement(Clone)").Find("Toggles/Button2"));
            run.StepUntil(() => !Find(Page + "ButtonEntrance").gameObject.activeSelf); // the list, its current boss the data's
            // The first boss card's challenge button chooses that boss, which brings up the
            // entrance button.
            Tap(Page + "Section3/Scroll View/Viewport/Content/Grid0/GuildBossCard0/ButtonChallenge");
            run.StepUntil(() => Find(Page + "ButtonEntrance").gameObject.activeSelf);
            Tap(Page + "ButtonEntrance");
            run.Entered<GuildDungeonController>();
            Assert.Single(InGameController.Inst.monsterManager); // the boss of its data
            // The boss's max hp is set on entry, so it is above zero.
            Assert.True(GuildDungeonController.Inst.BossMaxHp > 0);

            // The clear event alone ends the dungeon; the boss is never fought here.
            run.Servers.Push(ServerEventName.GuildDungeonClearEvent, new SEBGuildDungeonClearEventBody { hp = 200, level = 1 });
            run.Shows("DisplayGuildDungeonWin");
            Tap(Out);
            run.BackInTown();
        }
    }

    [Fact]
    public void PartyDungeonRoomIsMadeJoinedByTwoMatesRefusedToStartTillBothAreReadyThenStarted()
    {
        using (GameRun run = GameRun.InTown())
        {
            // Dungeon popup page 2 with the SecretChamber kind. The hero becomes the party's first
            // member, so the mates below join as members 2 and 3.
            MakeParty(run, 2, "SecretChamber");
            Assert.Equal(2801, Hero.InDungeonInfo.PartyInstanceId);

            // The first party in the list is the one MemberList is checked on as mates enter.
            DungeonParty party = Config.instance.SecretChamber.DungeonPartyList[0];
            // Mates get ids 2 and 3. After mate nId enters, the list holds nId members, with the
            // hero first.
            for (int nId = 2; nId <= 3; nId++)
            {
                // Each mate is built from AccountHero() with its id and name replaced.
                PDAccountHero mate = AccountHero();
                mate.accountHeroId = nId;
                mate.name = "Mate" + nId;
                run.Servers.Push(ServerEventName.HeroEnter, new SEBHeroEnterEventBody { accountHero = mate });
                run.StepUntil(() => party.MemberList.Count == nId);
            }
            // Only mate 2 (MemberList[1]) is marked ready, so a start must still be refused for
            // mate 3.
            run.Servers.Push(ServerEventName.PartyDungeonMemberReadyChanged, new SEBPartyDungeonMemberReadyChangedEventBody { memberId = 2, ready = true });
            run.StepUntil(() => party.MemberList[1].partyDungeonReady);
            Tap(string.Format(Party, 2) + "Button0"); // start, a mate not ready
            // The refusal shows as a toast, and the dungeon is not entered.
            run.StepUntil(() => Toasted("A07_TXT_091"));
            // Mate 3, at MemberList[2], is now ready too, so the same start button enters the
            // dungeon.
            run.Servers.Push(ServerEventName.PartyDungeonMemberReadyChanged, new SEBPartyDungeonMemberReadyChangedEventBody { memberId = 3, ready = true });
            run.StepUntil(() => party.MemberList[2].partyDungeonReady);
            Tap(string.Format(Party, 2) + "Button0");
            // SecretChamber begins on its dark floor, run by SecretDarknessController.
            run.Entered<SecretDarknessController>();
        }
    }

    [Fact]
    public void SecretChamberIsStartedOnItsDarkFloorGoesThroughAPortalFoundToLeadToFloorThreeTheLavaFloorIsClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            MakeParty(run, 2, "SecretChamber");
            PDAccountHero mate = AccountHero();
            mate.accountHeroId = 2;
            mate.name = "Mate2";
            run.Servers.Push(ServerEventName.HeroEnter, new SEBHeroEnterEventBody { accountHero = mate });
            run.Servers.Push(ServerEventName.PartyDungeonMemberReadyChanged, new SEBPartyDungeonMemberReadyChangedEventBody { memberId = 2, ready = true });
            // Waits until the mate has entered and is ready, finding the mate by id rather than by
            // list position.
            run.StepUntil(() => Config.instance.SecretChamber.DungeonPartyList[0].MemberList.Exists(m => m.accountHeroId == 2 && m.partyDungeonReady));
            Tap(string.Format(Party, 2) + "Button0");
            run.Entered<SecretDarknessController>();
            // The dark floor's view is the one the controller controls.
            Assert.IsType<SecretDarknessView>(InGameController.Inst.ControlledView);

            // The play start is pushed before any portal is explored.
            run.Servers.Push(ServerEventName.SecretChamberPlayStartEvent, new SEBSecretChamberPlayStartEventBody());
            // the floor's third portal found to lead past floor 2 to floor 3: it shows green where it stands
            SecretChamberFloorPortal portal = Config.instance.SecretChamber.SecretChamberFloorList[0].SecretChamberFloorPortalList[2];
            // Vector3 == allows only a squared distance below about 1e-10, so the green portal
            // must stand at these stored coordinates.
            Vector3 position = new Vector3(portal.XPosition, portal.YPosition, portal.ZPosition);
            // Floor 1 with linkedFloor 3: the explored portal skips floor 2.
            run.Servers.Push(ServerEventName.SecretChamberPortalExploredEvent, new SEBSecretChamberPortalExploredEventBody { floor = 1, portalId = portal.PortalId, linkedFloor = 3 });
            run.StepUntil(() => Find("tr_portal_01_Green:02").position == position);
            // The player is auto-moved onto the portal's position to pass through it.
            InGameController.Inst.FindPlayer().playerControl.AutoMoveTarget(0, position); // into it
            run.Entered<SecretLavaController>();
            Assert.IsType<SecretLavaView>(InGameController.Inst.ControlledView);
            Assert.Equal(2, Hero.SecretChamberFloor); // floor 3, counted from 0
            // Waits for the mate (id 2) to appear on the new floor before the clear is pushed.
            run.StepUntil(() => InGameController.Inst.FindHero(2) != null); // the mate with the hero
            // This clear uses the guild dungeon's win display, as the next line checks.
            run.Servers.Push(ServerEventName.SecretChamberClearEvent, new SEBSecretChamberClearEventBody { accountHero = AccountHero(), rewardExp = 10, rewardOwnGold = 10 });
            run.Shows("DisplayGuildDungeonWin");
            Tap(Out);
            run.BackInTown();
        }
    }

    [Fact]
    public void SkyDungeonIsMadeStartedItsBossFoughtClearedAllItsCardsPickedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            // Page 3 of the dungeon popup, with no kind toggle to choose.
            MakeParty(run, 3, null);
            // The dungeon starts with no mates having entered.
            Tap(string.Format(Party, 3) + "Button0");
            run.Entered<SkyDungeonController>();

            // The play start brings no monsters, so the boss pushed next is the only one.
            run.Servers.Push(ServerEventName.SkyDungeonPlayStart, new SEBSkyDungeonPlayStartEventBody { monsters = new PDSkyDungeonMonsterInstance[0] });
            // Boss with instance id 1001 at 100 of 100 hp, placed at (1, 0, 1), the same point it
            // spawned at.
            PDSkyDungeonMonsterInstance boss = new PDSkyDungeonMonsterInstance { instanceId = 1001, monsterId = 1, monsterCharacterId = 1, nameKey = "MONSTER_NAME_0001", level = 1, hp = 100, maxHP = 100, moveSpeed = 1, scale = 1, position = new PDVector3(1, 0, 1), spawnedPosition = new PDVector3(1, 0, 1) };
            run.Servers.Push(ServerEventName.SkyDungeonBossBattleStart, new SEBSkyDungeonBossBattleStartEventBody { monsters = new[] { boss } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.StepUntil(() => UI.IsMovable); // the boss's entrance played
            // Killed by instance id once the hero can move again.
            run.Kill(1001);
            // The clear carries the pick entries from Picks(), the same list the bag is checked
            // against below.
            run.Servers.Push(ServerEventName.SkyDungeonClear, new SEBSkyDungeonClearEventBody { accountHero = AccountHero(), clearGrade = 1, rewardRunePiece = new PDItemReward { itemId = 2600, count = 1 }, pickEntries = Picks() });
            run.Shows("NewDisplayDungeonWin");
            // 카드를 고르기 전의 고르기 버튼은 네 장 모두: 카드마다 그 아이템이 가방에 (the pick button before any card picks all four: each card's item in the bag)
            Button pickAll = Find("Canvas/PanelInDungeon/PanelResult/NewDisplayDungeonWin/PopupBackground/ButtonPick").GetComponent<Button>();
            // The button is tapped only once it becomes interactable.
            run.StepUntil(() => pickAll.interactable);
            Tap(pickAll.transform);
            // Each card's item is counted exactly once in the bag.
            run.StepUntil(() => Picks().All(p => Hero.GetItemCount(p.itemId) == 1));
            Tap(Out);
            run.BackInTown();
        }
    }

    [Fact]
    public void TradeShipIsEnteredItsStepPlayedClearedAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            // The TradeShip card on page 2 of the training popup.
            EnterMission(run, "Display2" + Missions + "TradeShip");
            run.Entered<TradeShipController>();
            Assert.Single(InGameController.Inst.monsterManager); // the step's monster of its data, aboard

            // Start, step 1 and five points, then the clear with those five points and a random
            // reward item.
            run.Servers.Push(ServerEventName.TradeShipStartEvent, new SEBTradeShipStartEventBody());
            run.Servers.Push(ServerEventName.TradeShipStepStartEvent, new SEBTradeShipStepStartEventBody { stepId = 1 });
            run.Servers.Push(ServerEventName.TradeShipPointAcquisitionEvent, new SEBTradeShipPointAcquisitionEventBody { acquiredPoint = 5 });
            run.Servers.Push(ServerEventName.TradeShipClearEvent, new SEBTradeShipClearEventBody { accountHero = AccountHero(), point = 5, randomRewardItemId = 2600, randomRewardItemCount = 1 });
            run.Shows("DisplayTrainingWin");
            // The clear counts one use on the day's TRADESHIP entry, which the second attempt
            // below runs into.
            Assert.Equal(1, Config.instance.DailyActiveEntryList.Single(e => e.ObjectType == (int)DailyActiveEntryObjectType.TRADESHIP).CurrentObjectCount);
            Tap(Out);
            run.BackInTown();

            // the day's one entry used: a second is refused
            EnterMission(run, "Display2" + Missions + "TradeShip");
            run.StepUntil(() => Toasted("A10_TXT_034"));
        }
    }

    [Fact]
    public void ActualTrainingIsEnteredWithTheDaysTimeEndedByTheServerThenRefusedAPaidTurnForTooFewDiamonds()
    {
        using (GameRun run = GameRun.InTown())
        {
            // The day's remaining time before entry, used to check that entering keeps it.
            float fDayTime = Config.instance.ActualTraining.RemainTime;
            // Actual training is on page 1 of the training popup, behind Display1's button.
            UI.OpenTrainingPopup(1);
            Tap(Training + "PopupBackground/Display1/Button");
            run.Entered<ActualTrainingController>();
            Assert.Equal(fDayTime, Config.instance.ActualTraining.RemainTime); // the day's time the client had, kept

            // The server sets 300 remaining for turn 1, and the client's remaining time then
            // becomes exactly 300.
            run.Servers.Push(ServerEventName.ACTUAL_TRAINING_DATE_CHANGE, new SEBActualTrainingDateChangeEventBody { remainingTime = 300, turn = 1 });
            run.StepUntil(() => Config.instance.ActualTraining.RemainTime == 300);
            // The server's exit sends the hero back to town, and the remaining time is 0
            // afterwards.
            run.Servers.Push(ServerEventName.ACTUAL_TRAINING_EXIT, new SEBActualTrainingExitEventBody());
            run.BackInTown();
            Assert.Equal(0, Config.instance.ActualTraining.RemainTime);

            // the day's time used up, a paid turn costs more diamonds than a new hero has
            UI.OpenTrainingPopup(1);
            Tap(Training + "PopupBackground/Display1/Button");
            // Button1 of the modal dialog confirms the paid turn, which is then refused with a
            // toast.
            Tap("Canvas2/Modal Panel/Model Dialogue Panel/Button Panel/Button1");
            run.StepUntil(() => Toasted("A10_TXT_186"));
            // Thirty more steps show the refusal leaves the game in the town.
            run.Steps(30);
            Assert.IsType<TownController>(InGameController.Inst);
        }
    }

    [Fact]
    public void GouthanMineIsEnteredItsMineralsTappedAndMinedUntilTheDaysCountIsUsedUpAndLeft()
    {
        using (GameRun run = GameRun.InTown())
        {
            UI.OpenTrainingPopup(3);
            Tap(Training + "PopupBackground/Display3/Button");
            run.Entered<GouthanMineController>();

            // 광물마다 구덩이를 눌러 캔다, 그날의 수를 다 쓰면 거절된다 (each mineral's crater tapped and mined; once the day's count is used up, refused)
            int nCount = Config.instance.GameConfig.GouthanMineMiningCount;
            Transform crater = null;
            for (int i = 0; i <= nCount; i++)
            {
                // Mineral instance ids start at 5, so crater names run Crater_0001_5,
                // Crater_0001_6 and so on, while arrangeId stays 1.
                string sName = "Crater_0001_" + (5 + i);
                run.Servers.Push(ServerEventName.GouthanMineMineralAdd, new SEBGouthanMineMineralAddEventBody { mineralInsts = new[] { new PDGouthanMineMineralInstance { arrangeId = 1, instanceId = 5 + i } } });
                // The crater is found by name among all Transforms and kept for the tap and for
                // the checks after the loop.
                run.StepUntil(() => (crater = GameObject.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == sName)) != null);
                run.TapInWorld(crater.position); // near enough to mine
                // A counted mineral's first child goes inactive when mined; the last, past the
                // count, is not waited on.
                if (i < nCount)
                    run.StepUntil(() => !crater.GetChild(0).gameObject.activeSelf);
            }
            run.StepUntil(() => Toasted("A10_TXT_146"));
            // The whole count is spent.
            Assert.Equal(0, Config.instance.GameConfig.GouthanMineMiningCount);
            // Gold is 10 per counted mining, so a count of 3 gives 30.
            Assert.Equal(10 * nCount, Hero.OwnGold);
            // The refused last crater keeps its first child active.
            Assert.True(crater.GetChild(0).gameObject.activeSelf);
            Tap(Out);
            run.BackInTown();
        }
    }

    // -- the shared steps --

    /// <summary>The training popup's page, the mission's card, its enter popup (when its info has come) and its enter button.</summary>
    static void EnterMission(GameRun run, string sCard)
    {
        // The page number is the single character after "Display" in the card path, so
        // "Display7..." opens page 7 and only one-digit pages fit.
        UI.OpenTrainingPopup(int.Parse(sCard.Substring("Display".Length, 1)));
        Tap(Training + "PopupBackground/" + sCard + "/ImagePrev");
        run.Built(Training + "Popup/EnterPopup");
        Tap(Training + "Popup/EnterPopup/Button");
    }

    /// <summary>A guild of the hero's own, its name typed and established on the open guild popup's page for those without one.</summary>
    static Guild MakeGuild(GameRun run)
    {
        // Uses the establish page on NonGuildManagement, so the hero must not have a guild yet.
        Transform page = run.Built("Canvas/PanelPopupGuild/PopupBackground/NonGuildManagement(Clone)/DisplayGuildEstablish(Clone)");
        Shown<InputField>(page.Find("Display/ImageBg/InputField")).text = "Falcons";
        Tap(page.Find("ButtonEstablish"));
        // Hero.Guild is set once the reply arrives; 30 more steps pass before the caller
        // continues.
        run.StepUntil(() => Hero.Guild != null);
        run.Steps(30);
        return Hero.Guild;
    }

    /// <summary>The dungeon popup's party page (of that kind): its join button off while no party is open, then a party made.</summary>
    static void MakeParty(GameRun run, int nPage, string sKind)
    {
        string sButtons = string.Format(Party, nPage);
        UI.OpenDungeonPopup();
        // Toggle{nPage} switches to that page. The kind list is always read under Display2, so
        // sKind is given only with page 2 here.
        Shown<Toggle>("Canvas/PanelPopupDungeon/PopupBackground/Toggles/Toggle" + nPage).isOn = true;
        if (sKind != null)
            Shown<Toggle>("Canvas/PanelPopupDungeon/PopupBackground/Display2/Dungeon/Scroll View/List/" + sKind).isOn = true;
        run.Steps(30); // the party list
        Assert.False(Find(sButtons + "Button0").GetComponent<Button>().enabled);
        // Button1 opens the party popup, and its Button makes the party; Hero.IsDungeonParty turns
        // true once that is done.
        Tap(sButtons + "Button1");
        Tap("Canvas/PanelPopupDungeon/Popup/PopupParty/PopupBackground/Button");
        run.StepUntil(() => Hero.IsDungeonParty);
    }
}
