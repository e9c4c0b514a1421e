using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void InventoryArrangeGoesToTheGameServerAndItsReplyRebuildsTheInventory()
    {
        EngineHost.Reset();
        Servers.StandIns servers = new Servers.StandIns();
        servers.Start();
        try
        {
            // The town's controller and the in-game UI's handlers on it, as the town scene joins
            // them; the game server's address set and connected as after the server choice.
            FreshPhotonEngine();
            PhotonEngine.Instance.ServerAddress = servers.PhotonAddress;
            PhotonEngine.Instance.Initialize();
            ViewController town = new ViewController(new GameObject("Town").AddComponent<View>(), 1);
            GameUIController ui = new GameUIController(new GameObject("GameUI").AddComponent<GameUI>());
            ui.RegisterHandlers(town);
            StepUntil(() => PhotonEngine.Instance.State == PeerStateValue.Connected);

            HeroGear sword = new HeroGear { AccountHeroGearId = Guid.NewGuid().ToString(), GearId = 100 };
            Character hero = new Character(1, 1, 1, "hero", 1, 1);
            hero.InventoryList.Add(new InventorySlot { SlotNo = 0, SlotItemType = (int)InventoryItemType.Gear, SlotItem = sword, Count = 1 });
            Config.instance.SelectedPlayCharacter = hero;

            // The request travels as SendGenericCommand lays it out; the game server stand-in's
            // reply (an empty inventory) comes back under the command's name to its handler.
            ui.SendArrangeInventory();
            StepUntil(() => hero.InventoryList.Count == 0);

            // A reply with nested packet data, read by the same handler: the slots in the
            // server's order, the gear object kept by its id, the stack built from the slot.
            ArrangeInventoryResponseBody reply = new ArrangeInventoryResponseBody
            {
                inventorySlots = new[]
                {
                    new PDInventorySlot { slotNo = 0, inventoryItemType = (int)InventoryItemType.Item, cm_itemId = 27001, cm_count = 5, cm_owned = true },
                    new PDInventorySlot { slotNo = 1, inventoryItemType = (int)InventoryItemType.Gear, eq_accountHeroGearId = new Guid(sword.AccountHeroGearId) },
                },
            };
            hero.InventoryList.Add(new InventorySlot { SlotNo = 3, SlotItemType = (int)InventoryItemType.Gear, SlotItem = sword, Count = 1 });
            town.OnOperationResponse(new OperationResponse
            {
                OperationCode = 0,
                ReturnCode = 0,
                Parameters = new Dictionary<byte, object> { { 0, (short)ClientCommandName.ArrangeInventory }, { 1, 0L }, { 2, Body.SerializeRaw(reply) } },
            });

            Assert.Equal(2, hero.InventoryList.Count);
            Assert.Equal(27001, ((HeroItem)hero.InventoryList[0].SlotItem).ItemId);
            Assert.Equal(5, hero.InventoryList[0].Count);
            Assert.True(((HeroItem)hero.InventoryList[0].SlotItem).Owned);
            Assert.Equal(1, hero.InventoryList[1].SlotNo);
            Assert.Same(sword, hero.InventoryList[1].SlotItem);
        }
        finally
        {
            servers.Stop();
        }
    }

    [Fact]
    public void ARefusedArrangeLeavesTheInventoryAsItWas()
    {
        EngineHost.Reset();
        ViewController town = new ViewController(new GameObject("Town").AddComponent<View>(), 1);
        GameUIController ui = new GameUIController(new GameObject("GameUI").AddComponent<GameUI>());
        ui.RegisterHandlers(town);
        Character hero = new Character(1, 1, 1, "hero", 1, 1);
        hero.InventoryList.Add(new InventorySlot { SlotNo = 4, SlotItemType = (int)InventoryItemType.Item, SlotItem = new HeroItem { ItemId = 27001 }, Count = 2 });
        Config.instance.SelectedPlayCharacter = hero;

        // A refusal carries a body too (here the server's empty inventory), which is not applied.
        // (Code 1 would also queue a toast, whose control needs the intro's asset bundles.)
        town.OnOperationResponse(new OperationResponse
        {
            OperationCode = 0,
            ReturnCode = 101,
            Parameters = new Dictionary<byte, object> { { 0, (short)ClientCommandName.ArrangeInventory }, { 1, 0L }, { 2, Body.SerializeRaw(new ArrangeInventoryResponseBody { inventorySlots = new PDInventorySlot[0] }) } },
        });

        Assert.Single(hero.InventoryList);
        Assert.Equal(4, hero.InventoryList[0].SlotNo);
    }

    [Theory]
    [InlineData(ClientCommandName.InitStat)]
    [InlineData(ClientCommandName.SetStat)]
    [InlineData(ClientCommandName.LevelRankings)]
    [InlineData(ClientCommandName.BattlePowerRankings)]
    [InlineData(ClientCommandName.GoldRankings)]
    [InlineData(ClientCommandName.ArenaGoldPraise)]
    [InlineData(ClientCommandName.ArenaUnOwnDiaPraise)]
    [InlineData(ClientCommandName.GuildBattlefieldGoldPraise)]
    [InlineData(ClientCommandName.GuildBattlefieldUnOwnDiaPraise)]
    [InlineData(ClientCommandName.AcquireAchieve)]
    [InlineData(ClientCommandName.AcquireConstellation)]
    [InlineData(ClientCommandName.AnkouTombReceiveAdditionalReward)]
    [InlineData(ClientCommandName.ArrangeWarehouse)]
    [InlineData(ClientCommandName.ContinuationLoginGetReward)]
    [InlineData(ClientCommandName.DisassembleGear)]
    [InlineData(ClientCommandName.DivideInventoryItem)]
    [InlineData(ClientCommandName.EnchantMount)]
    [InlineData(ClientCommandName.EndTraining)]
    [InlineData(ClientCommandName.EquipGear)]
    [InlineData(ClientCommandName.EquipSkill)]
    [InlineData(ClientCommandName.EssenceExchangeNextRound)]
    [InlineData(ClientCommandName.ExpDungeonInfo)]
    [InlineData(ClientCommandName.ExtendInventorySlot)]
    [InlineData(ClientCommandName.ExtendWarehouseSlot)]
    [InlineData(ClientCommandName.IdentifyGear)]
    [InlineData(ClientCommandName.PartyDungeonBanishMember)]
    [InlineData(ClientCommandName.SuppressionQuestRoundComplete)]
    [InlineData(ClientCommandName.UseHeart)]
    [InlineData(ClientCommandName.UseHighRankAchieveSeal)]
    [InlineData(ClientCommandName.UseHighRankFameSeal)]
    [InlineData(ClientCommandName.UseMagicPowderBundle)]
    [InlineData(ClientCommandName.UseMarble)]
    [InlineData(ClientCommandName.UseNormalFPPotion)]
    [InlineData(ClientCommandName.UseNormalStarEssensePocket)]
    [InlineData(ClientCommandName.UseOwnDiaPocket)]
    [InlineData(ClientCommandName.UseUniqueGearTicket)]
    [InlineData(ClientCommandName.UserWithdraw)]
    [InlineData(ClientCommandName.WarehouseDepositGold)]
    [InlineData(ClientCommandName.WarehouseWithdrawGold)]
    [InlineData(ClientCommandName.WarehouseWithdrawItem)]
    public void ARefusalWithNoBodyIsPassedOver(ClientCommandName name)
    {
        EngineHost.Reset();
        ViewController town = new ViewController(new GameObject("Town").AddComponent<View>(), 1);
        new GameUIController(new GameObject("GameUI").AddComponent<GameUI>()).RegisterHandlers(town);

        // The server's refusal: its code alone, no body to read.
        Assert.Null(Record.Exception(() => town.OnOperationResponse(new OperationResponse
        {
            OperationCode = 0,
            ReturnCode = 1,
            Parameters = new Dictionary<byte, object> { { 0, (short)name }, { 1, 0L } },
        })));
    }

    [Fact]
    public void PacketDataOfADerivedClassComesBackAsThatClass()
    {
        // The kill handlers cast the hit's killer to the hero or monster killer its type names,
        // and the boss reward screen casts each reward to the gear or item reward.
        SEBHeroHitEventBody hit = Body.DeserializeRaw<SEBHeroHitEventBody>(Body.SerializeRaw(new SEBHeroHitEventBody
        {
            accountHeroId = 5,
            killer = new PDHeroKiller { type = 1, accountHeroId = 9, name = "rival" },
        }));
        PDHeroKiller killer = Assert.IsType<PDHeroKiller>(hit.killer);
        Assert.Equal(9, killer.accountHeroId);
        Assert.Equal("rival", killer.name);

        Guid gearId = Guid.NewGuid();
        SEBBossAnnihilationClearEventBody clear = Body.DeserializeRaw<SEBBossAnnihilationClearEventBody>(Body.SerializeRaw(new SEBBossAnnihilationClearEventBody
        {
            rewards = new PDReward[] { new PDGearReward { type = 1, accountHeroGearId = gearId }, new PDItemReward { type = 2, itemId = 27001, count = 3 } },
        }));
        Assert.Equal(gearId, Assert.IsType<PDGearReward>(clear.rewards[0]).accountHeroGearId);
        Assert.Equal(3, Assert.IsType<PDItemReward>(clear.rewards[1]).count);
    }

    /// <summary>
    /// The engine object of an earlier test went with EngineHost.Reset: the next one is made in
    /// this world, as the intro scene makes it.
    /// </summary>
    internal static void FreshPhotonEngine()
    {
        typeof(PhotonEngine).GetProperty("Instance").SetValue(null, null);
        PhotonEngine.UseExistingOrCreateNewPhotonEngine(string.Empty, string.Empty);
    }

    internal static void StepUntil(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed < TimeSpan.FromSeconds(20)) { EngineHost.Step(); Thread.Sleep(5); }
        Assert.True(done());
    }
}
