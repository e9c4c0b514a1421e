/*
 * Connects every server message the game client handles to a handler object, and starts one
 * outgoing request. RegisterHandlers fills two tables on the given ViewController. The first is
 * keyed by ClientCommandName values through AddOperationHandler. The second is keyed by
 * ClientEventName values through AddEventSubCodeHandler. Every handler is built with this
 * GameUIController, so all of them work against the same UI controller instance. RegisterHandlers
 * must have run before any command is sent, or a message that arrives has no entry to reach.
 * SendInitStat shows how a command leaves the client: it builds a body and passes it to
 * SendGenericCommand under the same command name that a handler was registered with.
 */
using UnityEngine;
using System.Security.Cryptography;

using WebCommon;
using ClientCommon;
using ClientCommon.CommandBody;

using CommandNames = ClientCommon.ClientCommandName;
using EventCodes = ClientCommon.ClientEventName;

public partial class GameUIController
{
    #region Registration

    // 컨트롤러에 전문명령, 이벤트명령에 대한 핸들러를 등록합니다.
    public void RegisterHandlers(ViewController controller)
    {
        // Each command name gets one handler instance, built with this controller so the handler
        // can update the UI when the server's reply to that command arrives. Every reply the game
        // expects must have an entry here, so add a line whenever a new command name is added.
        controller.AddOperationHandler(CommandNames.InitStat, new InitStatHandler(this));
        // Stat commands come first. SetStatAutoDistribution and SetStat have separate keys and
        // handler classes, so a change to the auto-distribution flow does not touch the manual
        // SetStat path, and the other way round.
        controller.AddOperationHandler(CommandNames.SetStatAutoDistribution, new SetStatAutoDistributionHandler(this));
        controller.AddOperationHandler(CommandNames.SetStat, new SetStatHandler(this));
        // EquipGear and UnequipGear are two keys with two handler classes. A new gear action needs
        // its own key and handler line here, not a branch inside one of these.
        controller.AddOperationHandler(CommandNames.EquipGear, new EquipGearHandler(this));
        controller.AddOperationHandler(CommandNames.UnequipGear, new UnequipGearHandler(this));
        // DisassembleGear sits under CommandNames with the other gear actions. Every handler here
        // is a new object built in this call, so no two keys share a handler instance.
        controller.AddOperationHandler(CommandNames.DisassembleGear, new DisassembleGearHandler(this));
        // WhisperChat is registered only in the operation table. The general chat handler is
        // registered much further down in the event table, under EventCodes.Chat, through the
        // chatEventHandler local.
        controller.AddOperationHandler(CommandNames.WhisperChat, new WhisperChatHandler(this));
        controller.AddOperationHandler(CommandNames.ArrangeInventory, new ArrangeInventoryHandler(this));
        // CompleteMainQuest is keyed in the operation table. The event table later binds
        // EventCodes.MainQuestObjectiveCompleted to MainQuestObjectiveCompletedHandler. That class
        // name has no Event in it, so search for both names when tracing main quest code.
        controller.AddOperationHandler(CommandNames.CompleteMainQuest, new CompleteMainQuestHandler(this));
        controller.AddOperationHandler(CommandNames.EnchantGear, new EnchantGearHandler(this));
        controller.AddOperationHandler(CommandNames.ComposeGear, new ComposeGearHandler(this));
        // The six inherit commands split into three plain keys and three ending in "byDia", each
        // with its own handler class. The lower-case "by" is part of both the key and the class
        // name, so copy the spelling exactly when adding a seventh.
        controller.AddOperationHandler(CommandNames.InheritGearEnchantLevel, new InheritGearEnchantLevelHandler(this));
        controller.AddOperationHandler(CommandNames.InheritGearAttrEnchantLevel, new InheritGearAttrEnchantLevelHandler(this));
        controller.AddOperationHandler(CommandNames.InheritGearRune, new InheritGearRuneHandler(this));
        controller.AddOperationHandler(CommandNames.InheritGearEnchantLevelbyDia, new InheritGearEnchantLevelbyDiaHandler(this));
        controller.AddOperationHandler(CommandNames.InheritGearAttrEnchantLevelbyDia, new InheritGearAttrEnchantLevelbyDiaHandler(this));
        controller.AddOperationHandler(CommandNames.InheritGearRunebyDia, new InheritGearRunebyDiaHandler(this));
        // CreateJewel, CreateShiningOrichalcum and CreateMarble are three separate creation keys.
        // UseMarble, registered further down, is a different key with its own handler, so creating
        // and using that item go through different entries.
        controller.AddOperationHandler(CommandNames.CreateJewel, new CreateJewelHandler(this));
        controller.AddOperationHandler(CommandNames.CreateShiningOrichalcum, new CreateShiningOrichalcumHandler(this));
        controller.AddOperationHandler(CommandNames.CreateMarble, new CreateMarbleHandler(this));
        // AcquireFame and AcquireAchieve are operation keys only. EventCodes.AchieveAccomplished
        // has a separate handler in the event table, so two different classes take part in the
        // achieve flow.
        controller.AddOperationHandler(CommandNames.AcquireFame, new AcquireFameHandler(this));
        controller.AddOperationHandler(CommandNames.AcquireAchieve, new AcquireAchieveHandler(this));
        controller.AddOperationHandler(CommandNames.LevelUpSkill, new LevelUpSkillHandler(this));
        controller.AddOperationHandler(CommandNames.EquipSkill, new EquipSkillHandler(this));
        controller.AddOperationHandler(CommandNames.DivideInventoryItem, new DivideInventoryItemHandler(this));
        controller.AddOperationHandler(CommandNames.SellInventoryItem, new SellInventoryItemHandler(this));
        controller.AddOperationHandler(CommandNames.AcquireTradition, new AcquireTraditionHandler(this));
        // The four mail keys each get their own handler: info, list, receive and delete.
        // EventCodes.NewMail is bound later to NewMailEventHandler, which is a separate instance
        // from all four.
        controller.AddOperationHandler(CommandNames.MailInfo, new MailInfoHandler(this));
        controller.AddOperationHandler(CommandNames.MailList, new MailListHandler(this));
        controller.AddOperationHandler(CommandNames.MailReceive, new MailReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.MailDelete, new MailDeleteHandler(this));
        // Warehouse items and warehouse gold each have a deposit key and a withdraw key, and
        // ArrangeWarehouse follows as a fifth entry. Together with ExtendWarehouseSlot below, six
        // handler classes cover the warehouse.
        controller.AddOperationHandler(CommandNames.WarehouseDepositItem, new WarehouseDepositItemHandler(this));
        controller.AddOperationHandler(CommandNames.WarehouseWithdrawItem, new WarehouseWithdrawItemHandler(this));
        controller.AddOperationHandler(CommandNames.WarehouseDepositGold, new WarehouseDepositGoldHandler(this));
        controller.AddOperationHandler(CommandNames.WarehouseWithdrawGold, new WarehouseWithdrawGoldHandler(this));
        controller.AddOperationHandler(CommandNames.ArrangeWarehouse, new ArrangeWarehouseHandler(this));
        controller.AddOperationHandler(CommandNames.AccountHeroGearInfo, new AccountHeroGearInfoHandler(this));
        controller.AddOperationHandler(CommandNames.SubmitMonsterEssence, new SubmitMonsterEssenceHandler(this));
        // The two slot-extension keys are registered next to each other but stay independent.
        // PetSlotExtend and BeadSocketExtend, further down, are separate keys again, each with its
        // own handler.
        controller.AddOperationHandler(CommandNames.ExtendInventorySlot, new ExtendInventorySlotHandler(this));
        controller.AddOperationHandler(CommandNames.ExtendWarehouseSlot, new ExtendWarehouseSlotHandler(this));
        // The Story, Exp and Gold dungeon info keys each map to a distinct handler class.
        // StoryDungeonSweep is registered a few lines later under its own key.
        controller.AddOperationHandler(CommandNames.StoryDungeonInfo, new StoryDungeonInfoHandler(this));
        controller.AddOperationHandler(CommandNames.ExpDungeonInfo, new ExpDungeonInfoHandler(this));
        controller.AddOperationHandler(CommandNames.GoldDungeonInfo, new GoldDungeonInfoHandler(this));
        // AccountHeroInfo is registered here, while AccountHeroGearInfo appears earlier and
        // MyAccountHeroInfoUI appears near the end. These are three independent keys, even though
        // the names are alike.
        controller.AddOperationHandler(CommandNames.AccountHeroInfo, new AccountHeroInfoHandler(this));
        controller.AddOperationHandler(CommandNames.StoryDungeonSweep, new StoryDungeonSweepHandler(this));
        // UseHPPotion is the operation key. The event table binds EventCodes.HPPotionUsed to
        // HPPotionUsedEventHandler, and the later HpPotionSetting and AutomaticUseHpPotion
        // commands use "Hp" rather than "HP" in their names as they stand.
        controller.AddOperationHandler(CommandNames.UseHPPotion, new UseHPPotionHandler(this));
        // The command keys read StartTraining and EndTraining, while the matching event keys read
        // TrainingStart and TrainingEnd, with the word order reversed. Both spellings must be kept
        // when searching for the training flow.
        controller.AddOperationHandler(CommandNames.StartTraining, new StartTrainingHandler(this));
        controller.AddOperationHandler(CommandNames.EndTraining, new EndTrainingHandler(this));
        controller.AddOperationHandler(CommandNames.ReceiveTrainingExp, new ReceiveTrainingExpHandler(this));
        // The plain, 2x and 4x exp receipts are three separate keys with three handler classes. A
        // new multiplier would need its own CommandNames value and its own registration line.
        controller.AddOperationHandler(CommandNames.ReceiveTrainingExp2x, new ReceiveTrainingExp2xHandler(this));
        controller.AddOperationHandler(CommandNames.ReceiveTrainingExp4x, new ReceiveTrainingExp4xHandler(this));
        // LimitedProductMasterInfo, BuyProduct and BuyLimitedProduct are three keys with three
        // handlers. Each purchase kind keeps its own entry in the operation table.
        controller.AddOperationHandler(CommandNames.LimitedProductMasterInfo, new LimitedProductMasterInfoHandler(this));
        controller.AddOperationHandler(CommandNames.BuyProduct, new BuyProductHandler(this));
        controller.AddOperationHandler(CommandNames.BuyLimitedProduct, new BuyLimitedProductHandler(this));
        // BUY_EQUIPMENT_PRODUCT is the one purchase key written in upper snake case. Its handler
        // class, BuyEquipmentProductHandler, is in Pascal case, so the key must be used as it
        // stands in ClientCommandName, not rebuilt from the class name.
        controller.AddOperationHandler(CommandNames.BUY_EQUIPMENT_PRODUCT, new BuyEquipmentProductHandler(this));
        // The purchase steps begin, complete, cancel and fail each have their own reply handler. A
        // purchase flow can therefore end on any of the last three.
        controller.AddOperationHandler(CommandNames.PurchaseProductBegin, new PurchaseProductBeginHandler(this));
        // Complete, Cancel and Fail are registered back to back under distinct keys. None of them
        // shares an instance with PurchaseProductBeginHandler, and PurchaseProductList is
        // registered much later as yet another key.
        controller.AddOperationHandler(CommandNames.PurchaseProductComplete, new PurchaseProductCompleteHandler(this));
        controller.AddOperationHandler(CommandNames.PurchaseProductCancel, new PurchaseProductCancelHandler(this));
        controller.AddOperationHandler(CommandNames.PurchaseProductFail, new PurchaseProductFailHandler(this));
        // Daily exchange and magic powder exchange each pair a buy-count-list key with a buy key.
        // For the pick point exchange, the buy key is registered before its count-list key.
        controller.AddOperationHandler(CommandNames.DailyExchangeProductBuyCountList, new DailyExchangeProductBuyCountListHandler(this));
        controller.AddOperationHandler(CommandNames.DailyExchangeProductBuy, new DailyExchangeProductBuyHandler(this));
        controller.AddOperationHandler(CommandNames.MagicPowderExchangeProductBuyCountList, new MagicPowderExchangeProductBuyCountListHandler(this));
        controller.AddOperationHandler(CommandNames.MagicPowderExchangeProductBuy, new MagicPowderExchangeProductBuyHandler(this));       
        controller.AddOperationHandler(CommandNames.PickPointExchangeProductBuy, new PickPointExchangeProductBuyHandler(this));
        // PICK_POINT_EXCHANGE_PRODUCT_BUY_COUNT_LIST uses upper snake case while its handler class
        // is in Pascal case. The key's spelling in ClientCommandName decides the match, not the
        // class name.
        controller.AddOperationHandler(CommandNames.PICK_POINT_EXCHANGE_PRODUCT_BUY_COUNT_LIST, new PickPointExchangeProductBuyCountListHandler(this));
        // Costumes, products and pets each have a single pick key and a ten-pick key with separate
        // handlers. The pick warehouse withdraw keys for items and pets sit between them.
        controller.AddOperationHandler(CommandNames.PickCostume, new PickCostumeHandler(this));
        controller.AddOperationHandler(CommandNames.PickTenCostume, new PickTenCostumeHandler(this));
        controller.AddOperationHandler(CommandNames.PickProduct, new PickProductHandler(this));
        controller.AddOperationHandler(CommandNames.PickTenProduct, new PickTenProductHandler(this));
        controller.AddOperationHandler(CommandNames.PickWarehouseWithdrawItem, new PickWarehouseWithdrawItemHandler(this));
        controller.AddOperationHandler(CommandNames.PickPet, new PickPetHandler(this));
        controller.AddOperationHandler(CommandNames.PickPetWarehouseWithdraw, new PickPetWarehouseWithdrawHandler(this));
        controller.AddOperationHandler(CommandNames.PickTenPet, new PickTenPetHandler(this));
        // Both arrange keys for the pick warehouses are separate from ArrangeInventory,
        // ArrangeWarehouse and ArrangePetInventory. Each of those five arrange commands has its
        // own handler instance.
        controller.AddOperationHandler(CommandNames.ArrangePickWarehouse, new ArrangePickWarehouseHandler(this));
        controller.AddOperationHandler(CommandNames.ArrangePickPetWarehouse, new ArrangePickPetWarehouseHandler(this));
        // Cursed Dock uses four operation keys: create, enter, exit and list. Its start message is
        // bound separately in the event table as EventCodes.CursedDockStart.
        controller.AddOperationHandler(CommandNames.CursedDockCreate, new CursedDockCreateHandler(this));
        controller.AddOperationHandler(CommandNames.CursedDockEnter, new CursedDockEnterHandler(this));
        controller.AddOperationHandler(CommandNames.CursedDockExit, new CursedDockExitHandler(this));
        controller.AddOperationHandler(CommandNames.CursedDockList, new CursedDockListHandler(this));
        // Fallen City repeats the Cursed Dock pattern of create, enter, exit and list.
        // EventCodes.FallenCityStart is bound further down to its own event handler.
        controller.AddOperationHandler(CommandNames.FallenCityCreate, new FallenCityCreateHandler(this));
        controller.AddOperationHandler(CommandNames.FallenCityEnter, new FallenCityEnterHandler(this));
        controller.AddOperationHandler(CommandNames.FallenCityExit, new FallenCityExitHandler(this));
        controller.AddOperationHandler(CommandNames.FallenCityList, new FallenCityListHandler(this));
        // Secret Chamber follows the same four-key pattern. Its event-table partner is
        // EventCodes.SecretChamberStart, registered with the other two start events.
        controller.AddOperationHandler(CommandNames.SecretChamberCreate, new SecretChamberCreateHandler(this));
        controller.AddOperationHandler(CommandNames.SecretChamberEnter, new SecretChamberEnterHandler(this));
        controller.AddOperationHandler(CommandNames.SecretChamberExit, new SecretChamberExitHandler(this));
        controller.AddOperationHandler(CommandNames.SecretChamberList, new SecretChamberListHandler(this));
        // Sky Dungeon uses the same four operations, registered in a different order: list, enter,
        // create, exit. EventCodes.SkyDungeonStart is registered far below, with the miscellaneous
        // server handlers, not next to the other three start events.
        controller.AddOperationHandler(CommandNames.SkyDungeonList, new SkyDungeonListHandler(this));
        controller.AddOperationHandler(CommandNames.SkyDungeonEnter, new SkyDungeonEnterHandler(this));
        controller.AddOperationHandler(CommandNames.SkyDungeonCreate, new SkyDungeonCreateHandler(this));
        controller.AddOperationHandler(CommandNames.SkyDungeonExit, new SkyDungeonExitHandler(this));
        // Party dungeon lobby commands. Their pushed counterparts, ready changed, banished and
        // master changed, are registered further down, so a change made by another member is
        // handled there.
        controller.AddOperationHandler(CommandNames.PartyDungeonMemberChangeReady, new PartyDungeonMemberChangeReadyHandler(this));
        // ChangeMaster and BanishMember follow ready-change here. In the event table, the three
        // matching entries use PartyDungeonMemberReadyChanged, PartyDungeonMemberBanished and
        // PartyDungeonMasterChanged.
        controller.AddOperationHandler(CommandNames.PartyDungeonChangeMaster, new PartyDungeonChangeMasterHandler(this));
        controller.AddOperationHandler(CommandNames.PartyDungeonBanishMember, new PartyDungeonBanishMemberHandler(this));
        // The six friend keys cover listing, recommending, adding and deleting. The friend system
        // has no entry in the event table.
        controller.AddOperationHandler(CommandNames.FriendList, new FriendListHandler(this));
        controller.AddOperationHandler(CommandNames.FriendRecommendList, new FriendRecommendListHandler(this));
        controller.AddOperationHandler(CommandNames.FriendAdd, new FriendAddHandler(this));
        controller.AddOperationHandler(CommandNames.FriendAddRecommend, new FriendAddRecommendHandler(this));
        controller.AddOperationHandler(CommandNames.FriendAddToName, new FriendAddToNameHandler(this));
        controller.AddOperationHandler(CommandNames.FriendDelete, new FriendDeleteHandler(this));
        // AnkouTomb and TradeShip each pair an info key with a receive-additional-reward key.
        // BossAnnihilationInfo sits between them and has no reward key.
        controller.AddOperationHandler(CommandNames.AnkouTombInfo, new AnkouTombInfoHandler(this));
        controller.AddOperationHandler(CommandNames.AnkouTombReceiveAdditionalReward, new AnkouTombReceiveAdditionalRewardHandler(this));
        controller.AddOperationHandler(CommandNames.BossAnnihilationInfo, new BossAnnihilationInfoHandler(this));
        controller.AddOperationHandler(CommandNames.TradeShipInfo, new TradeShipInfoHandler(this));
        controller.AddOperationHandler(CommandNames.TradeShipReceiveAdditionalReward, new TradeShipReceiveAdditionalRewardHandler(this));
        controller.AddOperationHandler(CommandNames.ArenaInfo, new ArenaInfoHandler(this));
        // The ten trade command keys run from TradeBegin to TradeConfirmCancel. The event table
        // has all ten plus TradeComplete, which is registered only as an event.
        controller.AddOperationHandler(CommandNames.TradeBegin, new TradeBeginHandler(this));
        controller.AddOperationHandler(CommandNames.TradeAccept, new TradeAcceptHandler(this));
        controller.AddOperationHandler(CommandNames.TradeReject, new TradeRejectHandler(this));
        controller.AddOperationHandler(CommandNames.TradeRegisterInventory, new TradeRegisterInventoryHandler(this));
        controller.AddOperationHandler(CommandNames.TradeRegisterGold, new TradeRegisterGoldHandler(this));
        controller.AddOperationHandler(CommandNames.TradeDeleteInventory, new TradeDeleteInventoryHandler(this));
        controller.AddOperationHandler(CommandNames.TradeCancel, new TradeCancelHandler(this));
        controller.AddOperationHandler(CommandNames.TradeLock, new TradeLockHandler(this));
        controller.AddOperationHandler(CommandNames.TradeConfirm, new TradeConfirmHandler(this));
        controller.AddOperationHandler(CommandNames.TradeConfirmCancel, new TradeConfirmCancelHandler(this));
        // AcquireVipLevelReward is the only VIP key in either table.
        controller.AddOperationHandler(CommandNames.AcquireVipLevelReward, new AcquireVipLevelRewardHandler(this));
        // The ten market keys cover search, listing, detail, buy, cancel, received and logs, each
        // with its own handler. EventCodes.SoldMarketProduct is bound separately in the event
        // table.
        controller.AddOperationHandler(CommandNames.SearchMarketProducts, new SearchMarketProductsHandler(this));
        controller.AddOperationHandler(CommandNames.AddMarketProduct, new AddMarketProductHandler(this));
        controller.AddOperationHandler(CommandNames.GearDetailMarketProduct, new GearDetailMarketProductHandler(this));
        controller.AddOperationHandler(CommandNames.PetDetailMarketProduct, new PetDetailMarketProductHandler(this));
        controller.AddOperationHandler(CommandNames.BuyMarketProduct, new BuyMarketProductHandler(this));
        controller.AddOperationHandler(CommandNames.MarketProducts, new MarketProductsHandler(this));
        controller.AddOperationHandler(CommandNames.MarketProduct, new MarketProductHandler(this));
        controller.AddOperationHandler(CommandNames.CancelMarketProduct, new CancelMarketProductHandler(this));
        controller.AddOperationHandler(CommandNames.ReceivedMarketProduct, new ReceivedMarketProductHandler(this));
        controller.AddOperationHandler(CommandNames.MarketProductLogs, new MarketProductLogsHandler(this));
        // These four setting keys each take their own handler. HpPotionSetting and
        // SmallPotionPreferenceBattleSetting are registered much later under separate keys, so the
        // battle settings are spread across two places in this method.
        controller.AddOperationHandler(CommandNames.PotionAutoRateBattleSetting, new PotionAutoRateBattleSettingHandler(this));
        controller.AddOperationHandler(CommandNames.LootingBattleSetting, new LootingBattleSettingHandler(this));
        controller.AddOperationHandler(CommandNames.GamePreferencesSetting, new GamePreferencesSettingHandler(this));
        controller.AddOperationHandler(CommandNames.AccountPreferencesSetting, new AccountPreferencesSettingHandler(this));
        // MoneyBuffUse is a single operation key. EventCodes.WorldBuffUpdated in the event table
        // is a different key with a different handler.
        controller.AddOperationHandler(CommandNames.MoneyBuffUse, new MoneyBuffUseHandler(this));
        // The four daily quest keys are registered separately from SuppressionQuestRoundComplete,
        // which follows them. DailyContentAdd appears only in the event table.
        controller.AddOperationHandler(CommandNames.DailyQuestTotalComplete, new DailyQuestTotalCompleteHandler(this));
        controller.AddOperationHandler(CommandNames.DailyQuestRoundStarGradeUpgrade, new DailyQuestRoundStarGradeUpgradeHandler(this));
        controller.AddOperationHandler(CommandNames.DailyQuestRoundComplete, new DailyQuestRoundCompleteHandler(this));
        controller.AddOperationHandler(CommandNames.DailyQuestRoundPayComplete, new DailyQuestRoundPayCompleteHandler(this));
        controller.AddOperationHandler(CommandNames.SuppressionQuestRoundComplete, new SuppressionQuestRoundCompleteHandler(this));
        // The five ranking keys are independent. FieldOfHonorRankings here is a different key from
        // the FieldOfHonor commands registered further down.
        controller.AddOperationHandler(CommandNames.BattlePowerRankings, new BattlePowerRankingsHandler(this));
        controller.AddOperationHandler(CommandNames.LevelRankings, new LevelRankingsHandler(this));
        controller.AddOperationHandler(CommandNames.GoldRankings, new GoldRankingsHandler(this));
        controller.AddOperationHandler(CommandNames.FieldOfHonorRankings, new FieldOfHonorRankingsHandler(this));
        controller.AddOperationHandler(CommandNames.AbyssTowerRankings, new AbyssTowerRankingsHandler(this));
        // SendCheer and SendFieldOfHonorCheer are two keys, and AccountHeroCheerCount follows as a
        // third.
        controller.AddOperationHandler(CommandNames.SendCheer, new SendCheerHandler(this));
        controller.AddOperationHandler(CommandNames.SendFieldOfHonorCheer, new SendFieldOfHonorCheerHandler(this));
        controller.AddOperationHandler(CommandNames.AccountHeroCheerCount, new AccountHeroCheerCountHandler(this));
        // LastTaskRewardGoldAccomplished and LastTaskRewardDiaAccomplished are separate from
        // LastTaskInfo, which is registered near the end of the operation table.
        controller.AddOperationHandler(CommandNames.LastTaskRewardGoldAccomplished, new LastTaskRewardGoldAccomplishedHandler(this));
        controller.AddOperationHandler(CommandNames.LastTaskRewardDiaAccomplished, new LastTaskRewardDiaAccomplishedHandler(this));
        // Every Use… item key from here down has its own handler. UseElixr and the later
        // UseStarEssensePocket keep their spelling exactly as in ClientCommandName and in the
        // handler class names.
        controller.AddOperationHandler(CommandNames.UseMarble, new UseMarbleHandler(this));
        controller.AddOperationHandler(CommandNames.UseGoldBar, new UseGoldBarHandler(this));
        controller.AddOperationHandler(CommandNames.UseGoldPocket, new UseGoldPocketHandler(this));
        controller.AddOperationHandler(CommandNames.UseAchieveSeal, new UseAchieveSealHandler(this));
        controller.AddOperationHandler(CommandNames.UseFameSeal, new UseFameSealHandler(this));
        controller.AddOperationHandler(CommandNames.UseMagicPowderBundle, new UseMagicPowderBundleHandler(this));
        controller.AddOperationHandler(CommandNames.UseExpTicket, new UseExpTicketHandler(this));
        controller.AddOperationHandler(CommandNames.UseOwnDiaPocket, new UseOwnDiaPocketHandler(this));
        // IdentifyGear sits among the item-use keys but is a gear command.
        controller.AddOperationHandler(CommandNames.IdentifyGear, new IdentifyGearHandler(this));
        controller.AddOperationHandler(CommandNames.UseElixr, new UseElixrHandler(this));
        // The party command keys run from PartyCreate to PartySurroundingUserList.
        // PartyInvitationReject is registered far below, after SmallPotionPreferenceBattleSetting,
        // and its matching event is the last entry in this method.
        controller.AddOperationHandler(CommandNames.PartyCreate, new PartyCreateHandler(this));
        controller.AddOperationHandler(CommandNames.PartyExit, new PartyExitHandler(this));
        controller.AddOperationHandler(CommandNames.PartyApply, new PartyApplyHandler(this));
        controller.AddOperationHandler(CommandNames.PartyAccept, new PartyAcceptHandler(this));
        controller.AddOperationHandler(CommandNames.PartyReject, new PartyRejectHandler(this));
        controller.AddOperationHandler(CommandNames.PartyMyParty, new PartyMyPartyHandler(this));
        controller.AddOperationHandler(CommandNames.PartyBanish, new PartyBanishHandler(this));
        controller.AddOperationHandler(CommandNames.PartyChangeMaster, new PartyChangeMasterHandler(this));
        controller.AddOperationHandler(CommandNames.PartySettingChange, new PartySettingChangeHandler(this));
        // PartyInvite is both an operation key and, later, an event key bound to
        // PartyInviteEventHandler. PartyInvitationAccept has only the operation entry.
        controller.AddOperationHandler(CommandNames.PartyInvite, new PartyInviteHandler(this));
        controller.AddOperationHandler(CommandNames.PartyInvitationAccept, new PartyInvitationAcceptHandler(this));        
        controller.AddOperationHandler(CommandNames.PartyApplicationList, new PartyApplicationListHandler(this));
        controller.AddOperationHandler(CommandNames.PartySurroundingPartyList, new PartySurroundingPartyListHandler(this));
        controller.AddOperationHandler(CommandNames.PartySurroundingUserList, new PartySurroundingUserListHandler(this));
        // The five login and activity reward keys are separate entries. DailyActiveGetReward has
        // an event-table relative under EventCodes.DailyActiveEntry.
        controller.AddOperationHandler(CommandNames.DailyAccessGetReward, new DailyAccessGetRewardHandler(this));
        controller.AddOperationHandler(CommandNames.AccumulateLoginGetReward, new AccumulateLoginGetRewardHandler(this));
        controller.AddOperationHandler(CommandNames.ContinuationLoginGetReward, new ContinuationLoginGetRewardHandler(this));
        controller.AddOperationHandler(CommandNames.HeroLevelGetReward, new HeroLevelGetRewardHandler(this));
        controller.AddOperationHandler(CommandNames.DailyActiveGetReward, new DailyActiveGetRewardHandler(this));
        // GetTime is a single operation key with its own handler and no matching event entry.
        controller.AddOperationHandler(CommandNames.GetTime, new GetTimeHandler(this));
        controller.AddOperationHandler(CommandNames.UseFPPotion, new UseFPPotionHandler(this));
        // Mount keys mix spellings: EQUIP_MOUNT is upper snake case, and UnequipMount maps to
        // UnEquipMountHandler with a capital E. Use each name as it stands when searching.
        // EventCodes.MountFPAutoRecovery is the only mount event.
        controller.AddOperationHandler(CommandNames.EnchantMount, new EnchantMountHandler(this));
        controller.AddOperationHandler(CommandNames.EvolveMount, new EvolveMountHandler(this));
        controller.AddOperationHandler(CommandNames.EQUIP_MOUNT, new EquipMountHandler(this));
        controller.AddOperationHandler(CommandNames.UnequipMount, new UnEquipMountHandler(this));
        // AcquireConstellation and AcquireConstellationStep are two keys with two handlers.
        controller.AddOperationHandler(CommandNames.AcquireConstellation, new AcquireConstellationHandler(this));
        controller.AddOperationHandler(CommandNames.AcquireConstellationStep, new AcquireConstellationStepHandler(this));
        // The six Field of Honor keys cover matching, top rankers, challenge, battle records,
        // waiting-time removal and ranking reward. They are separate from FieldOfHonorRankings and
        // SendFieldOfHonorCheer above.
        controller.AddOperationHandler(CommandNames.FieldOfHonorMatchingRankerList, new FieldOfHonorMatchingRankerListHandler(this));
        controller.AddOperationHandler(CommandNames.FieldOfHonorTopRankerList, new FieldOfHonorTopRankerListHandler(this));
        controller.AddOperationHandler(CommandNames.FieldOfHonorChallenge, new FieldOfHonorChallengeHandler(this));
        controller.AddOperationHandler(CommandNames.FieldOfHonorBattleRecordList, new FieldOfHonorBattleRecordListHandler(this));
        controller.AddOperationHandler(CommandNames.FieldOfHonorWaitingTimeRemove, new FieldOfHonorWaitingTimeRemoveHandler(this));
        controller.AddOperationHandler(CommandNames.FieldOfHonorRankingRewardReceive, new FieldOfHonorRankingRewardReceiveHandler(this));
        // AbyssTowerInfo and AbyssTowerSweep pair up here, and AbyssTowerRankings is registered
        // with the other rankings.
        controller.AddOperationHandler(CommandNames.AbyssTowerInfo, new AbyssTowerInfoHandler(this));
        controller.AddOperationHandler(CommandNames.AbyssTowerSweep, new AbyssTowerSweepHandler(this));
        // Eight pet keys follow. ParticipatePet and UnParticipatePet also appear in the event
        // table with ParticipatePetEventHandler and UnParticipatePetEventHandler.
        controller.AddOperationHandler(CommandNames.EquipPet, new EquipPetHandler(this));
        controller.AddOperationHandler(CommandNames.UnEquipPet, new UnEquipPetHandler(this));
        controller.AddOperationHandler(CommandNames.ParticipatePet, new ParticipatePetHandler(this));
        controller.AddOperationHandler(CommandNames.UnParticipatePet, new UnParticipatePetHandler(this));
        controller.AddOperationHandler(CommandNames.ArrangePetInventory, new ArrangePetInventoryHandler(this));
        controller.AddOperationHandler(CommandNames.DisassemblePet, new DisassemblePetHandler(this));
        controller.AddOperationHandler(CommandNames.DisassemblePetDia, new DisassemblePetDiaHandler(this));
        controller.AddOperationHandler(CommandNames.LevelUpPet, new LevelUpPetHandler(this));
        // The seven bead keys cover making one or a dozen, equip, unequip, arrange, step change
        // and enchant. BeadSocketExtend, UseBeadPocket and UseBeadPowder are registered apart from
        // this block.
        controller.AddOperationHandler(CommandNames.BeadMakeOne, new BeadMakeOneHandler(this));
        controller.AddOperationHandler(CommandNames.BeadMakeDozen, new BeadMakeDozenHandler(this));
        controller.AddOperationHandler(CommandNames.BeadEquip, new BeadEquipHandler(this));
        controller.AddOperationHandler(CommandNames.BeadUnEquip, new BeadUnEquipHandler(this));
        controller.AddOperationHandler(CommandNames.BeadArrangeInventory, new BeadArrangeInventoryHandler(this));
        controller.AddOperationHandler(CommandNames.BeadMakeStepChange, new BeadMakeStepChangeHandler(this));
        controller.AddOperationHandler(CommandNames.BeadEnchant, new BeadEnchantHandler(this));
        controller.AddOperationHandler(CommandNames.PetSlotExtend, new PetSlotExtendHandler(this));
        controller.AddOperationHandler(CommandNames.BeadSocketExtend, new BeadSocketExtendHandler(this));
        controller.AddOperationHandler(CommandNames.UseStarEssensePocket, new UseStarEssensePocketHandler(this));
        controller.AddOperationHandler(CommandNames.UseHighRankAchieveSeal, new UseHighRankAchieveSealHandler(this));
        controller.AddOperationHandler(CommandNames.UseHighRankFameSeal, new UseHighRankFameSealHandler(this));
        // The praise keys come in Gold and UnOwnDia pairs for the arena and for the guild
        // battlefield. The names are used as they stand.
        controller.AddOperationHandler(CommandNames.ArenaGoldPraise, new ArenaGoldPraiseHandler(this));
        controller.AddOperationHandler(CommandNames.ArenaUnOwnDiaPraise, new ArenaUnOwnDiaPraiseHandler(this));
        controller.AddOperationHandler(CommandNames.GuildBattlefieldGoldPraise, new GuildBattlefieldGoldPraiseHandler(this));
        controller.AddOperationHandler(CommandNames.GuildBattlefieldUnOwnDiaPraise, new GuildBattlefieldUnOwnDiaPraiseHandler(this));
        // PingLogAdd is a single operation key with no event-table partner.
        controller.AddOperationHandler(CommandNames.PingLogAdd, new PingLogAddHandler(this));
        controller.AddOperationHandler(CommandNames.UseBeadPocket, new UseBeadPocketHandler(this));
        controller.AddOperationHandler(CommandNames.UseAtonePotion, new UseAtonePotionHandler(this));
        // SetPvpMode has one operation key and no matching event.
        controller.AddOperationHandler(CommandNames.SetPvpMode, new SetPvpModeHandler(this));
        // The guild block holds 37 keys, ending at GuildProductBuy. GuildDisbandCancel is
        // registered here and again in the event table, where it is bound to
        // GuildDisbandCancelEventHandler.
        controller.AddOperationHandler(CommandNames.GuildCreate, new GuildCreateHandler(this));
        controller.AddOperationHandler(CommandNames.GuildMessageRegister, new GuildMessageRegisterHandler(this));
        controller.AddOperationHandler(CommandNames.GuildDisbandCancel, new GuildDisbandCancelHandler(this));
        controller.AddOperationHandler(CommandNames.GuildDisband, new GuildDisbandHandler(this));
        controller.AddOperationHandler(CommandNames.GuildExit, new GuildExitHandler(this));
        controller.AddOperationHandler(CommandNames.GuildBanish, new GuildBanishHandler(this));
        controller.AddOperationHandler(CommandNames.GuildInfo, new GuildInfoHandler(this));
        controller.AddOperationHandler(CommandNames.GuildInfoOther, new GuildInfoOtherHandler(this));
        controller.AddOperationHandler(CommandNames.GuildSearchByName, new GuildSearchByNameHandler(this));
        controller.AddOperationHandler(CommandNames.GuildRequestGuildList, new GuildRequestGuildListHandler(this));
        controller.AddOperationHandler(CommandNames.GuildRequestGuildMemberList, new GuildRequestGuildMemberListHandler(this));
        controller.AddOperationHandler(CommandNames.GuildRequestApplyUserList, new GuildRequestApplyUserListHandler(this));
        controller.AddOperationHandler(CommandNames.GuildRequestGuildInviteList, new GuildRequestGuildInviteListHandler(this));
        controller.AddOperationHandler(CommandNames.GuildApply, new GuildApplyHandler(this));
        controller.AddOperationHandler(CommandNames.GuildApplyAccept, new GuildApplyAcceptHandler(this));
        controller.AddOperationHandler(CommandNames.GuildApplyRefuse, new GuildApplyRefuseHandler(this));
        controller.AddOperationHandler(CommandNames.GuildApplyRefuseAll, new GuildApplyRefuseAllHandler(this));
        controller.AddOperationHandler(CommandNames.GuildInvite, new GuildInviteHandler(this));
        controller.AddOperationHandler(CommandNames.GuildInviteByName, new GuildInviteByNameHandler(this));
        controller.AddOperationHandler(CommandNames.GuildInviteAccept, new GuildInviteAcceptHandler(this));
        controller.AddOperationHandler(CommandNames.GuildInviteRefuse, new GuildInviteRefuseHandler(this));
        controller.AddOperationHandler(CommandNames.GuildInviteRefuseAll, new GuildInviteRefuseAllHandler(this));
        controller.AddOperationHandler(CommandNames.GuildActiveJournal, new GuildActiveJournalHandler(this));
        controller.AddOperationHandler(CommandNames.GuildChangeAutoJoin, new GuildChangeAutoJoinHandler(this));
        controller.AddOperationHandler(CommandNames.GuildChangeAutoJoinRefused, new GuildChangeAutoJoinRefusedHandler(this));
        controller.AddOperationHandler(CommandNames.GuildChangeMemberGrade, new GuildChangeMemberGradeHandler(this));
        controller.AddOperationHandler(CommandNames.GuildMandate, new GuildMandateHandler(this));
        controller.AddOperationHandler(CommandNames.GuildDonationInfo, new GuildDonationInfoHandler(this));
        controller.AddOperationHandler(CommandNames.GuildDonationWaterOfLife, new GuildDonationWaterOfLifeHandler(this));
        controller.AddOperationHandler(CommandNames.GuildDonationUnOwnGold, new GuildDonationUnOwnGoldHandler(this));
        controller.AddOperationHandler(CommandNames.GuildOwnBuffInfo, new GuildOwnBuffInfoHandler(this));
        controller.AddOperationHandler(CommandNames.GuildOwnBuffReceive, new GuildOwnBuffReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.GuildOwnBuffLevelUp, new GuildOwnBuffLevelUpHandler(this));
        // GuildDungeonInfo and GuildDungeonList are separate from the guild battlefield keys
        // registered further down.
        controller.AddOperationHandler(CommandNames.GuildDungeonInfo, new GuildDungeonInfoHandler(this));
        controller.AddOperationHandler(CommandNames.GuildDungeonList, new GuildDungeonListHandler(this));
        controller.AddOperationHandler(CommandNames.GuildProductList, new GuildProductListHandler(this));
        controller.AddOperationHandler(CommandNames.GuildProductBuy, new GuildProductBuyHandler(this));
        controller.AddOperationHandler(CommandNames.UseBeadPowder, new UseBeadPowderHandler(this));
        controller.AddOperationHandler(CommandNames.UseGuildPoint, new UseGuildPointHandler(this));
        controller.AddOperationHandler(CommandNames.UseHeart, new UseHeartHandler(this));
        controller.AddOperationHandler(CommandNames.UseUniqueGearTicket, new UseUniqueGearTicketHandler(this));
        controller.AddOperationHandler(CommandNames.UseExchangeTicket, new UseExchangeTicketHandler(this));
        // These UI-related commands also go through the same operation table. Their replies are
        // routed the same way as gameplay commands.
        controller.AddOperationHandler(CommandNames.LoginUI, new LoginUIHandler(this));
        controller.AddOperationHandler(CommandNames.ChangeHeroUI, new ChangeHeroUIHandler(this));
        controller.AddOperationHandler(CommandNames.MyAccountHeroInfoUI, new MyAccountHeroInfoUIHandler(this));
        // UserWithdrawalCheck and UserWithdraw are two separate keys, so the check and the
        // withdrawal each reach their own handler.
        controller.AddOperationHandler(CommandNames.UserWithdrawalCheck, new UserWithdrawalCheckHandler(this));
        controller.AddOperationHandler(CommandNames.UserWithdraw, new UserWithdrawHandler(this));
        // ContinentBossInfo is the operation key. ContinentBossMonsterDead and
        // ContinentBossMonsterSpawned are bound in the event table.
        controller.AddOperationHandler(CommandNames.ContinentBossInfo, new ContinentBossInfoHandler(this));
        // The five reward-receive keys here pair by name with the five info keys that follow. Four
        // of those events, BossSlayer, ChargeMaster, ConsumeMaster and SuperCashback, also have
        // RankingDetermined entries in the event table.
        controller.AddOperationHandler(CommandNames.LevelUpMasterEventEntryRewardReceive, new LevelUpMasterEventEntryRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.BossSlayerEventRewardReceive, new BossSlayerEventRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.ChargeMasterEventRewardReceive, new ChargeMasterEventRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.ConsumeMasterEventRewardReceive, new ConsumeMasterEventRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.SuperCashbackEventRewardReceive, new SuperCashbackEventRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.LevelUpMasterEventInfo, new LevelUpMasterEventInfoHandler(this));
        controller.AddOperationHandler(CommandNames.BossSlayerEventInfo, new BossSlayerEventInfoHandler(this));
        controller.AddOperationHandler(CommandNames.ChargeMasterEventInfo, new ChargeMasterEventInfoHandler(this));
        controller.AddOperationHandler(CommandNames.ConsumeMasterEventInfo, new ConsumeMasterEventInfoHandler(this));
        controller.AddOperationHandler(CommandNames.SuperCashbackEventInfo, new SuperCashbackEventInfoHandler(this));
        // The continuation, daily and accumulate charge keys, plus the accumulate consume key, are
        // four independent reward entries.
        controller.AddOperationHandler(CommandNames.ContinuationChargeRewardReceive, new ContinuationChargeRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.DailyChargeRewardReceive, new DailyChargeRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.AccumulateChargeRewardReceive, new AccumulateChargeRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.AccumulateConsumeRewardReceive, new AccumulateConsumeRewardReceiveHandler(this));
        // LuckyBagEventRewardReceive writes "LuckyBag" with a capital B, while LuckybagEventInfo
        // below writes "Luckybag". Both spellings are real keys and must be matched exactly.
        controller.AddOperationHandler(CommandNames.LuckyBagEventRewardReceive, new LuckyBagEventRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.DungeonKingEventRewardReceive, new DungeonKingEventRewardReceiveHandler(this));
        // The three level-up package keys differ by suffix: none, 2 and 3. Each has its own
        // handler class.
        controller.AddOperationHandler(CommandNames.LevelUpPackageEventRewardReceive, new LevelUpPackageEventRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.LevelUpPackageEvent2RewardReceive, new LevelUpPackageEvent2RewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.LevelUpPackageEvent3RewardReceive, new LevelUpPackageEvent3RewardReceiveHandler(this));
        // Day30RewardReceive and Day30DiaRewardReceive are separate keys, followed by
        // FirstChargeEventRewardReceive.
        controller.AddOperationHandler(CommandNames.Day30RewardReceive, new Day30RewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.Day30DiaRewardReceive, new Day30DiaRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.FirstChargeEventRewardReceive, new FirstChargeEventRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.UseBonusDiaPocket, new UseBonusDiaPocketHandler(this));
        controller.AddOperationHandler(CommandNames.PackageProductList, new PackageProductListHandler(this));
        // Team battlefield and guild battlefield each register info, enter, exit and abandon, in
        // the same order. Neither has an entry in the event table.
        controller.AddOperationHandler(CommandNames.TeamBattlefieldInfo, new TeamBattlefieldInfoHandler(this));
        controller.AddOperationHandler(CommandNames.TeamBattlefieldEnter, new TeamBattlefieldEnterHandler(this));
        controller.AddOperationHandler(CommandNames.TeamBattlefieldExit, new TeamBattlefieldExitHandler(this));
        controller.AddOperationHandler(CommandNames.TeamBattlefieldAbandon, new TeamBattlefieldAbandonHandler(this));
        controller.AddOperationHandler(CommandNames.GuildBattlefieldInfo, new GuildBattlefieldInfoHandler(this));
        controller.AddOperationHandler(CommandNames.GuildBattlefieldEnter, new GuildBattlefieldEnterHandler(this));
        controller.AddOperationHandler(CommandNames.GuildBattlefieldExit, new GuildBattlefieldExitHandler(this));
        controller.AddOperationHandler(CommandNames.GuildBattlefieldAbandon, new GuildBattlefieldAbandonHandler(this));
        // The command key is PartyDungeonAdvertise. The event key, registered later, is
        // PartyDungeonAdvertisement, so the two names differ and are not the same entry.
        controller.AddOperationHandler(CommandNames.PartyDungeonAdvertise, new PartyDungeonAdvertiseHandler(this));
        // The essence exchange commands are four keys. EventCodes.EssenceExchangeInit is bound
        // much later, among the miscellaneous server handlers.
        controller.AddOperationHandler(CommandNames.EssenceExchangeSubmit, new EssenceExchangeSubmitHandler(this));
        controller.AddOperationHandler(CommandNames.EssenceExchangeContinentInit, new EssenceExchangeContinentInitHandler(this));
        controller.AddOperationHandler(CommandNames.EssenceExchangeNextRound, new EssenceExchangeNextRoundHandler(this));
        controller.AddOperationHandler(CommandNames.EssenceExchangeRoundRewardReceive, new EssenceExchangeRoundRewardReceiveHandler(this));
        controller.AddOperationHandler(CommandNames.LastTaskInfo, new LastTaskInfoHandler(this));
        // GearAttributeEnchant and GearRuneEnchant are separate from EnchantGear and from the
        // Inherit… keys near the top.
        controller.AddOperationHandler(CommandNames.GearAttributeEnchant, new GearAttributeEnchantHandler(this));
        controller.AddOperationHandler(CommandNames.GearRuneEnchant, new GearRuneEnchantHandler(this));
        controller.AddOperationHandler(CommandNames.UsePatternScroll, new UsePatternScrollHandler(this));
        // The costume keys cover enchant, equip, unequip, visibility, ticket use, ticket
        // disassembly and costume disassembly, each with its own handler.
        controller.AddOperationHandler(CommandNames.CostumeEnchant, new CostumeEnchantHandler(this));
        controller.AddOperationHandler(CommandNames.CostumeEquip, new CostumeEquipHandler(this));
        controller.AddOperationHandler(CommandNames.CostumeUnequip, new CostumeUnequipHandler(this));
        controller.AddOperationHandler(CommandNames.CostumeVisibilityChange, new CostumeVisibilityChangeHandler(this));
        controller.AddOperationHandler(CommandNames.UseCostumeTicket, new UseCostumeTicketHandler(this));
        controller.AddOperationHandler(CommandNames.CostumeTicketDisassemble, new CostumeTicketDisassembleHandler(this));
        controller.AddOperationHandler(CommandNames.CostumeDisassemble, new CostumeDisassembleHandler(this));
        // UseNormalFPPotion and UseNormalStarEssensePocket are distinct from UseFPPotion and
        // UseStarEssensePocket registered earlier.
        controller.AddOperationHandler(CommandNames.UseNormalFPPotion, new UseNormalFPPotionHandler(this));
        controller.AddOperationHandler(CommandNames.UseNormalStarEssensePocket, new UseNormalStarEssensePocketHandler(this));
        controller.AddOperationHandler(CommandNames.CouponUse, new CouponUseHandler(this));
        // HpPotionSetting and AutomaticUseHpPotion are operation keys.
        // EventCodes.AutoHpPotionChange, bound last among the events, is a different key with its
        // own handler.
        controller.AddOperationHandler(CommandNames.HpPotionSetting, new HpPotionSettingHandler(this));
        controller.AddOperationHandler(CommandNames.AutomaticUseHpPotion, new AutomaticUseHpPotionHandler(this));
        controller.AddOperationHandler(CommandNames.SmallPotionPreferenceBattleSetting, new SmallPotionPreferenceBattleSettingHandler(this));
        // PartyInvitationReject is registered here, away from the other party keys. Its event
        // partner is the second-to-last registration in the method.
        controller.AddOperationHandler(CommandNames.PartyInvitationReject, new PartyInvitationRejectHandler(this));
        controller.AddOperationHandler(CommandNames.LuckybagEventInfo, new LuckybagEventInfoHandler(this));
        // PurchaseProductList is the last operation registration. From here on, only the event
        // table is filled.
        controller.AddOperationHandler(CommandNames.PurchaseProductList, new PurchaseProductListHandler(this));
        // The chat handler is kept in a local variable before it is registered. It is still a
        // single instance bound to the Chat event code, like every other entry here.
        var chatEventHandler = new ChatEventHandler(this);
        // From here on, handlers are keyed by event code rather than command name. These handle
        // messages the server pushes on its own, not replies to requests this client sent.
        controller.AddEventSubCodeHandler(EventCodes.Chat, chatEventHandler);
        // MainQuestObjectiveCompletedHandler is the only event handler in this block whose class
        // name lacks the Event part, apart from the three party dungeon ones.
        controller.AddEventSubCodeHandler(EventCodes.MainQuestObjectiveCompleted, new MainQuestObjectiveCompletedHandler(this));
        // NewMailEventHandler is separate from the four mail command handlers.
        controller.AddEventSubCodeHandler(EventCodes.NewMail, new NewMailEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.HPPotionUsed, new HPPotionUsedEventHandler(this));        
        // TrainingStart and TrainingEnd are event keys. The matching command keys are
        // StartTraining and EndTraining, with the words in the other order.
        controller.AddEventSubCodeHandler(EventCodes.TrainingStart, new TrainingStartEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TrainingEnd, new TrainingEndEventHandler(this));
        // These three event handlers are registered under their class names as they stand. Unlike
        // their neighbours, the names carry no EventHandler suffix.
        controller.AddEventSubCodeHandler(EventCodes.PartyDungeonMemberReadyChanged, new PartyDungeonMemberReadyChanged(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyDungeonMemberBanished, new PartyDungeonMemberBanished(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyDungeonMasterChanged, new PartyDungeonMasterChanged(this));
        // The Cursed Dock, Fallen City and Secret Chamber start events sit together here.
        // SkyDungeonStart is registered lower down.
        controller.AddEventSubCodeHandler(EventCodes.CursedDockStart, new CursedDockStartEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.FallenCityStart, new FallenCityStartEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.SecretChamberStart, new SecretChamberStartEventHandler(this));
        // Trade names appear in both tables. The command handlers above take the reply to this
        // player's own trade action. These event handlers take the same step when the other trader
        // performs it, so both tables must be kept in step.
        controller.AddEventSubCodeHandler(EventCodes.TradeBegin, new TradeBeginEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeAccept, new TradeAcceptEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeReject, new TradeRejectEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeRegisterInventory, new TradeRegisterInventoryEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeRegisterGold, new TradeRegisterGoldEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeDeleteInventory, new TradeDeleteInventoryEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeCancel, new TradeCancelEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeLock, new TradeLockEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeConfirm, new TradeConfirmEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.TradeConfirmCancel, new TradeConfirmCancelEventHandler(this));
        // TradeComplete has no command-table entry, so the end of a trade is handled only through
        // this event handler.
        controller.AddEventSubCodeHandler(EventCodes.TradeComplete, new TradeCompleteEventHandler(this));
        // AchieveAccomplished, DailyContentAdd and SystemMessage are unrelated event keys grouped
        // between the trade and party blocks.
        controller.AddEventSubCodeHandler(EventCodes.AchieveAccomplished, new AchieveAccomplishedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.DailyContentAdd, new DailyContentAddEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.SystemMessage, new SystemMessageEventHandler(this));
        // The nine party event keys run from PartyMemberEnter to PartyDropObjectAcquired.
        // PartyInvitationReject is added separately at the end of the method.
        controller.AddEventSubCodeHandler(EventCodes.PartyMemberEnter, new PartyMemberEnterEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyMemberExit, new PartyMemberExitEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyMemberBanished, new PartyMemberBanishedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyMasterChanged, new PartyMasterChangedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyApplicationReceived, new PartyApplicationReceivedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyApplicationAccepted, new PartyApplicationAcceptedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartySettingsChange, new PartySettingsChangeEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyInvite, new PartyInviteEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.PartyDropObjectAcquired, new PartyDropObjectAcquiredEventHandler(this));
        // DailyActiveEntry is the event-side relative of the DailyActiveGetReward command.
        controller.AddEventSubCodeHandler(EventCodes.DailyActiveEntry, new DailyActiveEntryEventHandler(this));

        // The eight guild event keys run up to HeroGuildExited. GuildDisbandStart and
        // GuildDisbandCancel are registered separately under the guild heading further down.
        controller.AddEventSubCodeHandler(EventCodes.GuildApplicationAccepted, new GuildApplicationAcceptedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.GuildApplicationReceived, new GuildApplicationReceivedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.GuildBanished, new GuildBanishedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.GuildDisbanded, new GuildDisbandedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.GuildInvited, new GuildInvitedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.GuildMemberGradeChanged, new GuildMemberGradeChangedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.HeroGuildJoined, new HeroGuildJoinedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.HeroGuildExited, new HeroGuildExitedEventHandler(this));
        // GameNotice and WorldBuffUpdated are single event keys with no command counterpart.
        controller.AddEventSubCodeHandler(EventCodes.GameNotice, new GameNoticeEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.WorldBuffUpdated, new WorldBuffUpdatedEventHandler(this));
        // SoldMarketProduct is the only market key in the event table.
        controller.AddEventSubCodeHandler(EventCodes.SoldMarketProduct, new SoldMarketProductEventHandler(this));

        // ParticipatePet and UnParticipatePet are also registered as commands above. This
        // registration covers the server-pushed event under the same name and does not replace the
        // reply handler.
        controller.AddEventSubCodeHandler(EventCodes.ParticipatePet, new ParticipatePetEventHandler(this));
        // UnParticipatePet pairs with ParticipatePet above. Both are keyed by ClientEventName
        // here, not by ClientCommandName.
        controller.AddEventSubCodeHandler(EventCodes.UnParticipatePet, new UnParticipatePetEventHandler(this));


        // ContinentBossMonsterDead is registered before ContinentBossMonsterSpawned. Each has its
        // own handler instance.
        controller.AddEventSubCodeHandler(EventCodes.ContinentBossMonsterDead, new ContinentBossMonsterDeadEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.ContinentBossMonsterSpawned, new ContinentBossMonsterSpawnedEventHandler(this));
        // The four RankingDetermined event keys match by name four of the five event info
        // commands. LevelUpMaster has no ranking event.
        controller.AddEventSubCodeHandler(EventCodes.BossSlayerEventRankingDetermined, new BossSlayerEventRankingDeterminedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.ChargeMasterEventRankingDetermined, new ChargeMasterEventRankingDeterminedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.ConsumeMasterEventRankingDetermined, new ConsumeMasterEventRankingDeterminedEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.SuperCashbackEventRankingDetermined, new SuperCashbackEventRankingDeterminedEventHandler(this));
        // GearSkillDegreeChanged has no counterpart among the gear command keys.
        controller.AddEventSubCodeHandler(EventCodes.GearSkillDegreeChanged, new GearSkillDegreeChangedEventHandler(this));
        // LuckyBagAcquired uses the "LuckyBag" spelling. DungeonKingEventClearCountChanged pairs
        // with the DungeonKingEventRewardReceive command.
        controller.AddEventSubCodeHandler(EventCodes.LuckyBagAcquired, new LuckyBagAcquiredEventHandler(this));
        controller.AddEventSubCodeHandler(EventCodes.DungeonKingEventClearCountChanged, new DungeonKingEventClearCountChangedEventHandler(this));

        // 기타 서버핸들러
        controller.AddEventSubCodeHandler(EventCodes.UserLoginDuplicated, new UserLoginDuplicatedEventHandler(this));
        // PartyDungeonAdvertisement is the event partner of the PartyDungeonAdvertise command key.
        controller.AddEventSubCodeHandler(EventCodes.PartyDungeonAdvertisement, new PartyDungeonAdvertisementEventHandler(this));
        // SkyDungeonStart is the fourth dungeon start event, registered apart from the other
        // three.
        controller.AddEventSubCodeHandler(EventCodes.SkyDungeonStart, new SkyDungeonStartEventHandler(this));
        // EssenceExchangeInit is distinct from the EssenceExchangeContinentInit command key.
        controller.AddEventSubCodeHandler(EventCodes.EssenceExchangeInit, new EssenceExchangeInitEventHandler(this));

        // 마운트
        controller.AddEventSubCodeHandler(EventCodes.MountFPAutoRecovery, new MountFPAutoRecoveryEventHandler(this));
        // 길드
        controller.AddEventSubCodeHandler(EventCodes.GuildDisbandStart, new GuildDisbandStartEventHandler(this));
        // GuildDisbandCancel exists both as a command reply and as a pushed event. This covers the
        // event, which can arrive for a disband that another member cancelled.
        controller.AddEventSubCodeHandler(EventCodes.GuildDisbandCancel, new GuildDisbandCancelEventHandler(this));
        // 파티
        controller.AddEventSubCodeHandler(EventCodes.PartyInvitationReject, new PartyInvitationRejectEventHandler(this));
        // 오토 물약
        controller.AddEventSubCodeHandler(EventCodes.AutoHpPotionChange, new AutoHpPotionChangeEventHandler(this));
    }

    #endregion

    #region Commands

    /// <summary>
    /// Asks the server to reset the hero's stats. Nothing changes on the client here; the result is
    /// applied later by the handler registered for CommandNames.InitStat.
    /// </summary>
    public void SendInitStat()
    {
        // A line reading "SendInit" goes to the Unity console on every call, before the body is
        // built. Search the log for that text, not for the full command name.
        Debug.Log("SendInit");
        // The body has no fields set, so the request carries nothing but its command name. The
        // server decides which hero to reset.
        var InitStatCommand = new InitStatCommandBody();

        // The command name passed here must match the key InitStatHandler was registered under, or
        // the reply will not reach it.
        SendGenericCommand(InitStatCommand, CommandNames.InitStat, true, false);
    }
    #endregion
}
