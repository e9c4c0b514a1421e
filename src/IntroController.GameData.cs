/*
 * Fills the shared Config object from one parsed server game-data payload in a single synchronous
 * pass. Top-level tables are copied row by row into new model objects and stored on Config as
 * fresh lists, while child tables append to the list held by the parent they match. Hero levels
 * take their stat points and costs from the tradition rows rather than from their own row.
 * Optional sections and events are read only when present, and a few lists are re-sorted after
 * filling. Nothing catches exceptions, so a failure midway leaves earlier sections replaced and
 * later ones untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebCommon;

public partial class IntroController : ViewController
{
	#region Private Methods

	/// <summary>
	/// Turns the server's game data into the lists and objects held on Config.instance, and
	/// replaces what an earlier run stored there. Each parent table is built before the child rows
	/// that look it up with Find. Most lookups do not check for null, so a child row that names a
	/// parent id with no match throws a NullReferenceException and stops the parse at that point.
	/// </summary>
	private void ParseGameData(WPDGameDatas gameData)
	{
        // Config.instance is read once into this local. Later sections write through either the
        // local or Config.instance directly, and both reach the same object as long as
        // Config.instance is not replaced while this method runs.
        Config config = Config.instance;

        #region Parse GameData
        // The whole GameConfig is filled off to the side and stored on config only after the last
        // field is copied, so config.GameConfig never holds a partly filled object. If
        // gameData.gameConfig is null, the first read below throws before anything on config has
        // changed.
        GameConfig gameConfig = new GameConfig();
        // Each line copies one server field into the property of the same meaning. No value is
        // range-checked or clamped here, so zero or negative counts, intervals and durations reach
        // the rest of the game exactly as the server sent them.
        gameConfig.ElementalLevelWeightingFactor = gameData.gameConfig.elementalLevelWeightingFactor;
        gameConfig.DailyQuestRoundCount = gameData.gameConfig.dailyQuestRoundCount;
        gameConfig.SuppressionQuestRoundCount = gameData.gameConfig.suppressionQuestRoundCount;
        gameConfig.StoryDungeonEnterCount = gameData.gameConfig.storyDungeonEnterCount;
        gameConfig.StoryDungeonLimitTime = gameData.gameConfig.storyDungeonLimitTime;
        gameConfig.StoryDungeonRewardDuration = gameData.gameConfig.storyDungeonRewardDuration;
        // The server time must match this pattern exactly, including a numeric offset such as
        // "+09:00", or ParseExact throws a FormatException. The invariant culture is used, not the
        // device's. Taking .DateTime keeps the clock reading as sent and drops the offset,
        // so the value is not converted to local time or to UTC.
        gameConfig.ServerTime = DateTimeOffset.ParseExact(gameData.gameConfig.serverTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        // The training, pick and friend values below are plain copies; the times and amounts keep
        // whatever units the server uses, since nothing here converts them.
        gameConfig.TrainingStartDelayTime = gameData.gameConfig.trainingStartDelayTime;
        gameConfig.TrainingTimeMaxAmount = gameData.gameConfig.trainingTimeMaxAmount;
        gameConfig.Training2xExpInterval = gameData.gameConfig.training2xExpInterval;
        gameConfig.Training2xExpGold = gameData.gameConfig.training2xExpGold;
        gameConfig.Training4xExpInterval = gameData.gameConfig.training4xExpInterval;
        gameConfig.Training4xExpUnOwnDia = gameData.gameConfig.training4xExpUnOwnDia;
        gameConfig.PickWarehouseSlotCount = gameData.gameConfig.pickWarehouseSlotCount;
        gameConfig.PickFreeInterval = gameData.gameConfig.pickFreeInterval;
        gameConfig.Pick1xUnOwnDia = gameData.gameConfig.pick1xUnOwnDia;
        gameConfig.Pick10xUnOwnDia = gameData.gameConfig.pickPet10xUnOwnDia;
        gameConfig.MaxFriendCount = gameData.gameConfig.maxFriendCount;
        gameConfig.MaxEnemyFriendCount = gameData.gameConfig.maxEnemyFriendCount;
        gameConfig.MaxBlockFriendCount = gameData.gameConfig.maxBlockFriendCount;
        gameConfig.TradeRequestDuration = gameData.gameConfig.tradeRequestDuration;
        gameConfig.TradeSlotCount = gameData.gameConfig.tradeSlotCount;
        gameConfig.MarketRegistLimitCount = gameData.gameConfig.marketRegistLimitCount;
        gameConfig.ResurrectionUnOwnDia = gameData.gameConfig.resurrectionUnOwnDia;
        gameConfig.DailyQuestRoundClearUnOwnDia = gameData.gameConfig.dailyQuestRoundClearUnOwnDia;
        gameConfig.DailyQuestStarGradeUpGold = gameData.gameConfig.dailyQuestStarGradeUpGold;
        gameConfig.DailyQuestClearUnOwnDiaPerRound = gameData.gameConfig.dailyQuestClearUnOwnDiaPerRound;
        gameConfig.SuppressionQuestRewardOwnDia = gameData.gameConfig.suppressionQuestRewardOwnDia;
        // Daily limits such as the gold bar use count are stored as single numbers; this method
        // does not track usage against them.
        gameConfig.MaxDailyGoldBarUseCount = gameData.gameConfig.maxDailyGoldBarUseCount;
        gameConfig.PartyMemberMaxCount = gameData.gameConfig.partyMemberMaxCount;
        gameConfig.PartyRequestReceiveMaxCount = gameData.gameConfig.partyRequestReceiveMaxCount;
        gameConfig.SurroundingPartyMaxCount = gameData.gameConfig.surroundingPartyMaxCount;
        gameConfig.SurroundingUserMaxCount = gameData.gameConfig.surroundingUserMaxCount;
        gameConfig.PraiseTotalGoldExp = gameData.gameConfig.praiseTotalGoldExp;
        gameConfig.PraiseTotalGoldFame = gameData.gameConfig.praiseTotalGoldFame;
        gameConfig.PraiseUnOwnDiaExp = gameData.gameConfig.praiseUnOwnDiaExp;
        gameConfig.PraiseUnOwnDiaFame = gameData.gameConfig.praiseUnOwnDiaFame;
        gameConfig.FlyRequiredMainQuestId = gameData.gameConfig.flyRequiredMainQuestId;
        gameConfig.MountEnchantRequiredMainQuestId = gameData.gameConfig.mountEnchantRequiredMainQuestId;
        gameConfig.PraiseTotalGold = gameData.gameConfig.praiseTotalGold;
        gameConfig.PraiseUnOwnDia = gameData.gameConfig.praiseUnOwnDia;
        gameConfig.TownWaitingPkPointDecInterval = gameData.gameConfig.townWaitingPkPointDecInterval;
        gameConfig.TownWaitingPkPointDecAmount = gameData.gameConfig.townWaitingPkPointDecAmount;
        gameConfig.BeadInventorySlotCount = gameData.gameConfig.beadInventorySlotCount;
        gameConfig.BeadSocketCount = gameData.gameConfig.beadSocketCount;
        gameConfig.BeadMakeStepChangeUnOwnDia = gameData.gameConfig.beadMakeStepChangeUnOwnDia;
        gameConfig.PickPetWarehouseSlotCount = gameData.gameConfig.pickPetWarehouseSlotCount;
        gameConfig.PetInventorySlotCount = gameData.gameConfig.petInventorySlotCount;
        gameConfig.PetEquipSlotCount = gameData.gameConfig.petEquipSlotCount;
        gameConfig.PickPetFreeInterval = gameData.gameConfig.pickPetFreeInterval;
        gameConfig.PickPet1xUnOwnDia = gameData.gameConfig.pickPet1xUnOwnDia;
        gameConfig.PickPet10xUnOwnDia = gameData.gameConfig.pickPet10xUnOwnDia;
        gameConfig.PickCostume1xUnOwnDia = gameData.gameConfig.pickCostume1xUnOwnDia;
        gameConfig.PickCostume10xUnOwnDia = gameData.gameConfig.pickCostume10xUnOwnDia;
        gameConfig.GuildRequiredMainQuestId = gameData.gameConfig.guildRequiredMainQuestId;
        gameConfig.GuildExecutiveMemberCount = gameData.gameConfig.guildExecutiveMemberCount;
        gameConfig.GuildMemberMaxCount = gameData.gameConfig.guildMemberMaxCount;
        gameConfig.GuildMakeRequiredHeroLevel = gameData.gameConfig.guildMakeRequiredHeroLevel;
        gameConfig.GuildMakeRequiredOwnGold = gameData.gameConfig.guildMakeRequiredOwnGold;
        gameConfig.GuildBuffLevelMax = gameData.gameConfig.guildBuffLevelMax;
        // The market fee rate is stored exactly as received and is not scaled to a fraction or a
        // percentage here.
        gameConfig.MarketFeeRate = gameData.gameConfig.marketFeeRate;
        gameConfig.TakeoffMotionDuration = gameData.gameConfig.takeoffMotionDuration;
        gameConfig.HelpDisplayDuration = gameData.gameConfig.helpDisplayDuration;
        gameConfig.HelpDisplayInterval = gameData.gameConfig.helpDisplayInterval;
        gameConfig.PartyDungeonAdInterval = gameData.gameConfig.partyDungeonAdInterval;
        gameConfig.EssenceExchangeDuration = gameData.gameConfig.essenceExchangeDuration;
        gameConfig.EssenceExchangeRoundCount = gameData.gameConfig.essenceExchangeRoundCount;
        gameConfig.InventorySlotMaxCount = gameData.gameConfig.inventorySlotMaxCount;
        gameConfig.WarehouseSlotMaxCount = gameData.gameConfig.warehouseSlotMaxCount;
        gameConfig.MonsterReturnDistance = gameData.gameConfig.monsterReturnDistance;
        gameConfig.GuildJoinInterval = gameData.gameConfig.guildJoinInterval;
        gameConfig.GearRuneInheritGold = gameData.gameConfig.gearRuneInheritGold;
        gameConfig.GearRuneInheritGoldRate = gameData.gameConfig.gearRuneInheritGoldRate;
        gameConfig.GearRuneInheritUnOwnDia = gameData.gameConfig.gearRuneInheritUnOwnDia;
        gameConfig.GearComposeBlessRate1 = gameData.gameConfig.gearComposeBlessRate1;
        gameConfig.GearComposeBlessRate2 = gameData.gameConfig.gearComposeBlessRate2;
        gameConfig.GearComposeBlessRate3 = gameData.gameConfig.gearComposeBlessRate3;
        gameConfig.HeroHighLevelMinLevel = gameData.gameConfig.heroHighLevelMinLevel;
        gameConfig.FpRecoveryAmount = gameData.gameConfig.fpRecoveryAmount;
        gameConfig.FpRecoveryInterval = gameData.gameConfig.fpRecoveryInterval;
        // Both name patterns are stored as strings and are not compiled here, so a malformed
        // pattern raises no error during the parse.
        gameConfig.NameRegex = gameData.gameConfig.nameRegex;
        gameConfig.GuildNameRegex = gameData.gameConfig.guildNameRegex;
        gameConfig.GuildBreakUpDelayTime = gameData.gameConfig.guildBreakUpDelayTime;
        gameConfig.GuildBreakUpInformInterval = gameData.gameConfig.guildBreakUpInformInterval;
        gameConfig.AutomaticHpPotionCoolTime = gameData.gameConfig.automaticHpPotionCoolTime;
        gameConfig.ManualHpPotionCoolTime = gameData.gameConfig.manualHpPotionCoolTime;
        gameConfig.PartyInvitationLifetime = gameData.gameConfig.partyInvitationLifetime;
        // PartyInvitationPopupDisplayed is read from partyInvitationPopUpDisplayed; the two names
        // differ only in the case of one letter.
        gameConfig.PartyInvitationPopupDisplayed = gameData.gameConfig.partyInvitationPopUpDisplayed;
        gameConfig.MarketPetSaleable = gameData.gameConfig.marketPetSaleable;
        gameConfig.LanguageChatEnabled = gameData.gameConfig.languageChatEnabled;
        // The auto-battle and auto-quest base settings are copied as they arrive and are not
        // parsed or checked in this method.
        gameConfig.AutoBattleBaseSetting = gameData.gameConfig.autoBattleBaseSetting;
        gameConfig.AutoQuestBaseSetting = gameData.gameConfig.autoQuestBaseSetting;
        // BlessScrollEnabled is the last field copied. Any GameConfig property added later needs
        // its own line here, or it will hold its default after every parse.
        gameConfig.BlessScrollEnabled = gameData.gameConfig.blessScrollEnabled;
        // The new GameConfig replaces the previous one as a whole object, so fields that are not
        // copied above take their defaults rather than keeping older values.
        config.GameConfig = gameConfig;
        // This runs immediately after ServerTime is stored, so it marks how long the app had been
        // running when that server time was taken.
        Config.instance.GameConfig.RealtimeSinceStartup = Time.realtimeSinceStartup;

        // attr
        List<Attr> attrList = new List<Attr>();
        // Attributes keep the order the server lists them in, with no sorting and no check for
        // repeated ids. Any List.Find by id would return the first of several rows that share an
        // id.
        for(int i=0;i<gameData.attrs.Length;i++)
        {
            // Each Attr takes its id, display name, localisation key and weighting factor straight
            // from the row.
            attrList.Add(new Attr(
                gameData.attrs[i].attrId,
                gameData.attrs[i].name,
                gameData.attrs[i].nameKey,
                gameData.attrs[i].weightingFactor
            ));
        }
        // This list is stored only after the loop has finished, so an exception inside the loop
        // leaves the previous AttrList on config. Most top-level tables below follow the same
        // build-then-store order.
        config.AttrList = attrList;

        // itemType
        List<ItemType> itemTypeList = new List<ItemType>();
        // Item types are copied one to one in server order. Each carries its own daily use cap
        // alongside the name and localisation key.
        for(int i=0;i<gameData.itemTypes.Length;i++)
        {
            itemTypeList.Add(new ItemType(
                gameData.itemTypes[i].itemType,
                gameData.itemTypes[i].name,
                gameData.itemTypes[i].nameKey,
                gameData.itemTypes[i].dailyUseMaxCount
            ));
        }
        // ItemTypeList is replaced as a whole object, so code holding the old list keeps seeing
        // the old rows.
        config.ItemTypeList = itemTypeList;

        // item
        List<Item> itemList = new List<Item>();
        // Items are built from 21 row fields passed by position. The order here must match the
        // Item constructor; if two neighbouring parameters share a type, swapping them would still
        // compile and quietly mix the data.
        for(int i=0;i<gameData.items.Length;i++)
        {
            itemList.Add(new Item(
                gameData.items[i].itemId,
                gameData.items[i].itemType,
                gameData.items[i].name,
                gameData.items[i].nameKey,
                gameData.items[i].description,
                gameData.items[i].descriptionKey,
                gameData.items[i].saleable,
                gameData.items[i].sellingPrice,
                gameData.items[i].cs_requiredHeroLevel,
                gameData.items[i].elemental,
                gameData.items[i].ru_grade,
                gameData.items[i].ru_attrId,
                gameData.items[i].ru_attrValue,
                gameData.items[i].multipleUsable,
                gameData.items[i].usable,
                gameData.items[i].value1,
                gameData.items[i].value2,
                gameData.items[i].value3,
                gameData.items[i].grade,
                gameData.items[i].maxQuantity,
                gameData.items[i].manualUseEnabled
            ));
        }
        // ItemList is stored before any later table runs, but nothing below looks items up by id,
        // so item ids named elsewhere are not checked against it.
        config.ItemList = itemList;

        // tradition
        int[] traditionStatPointDic = new int[gameData.traditions.Length];
        // The three arrays are sized by the number of tradition rows and indexed by the tradition
        // number itself, so numbers must run from 0 to Length - 1. With three rows numbered 0, 1
        // and 2 every store fits; a row numbered 3 throws IndexOutOfRangeException.
        int[] traditionRequiredGoldDic = new int[gameData.traditions.Length];
        int[] traditionRequiredMagicPowderDic = new int[gameData.traditions.Length];
        // Unlike the lists above, TraditionList is put on config before it is filled, so an
        // exception in this loop leaves config holding a partly filled list instead of the
        // previous one.
        config.TraditionList = new List<Tradition>();
        for(int i=0;i<gameData.traditions.Length;i++)
        {
            // If two rows share a tradition number, the arrays end up with the later row's values
            // while TraditionList holds both rows. A Find by TraditionId then returns the first of
            // them.
            int tradition = gameData.traditions[i].tradition;
            int statPoint = gameData.traditions[i].statPoint;
            int requiredGold = gameData.traditions[i].requiredGold;
            int requiredMagicPowder = gameData.traditions[i].requiredMagicPowder;
            // These per-tradition totals are read back by the hero level loop below, so traditions
            // must be parsed before heroLevels.
            traditionStatPointDic[tradition] = statPoint;
            // Gold and magic powder costs are kept as ints here and copied into each matching hero
            // level below.
            traditionRequiredGoldDic[tradition] = requiredGold;
            traditionRequiredMagicPowderDic[tradition] = requiredMagicPowder;

            // The Tradition object gets the same stat point and costs that went into the arrays,
            // followed by the training, arena, mine and socket settings in constructor order.
            config.TraditionList.Add(new Tradition(
                tradition,
                statPoint,
                requiredGold,
                requiredMagicPowder,
                gameData.traditions[i].trainingRewardExpInterval,
                gameData.traditions[i].trainingRewardExp,
                gameData.traditions[i].statPointResetUnOwnDia,
                gameData.traditions[i].marbleStatLimit,
                gameData.traditions[i].maxFP,
                gameData.traditions[i].trainingRewardStarEssenseInterval,
                gameData.traditions[i].trainingRewardStarEssense,
                gameData.traditions[i].petEquipSlotCount,
                gameData.traditions[i].arenaRewardExp,
                gameData.traditions[i].arenaRewardAchievePoint,
                gameData.traditions[i].gouthanMineMineralExp,
                gameData.traditions[i].beadSocketCount
            ));
        }

        // characterLevel
        List<CharacterLevel> characterLevelList = new List<CharacterLevel>();
        // Hero levels read the arrays through the row's tradition number, so every tradition named
        // here must also lie within 0 to traditions.Length - 1. For example, with four tradition
        // rows, a hero level with tradition 4 throws IndexOutOfRangeException.
        for(int i=0;i<gameData.heroLevels.Length;i++)
        {
            // Each hero level row takes its stat point and its gold and powder costs from its
            // tradition, not from the level row. If the tradition has no row, it gets the zero the
            // array was filled with.
            int tradition = gameData.heroLevels[i].tradition;
            // CharacterLevel is filled with an object initializer, so any property not named here
            // keeps its default value rather than a server value.
            characterLevelList.Add(new CharacterLevel{
                CharacterId = gameData.heroLevels[i].heroId,
                Trandition = tradition,
                Level = gameData.heroLevels[i].level,
                RequiredLevelUpExp = gameData.heroLevels[i].requiredLevelUpExp,
                MaxHp = gameData.heroLevels[i].maxHp,
                MaxMp = gameData.heroLevels[i].maxMp,
                HpRecovery = gameData.heroLevels[i].hpRecovery,
                MpRecovery = gameData.heroLevels[i].mpRecovery,
                PhysicalOffense = gameData.heroLevels[i].physicalOffense,
                MagicalOffense = gameData.heroLevels[i].magicalOffense,
                PhysicalDefense = gameData.heroLevels[i].physicalDefense,
                MagicalDefense = gameData.heroLevels[i].magicalDefense,
                Accuracy = gameData.heroLevels[i].accuracy,
                Dodge = gameData.heroLevels[i].dodge,
                Critical = gameData.heroLevels[i].critical,
                Block = gameData.heroLevels[i].block,
                AttackSpeed = gameData.heroLevels[i].attackSpeed,
                MoveSpeed = gameData.heroLevels[i].moveSpeed,
                StatPoint = traditionStatPointDic[tradition],
                RequiredGold = traditionRequiredGoldDic[tradition],
                RequiredMagicPowder = traditionRequiredMagicPowderDic[tradition],
                RecommendBattlePower = gameData.heroLevels[i].recommendBattlePower
            });
        }
        // The level list is stored flat, mixing all heroes and traditions; a given hero's level is
        // found by matching both CharacterId and Level.
        config.CharacterLevelList = characterLevelList;

        // defaultCharacter
        List<DefaultCharacter> defaultCharacterList = new List<DefaultCharacter>();
        // Heroes are built here so that the face loop can attach faces to them. Other tables that
        // carry a heroId, such as skills, achievements and pets, only store the number and never
        // look the hero up.
        for(int i=0;i<gameData.heros.Length;i++)
        {
            defaultCharacterList.Add(new DefaultCharacter(
                gameData.heros[i].heroId,
                gameData.heros[i].name,
                gameData.heros[i].nameKey,
                gameData.heros[i].description,
                gameData.heros[i].descriptionKey,
                gameData.heros[i].attackRange,
                gameData.heros[i].hitRange,
                gameData.heros[i].statStrength,
                gameData.heros[i].statAgility,
                gameData.heros[i].statStamina,
                gameData.heros[i].statIntelligence
            ));
        }
        // The list is stored before the faces are added, but the face loop works on the same list
        // object, so the stored heroes receive their faces as well.
        config.DefaultCharacterList = defaultCharacterList;

        // faceList
        for(int i=0;i<gameData.faces.Length;i++)
        {
            // Faces are attached to heroes already built above. A face whose heroId matches no
            // hero throws here.
            DefaultCharacter defaultCharacter = defaultCharacterList.Find(a=>a.CharacterId == gameData.faces[i].heroId);
            // Faces are appended in server order to the matched hero's FaceList; a hero with no
            // face rows gets none added.
            defaultCharacter.FaceList.Add(new Face{
                FaceId = gameData.faces[i].faceId,
                Name = gameData.faces[i].name,
                NameKey = gameData.faces[i].nameKey
            });
        }

        // gearType
        List<GearType> gearTypeList = new List<GearType>();
        // Gear types are a flat table; gears below carry a gearType number and are not linked to
        // these objects here.
        for(int i=0;i<gameData.gearTypes.Length;i++)
        {
            gearTypeList.Add(new GearType(
                gameData.gearTypes[i].gearType,
                gameData.gearTypes[i].category,
                gameData.gearTypes[i].name,
                gameData.gearTypes[i].nameKey,
                gameData.gearTypes[i].attrEnchantMaterialItemId,
                gameData.gearTypes[i].attrEnchantEnabled,
                gameData.gearTypes[i].runeEnchantEnabled
            ));
        }
        config.GearTypeList = gearTypeList;

        // gearAttr
        List<GearAttr> gearAttrList = new List<GearAttr>();
        // Gear attributes stay one flat list tagged by GearId and are not attached to Gear
        // objects, so finding a gear's attributes means filtering this list. MinValue and MaxValue
        // are stored without checking that the minimum does not exceed the maximum.
        for(int i=0;i<gameData.gearAttrs.Length;i++)
        {
            gearAttrList.Add(new GearAttr{
                GearId = gameData.gearAttrs[i].gearId,
                Type = gameData.gearAttrs[i].type,
                AttrId = gameData.gearAttrs[i].attrId,
                MinValue = gameData.gearAttrs[i].minValue,
                MaxValue = gameData.gearAttrs[i].maxValue
            });
        }
        // GearAttrList is stored before the gears themselves are built, since nothing in this loop
        // needs the Gear objects.
        config.GearAttrList = gearAttrList;

        // gearTier
        config.GearTierList = new List<GearTier>();
        // GearTierList was put on config before this loop, so it is filled in place and a failure
        // midway leaves a partial list.
        for(int i=0;i<gameData.gearTiers.Length;i++)
        {
            config.GearTierList.Add(new GearTier(gameData.gearTiers[i].tier, gameData.gearTiers[i].maxElementalLevel, gameData.gearTiers[i].attrEnchantEnabled));
        }

        // gear
        List<Gear> gearList = new List<Gear>();
        // Gears must be built before the grade disassemble results, gear grades, skill degree
        // steps and attribute enchant level attributes further down, which all look their gear up
        // by GearId in config.GearList.
        for(int i=0;i<gameData.gears.Length;i++)
        {
            // nextTierGearId is stored as a plain number and not resolved to a Gear, so a next
            // tier that names no gear is not detected here.
            gearList.Add(new Gear(
                gameData.gears[i].gearId,
                gameData.gears[i].name,
                gameData.gears[i].nameKey,
                gameData.gears[i].description,
                gameData.gears[i].descriptionKey,
                gameData.gears[i].gearType,
                gameData.gears[i].heroId,
                gameData.gears[i].tier,
                gameData.gears[i].requiredHeroLevel,
                gameData.gears[i].twoHand,
                gameData.gears[i].attackMotionCount,
                gameData.gears[i].attackRange,
                gameData.gears[i].minSocketCount,
                gameData.gears[i].maxSocketCount,
                gameData.gears[i].nextTierGearId,
                gameData.gears[i].requiredStrength,
                gameData.gears[i].requiredAgility,
                gameData.gears[i].requiredIntelligence,
                gameData.gears[i].requiredStamina
            ));
        }
        // GearList is stored here, well before its child tables run; those loops add to the Gear
        // objects already in this list.
        config.GearList = gearList;

        // grade
        List<Grade> gradeList = new List<Grade>();
        // Grades hold the attribute enchant cap and rune enchant flag per grade number. They are
        // separate from GearGrade, which belongs to one gear and is built near the end.
        for(int i=0;i<gameData.grades.Length;i++)
        {
            gradeList.Add(new Grade(
                gameData.grades[i].grade,
                gameData.grades[i].name,
                gameData.grades[i].nameKey,
                gameData.grades[i].maxGearAttrEnchantLevel,
                gameData.grades[i].runeEnchantEnabled
            ));
        }
        config.GradeList = gradeList;

        // elemental
        List<Elemental> elementalList = new List<Elemental>();
        // Elementals are a small lookup of number, name and localisation key, copied in server
        // order.
        for(int i=0;i<gameData.elementals.Length;i++)
        {
            elementalList.Add(new Elemental(
                gameData.elementals[i].elemental,
                gameData.elementals[i].name,
                gameData.elementals[i].nameKey
            ));
        }
        config.ElementalList = elementalList;

        // fameList
        List<Fame> fameList = new List<Fame>();
        // Fames are built and stored on config.FameList before their buffs, because the buff loop
        // looks fames up through config.
        for(int i=0;i<gameData.fames.Length;i++)
        {
            fameList.Add(new Fame(
                gameData.fames[i].fameId,
                gameData.fames[i].point,
                gameData.fames[i].title,
                gameData.fames[i].titleKey
            ));
        }
        config.FameList = fameList;

        // fameBuffList
        for(int i=0;i<gameData.fameBuffs.Length;i++)
        {
            // The fame id is read into a local so the Find lambda and the FameBuff constructor
            // both use the same value.
            int nFameId = gameData.fameBuffs[i].fameId;
            // Looked up in config.FameList, which must already be set to the list built just
            // above.
            Fame fame = config.FameList.Find(a=>a.FameId == nFameId);
            // Each buff stores its fame id as well as being placed in that fame's list. A buff row
            // whose fame id matches no fame throws here, since Find returns null.
            fame.FameBuffList.Add(new FameBuff(
                nFameId,
                gameData.fameBuffs[i].attrId,
                gameData.fameBuffs[i].value
            ));
        }

        // achieveList
        List<Achieve> achieveList = new List<Achieve>();
        // Achievement rows are keyed by hero and achievement id together, and the constructor
        // takes the hero id first.
        for(int i=0;i<gameData.heroAchieves.Length;i++)
        {
            achieveList.Add(new Achieve(
                gameData.heroAchieves[i].heroId,
                gameData.heroAchieves[i].achieveId,
                gameData.heroAchieves[i].title,
                gameData.heroAchieves[i].titleKey,
                gameData.heroAchieves[i].point
            ));
        }
        // AchieveList is stored before the buff loop, which looks achievements up through
        // config.AchieveList.
        config.AchieveList = achieveList;

        // achieveBuffList
        for(int i=0;i<gameData.heroAchieveBuffs.Length;i++)
        {
            int nHeroId = gameData.heroAchieveBuffs[i].heroId;
            // The achieve id is read into a local named nAcheveId, which the lookup and the
            // AchieveBuff constructor then share.
            int nAcheveId = gameData.heroAchieveBuffs[i].achieveId;
            // An achievement is identified by the pair of achieveId and heroId, so the same
            // achieveId can appear once for each hero.
            Achieve achieve = config.AchieveList.Find(a=>a.AchieveId == nAcheveId && a.CharacterId == nHeroId);
            // A buff row for a hero and achievement pair that has no match throws here; with
            // duplicate pairs, the buff joins the first.
            achieve.AchieveBuffList.Add(new AchieveBuff(
                nHeroId,
                nAcheveId,
                gameData.heroAchieveBuffs[i].attrId,
                gameData.heroAchieveBuffs[i].value
            ));
        }

        // gearDisassembleResultList
        List<GearDisassembleResult> gearDisassembleResultList = new List<GearDisassembleResult>();
        // Disassemble results form a flat list keyed by grade and tier. One grade and tier pair
        // can have several rows, each naming an item with its acquire rate and amount range.
        for(int i=0;i<gameData.gearDisassembleResults.Length;i++)
        {
            gearDisassembleResultList.Add(new GearDisassembleResult{
                GradeId = gameData.gearDisassembleResults[i].grade,
                Tier = gameData.gearDisassembleResults[i].tier,
                AcquireItemId = gameData.gearDisassembleResults[i].acquireItemId,
                AcquireRate = gameData.gearDisassembleResults[i].acquireRate,
                MinAmount = gameData.gearDisassembleResults[i].minAmount,
                MaxAmount = gameData.gearDisassembleResults[i].maxAmount
            });
        }
        // The list is stored unsorted, so any reader that wants one pair's results has to scan for
        // both GradeId and Tier.
        config.GearDisassembleResultList = gearDisassembleResultList;

        // recipe
        List<Recipe> recipeList = new List<Recipe>();
        for(int i=0;i<gameData.runeRecipes.Length;i++)
        {
            // All three recipe tables go into one list. The first constructor argument tags each
            // entry with its source table, and readers tell the kinds apart by that tag, so the
            // numbers must stay in step with those readers.
            recipeList.Add(new Recipe(2,
                gameData.runeRecipes[i].itemId,
                gameData.runeRecipes[i].requiredGold,
                gameData.runeRecipes[i].runePieceId,
                gameData.runeRecipes[i].count));
        }

        // Jewel recipes are appended after every rune recipe, so the shared list is grouped by
        // source table in the order rune, jewel, shine orichalcum.
        for(int i=0;i<gameData.jewelRecipes.Length;i++)
        {
            recipeList.Add(new Recipe(3,
                gameData.jewelRecipes[i].itemId,
                gameData.jewelRecipes[i].requiredGold,
                gameData.jewelRecipes[i].jewelPieceId,
                gameData.jewelRecipes[i].count));
        }

        // Shine orichalcum recipes come last in the shared list and carry a second material, the
        // moonstone id and count, that the plain recipes lack.
        for(int i=0;i<gameData.shineOrichalcumRecipes.Length;i++)
        {
            // Shine orichalcum recipes use a subclass that carries two material ids and counts,
            // but they share the list with the plain recipes.
            recipeList.Add(new ShineOrichalcumRecipe(4,
                gameData.shineOrichalcumRecipes[i].itemId,
                gameData.shineOrichalcumRecipes[i].requiredGold,
                gameData.shineOrichalcumRecipes[i].orichalcumId,
                gameData.shineOrichalcumRecipes[i].orichalcumCount,
                gameData.shineOrichalcumRecipes[i].moonstoneId,
                gameData.shineOrichalcumRecipes[i].moonstoneCount));
        }
        // RecipeList is stored only after all three tables have been added, so a failure in any of
        // them leaves the previous list in place.
        config.RecipeList = recipeList;

        // heroSkillList
        List<HeroSkill> heroSkillList = new List<HeroSkill>();
        // Hero skills are built in one pass. Each row may also carry one abnormal state in the
        // fields that start with as_.
        for(int i=0;i<gameData.heroSkills.Length;i++)
        {
            // An abnormal state is built only when the id is positive. A skill with an id of 0 or
            // less gets null, and readers must allow for that.
            AbnormalState abnormalState = null;
            int as_id = gameData.heroSkills[i].abnormalStateId;
            // A skill whose abnormalStateId is 0 or negative ignores all its as_ fields except
            // as_value1, which still reaches the HeroSkill below.
            if(as_id > 0)
            {
                // as_value1 is converted to int for the abnormal state, while the same field goes
                // to the HeroSkill unconverted as its last argument.
                abnormalState = new AbnormalState(
                    as_id,
                    gameData.heroSkills[i].as_type,
                    gameData.heroSkills[i].as_isCasterOverlap,
                    gameData.heroSkills[i].as_isOtherOverlap,
                    gameData.heroSkills[i].as_buffType,
                    gameData.heroSkills[i].as_factor,
                    gameData.heroSkills[i].as_factorPerLevel,
                    gameData.heroSkills[i].as_duration,
                    gameData.heroSkills[i].as_hitCount,
                    gameData.heroSkills[i].as_effect,
                    gameData.heroSkills[i].as_effectHeight,
                    gameData.heroSkills[i].as_sound,
                    gameData.heroSkills[i].as_resetEnabled,
                    (int)gameData.heroSkills[i].as_value1
                );
            }
            // The skill keeps its heroId as a number only; it is not checked against the hero list
            // built above.
            heroSkillList.Add(new HeroSkill(
                gameData.heroSkills[i].heroSkillId,
                gameData.heroSkills[i].heroId,
                gameData.heroSkills[i].name,
                gameData.heroSkills[i].nameKey,
                gameData.heroSkills[i].description,
                gameData.heroSkills[i].descriptionKey,
                gameData.heroSkills[i].requiredHeroLevel,
                gameData.heroSkills[i].range,
                gameData.heroSkills[i].castRange,
                gameData.heroSkills[i].mp,
                gameData.heroSkills[i].mpPerLevel,
                gameData.heroSkills[i].coolTime,
                gameData.heroSkills[i].skillType,
                gameData.heroSkills[i].anchorType,
                gameData.heroSkills[i].areaType,
                gameData.heroSkills[i].hitTarget,
                gameData.heroSkills[i].radius,
                gameData.heroSkills[i].angle,
                gameData.heroSkills[i].width,
                gameData.heroSkills[i].height,
                gameData.heroSkills[i].factor,
                gameData.heroSkills[i].factorPerLevel,
                gameData.heroSkills[i].duration,
                gameData.heroSkills[i].hitCount,
                gameData.heroSkills[i].hitDelay,
                gameData.heroSkills[i].projectileEffect,
                gameData.heroSkills[i].projectileRange,
                gameData.heroSkills[i].projectileSpeed,
                gameData.heroSkills[i].castEffect,
                gameData.heroSkills[i].skillEffect,
                gameData.heroSkills[i].hitEffect,
                gameData.heroSkills[i].hitEffectHeight,
                gameData.heroSkills[i].castSound,
                gameData.heroSkills[i].hitSound,
                gameData.heroSkills[i].damaged,
                abnormalState,
                gameData.heroSkills[i].areaDistance,
                gameData.heroSkills[i].as_value1
            ));
        }
        // HeroSkillList is flat, so a hero's skills are found by filtering on the hero id.
        config.HeroSkillList = heroSkillList;

        // continent
        List<Continent> continentList = new List<Continent>();
        // Continents are built before every table that hangs off them: regions, portals, NPCs,
        // monster positions, monster book buffs, boss rewards and schedules, story dungeons and
        // essence exchange rounds.
        for(int i=0;i<gameData.continents.Length;i++)
        {
            continentList.Add(new Continent(
                gameData.continents[i].continentId,
                gameData.continents[i].continentType,
                gameData.continents[i].name,
                gameData.continents[i].nameKey,
                gameData.continents[i].startXPosition,
                gameData.continents[i].startYPosition,
                gameData.continents[i].startZPosition,
                gameData.continents[i].enterRequiredMainChapterId,
                gameData.continents[i].locationId,
                gameData.continents[i].minLevel,
                gameData.continents[i].maxLevel,
                gameData.continents[i].bossMonsterId,
                gameData.continents[i].spawnXPosition,
                gameData.continents[i].spawnYPosition,
                gameData.continents[i].spawnZPosition,
                gameData.continents[i].bossMoveRadius,
                gameData.continents[i].recommendPower,
                gameData.continents[i].bossTargetingInterval,
                gameData.continents[i].pkEnabled,
                gameData.continents[i].essenceExchangeResetUnOwnDia
            ));
        }
        // ContinentList is stored here, before any continent child loop, because those loops look
        // continents up through config.ContinentList.
        config.ContinentList = continentList;

        // continentRegion
        for(int i=0;i<gameData.regions.Length;i++)
        {
            int nContinentId = gameData.regions[i].continentId;
            // Regions, portals, NPCs, monster positions, buffs and story dungeons all hang off
            // continents. The continent list must therefore be assigned before any of them are
            // parsed.
            Continent continent = config.ContinentList.Find(a => a.ContinentId == nContinentId);
            // Each region repeats its continent id from the local read above. Regions keep server
            // order within their continent.
            continent.RegionList.Add(new ContinentRegion(
                gameData.regions[i].regionId,
                nContinentId,
                gameData.regions[i].name,
                gameData.regions[i].nameKey,
                gameData.regions[i].startXPosition,
                gameData.regions[i].startYPosition,
                gameData.regions[i].startZPosition
            ));
        }

        // portal
        for(int i=0;i<gameData.portals.Length;i++)
        {
            // Portals look up their continent the same way as regions; an unknown continent id
            // throws at the Add below.
            int nContinentId = gameData.portals[i].continentId;
            Continent continent = config.ContinentList.Find(a => a.ContinentId == nContinentId);
            // The linked portal is kept as an id and is not looked up, so a link to a portal that
            // does not exist is not caught during the parse.
            continent.PortalList.Add(new Portal(
                gameData.portals[i].portalId,
                gameData.portals[i].name,
                gameData.portals[i].nameKey,
                gameData.portals[i].continentId,
                gameData.portals[i].startXPosition,
                gameData.portals[i].startYPosition,
                gameData.portals[i].startZPosition,
                gameData.portals[i].linkedPortalId
            ));
        }

        // npc
        for(int i=0;i<gameData.npcs.Length;i++)
        {
            // NPCs hang off their continent only; the region list is not consulted, so an NPC is
            // not tied to any region here.
            int nContinentId = gameData.npcs[i].continentId;
            Continent continent = config.ContinentList.Find(a => a.ContinentId == nContinentId);
            // Each NPC carries a position and a Y rotation copied as sent.
            continent.NpcList.Add(new Npc(
                gameData.npcs[i].npcId,
                gameData.npcs[i].name,
                gameData.npcs[i].nameKey,
                gameData.npcs[i].description,
                gameData.npcs[i].descriptionKey,
                nContinentId,
                gameData.npcs[i].xPosition,
                gameData.npcs[i].yPosition,
                gameData.npcs[i].zPosition,
                gameData.npcs[i].yRotation
            ));
        }

        // chapter
        List<Chapter> chapterList = new List<Chapter>();
        // Chapters are built before their buffs so that the buff loop can find them on
        // config.ChapterList.
        for(int i=0;i<gameData.mainChapters.Length;i++)
        {
            chapterList.Add(new Chapter(
                gameData.mainChapters[i].chapterId,
                gameData.mainChapters[i].name,
                gameData.mainChapters[i].nameKey,
                gameData.mainChapters[i].description,
                gameData.mainChapters[i].descriptionKey,
                gameData.mainChapters[i].mainQuestCount,
                gameData.mainChapters[i].buffName,
                gameData.mainChapters[i].buffNameKey
            ));
        }
        // ChapterList is stored before the chapter buff loop, which depends on it.
        config.ChapterList = chapterList;

        // chapterBuff
        for(int i=0;i<gameData.mainChapterBuffs.Length;i++)
        {
            int nChapterId = gameData.mainChapterBuffs[i].chapterId;
            // There is no null check on this lookup, so a buff row for a chapter that does not
            // exist stops the parse.
            Chapter chapter = config.ChapterList.Find(a=>a.ChapterId == nChapterId);
            chapter.ChapterBuffList.Add(new ChapterBuff(
                nChapterId,
                gameData.mainChapterBuffs[i].attrId,
                gameData.mainChapterBuffs[i].value
            ));
        }

        // monster
        List<Monster> monsterList = new List<Monster>();
        // Monsters store a monsterSkillId that the monster skill loop further down uses to attach
        // skills, so this list must be on config before that loop runs.
        for(int i=0;i<gameData.monsters.Length;i++)
        {
            // The Monster constructor takes 30 positional arguments; the order here has to follow
            // it exactly.
            monsterList.Add(new Monster(
                gameData.monsters[i].monsterId,
                gameData.monsters[i].level,
                gameData.monsters[i].scale,
                gameData.monsters[i].monsterCharacterId,
                gameData.monsters[i].name,
                gameData.monsters[i].nameKey,
                gameData.monsters[i].maxHp,
                gameData.monsters[i].hpRecovery,
                gameData.monsters[i].physicalOffense,
                gameData.monsters[i].magicalOffense,
                gameData.monsters[i].physicalDefense,
                gameData.monsters[i].magicalDefense,
                gameData.monsters[i].accuracy,
                gameData.monsters[i].dodge,
                gameData.monsters[i].critical,
                gameData.monsters[i].block,
                gameData.monsters[i].attackSpeed,
                gameData.monsters[i].moveSpeed,
                gameData.monsters[i].attackRange,
                gameData.monsters[i].hitRange,
                gameData.monsters[i].hpPerHit,
                gameData.monsters[i].addDamage,
                gameData.monsters[i].damageReduction,
                gameData.monsters[i].damageReflex,
                gameData.monsters[i].elemental,
                gameData.monsters[i].elementalLevel,
                gameData.monsters[i].visibilityDistance,
                gameData.monsters[i].monsterSkillId,
                gameData.monsters[i].knockBackImmune,
                gameData.monsters[i].activityRange
            ));
        }
        // MonsterList is stored here, long before the skill loop that uses FindAll on it.
        config.MonsterList = monsterList;

        // gearEnchantRecipeList
        List<GearEnchantRecipe> gearEnchantRecipeList = new List<GearEnchantRecipe>();
        // Enchant recipes are a flat list in server order. Finding a level's recipe means
        // searching by EnchantLevel, and nothing here checks that each level appears only once.
        for(int i=0;i<gameData.gearEnchantRecipes.Length;i++)
        {
            // The gold value goes into GearEnchantRecipe's long Gold property; the material and
            // scroll values are stored as ints.
            gearEnchantRecipeList.Add(new GearEnchantRecipe(
                gameData.gearEnchantRecipes[i].enchantLevel,
                gameData.gearEnchantRecipes[i].gold,
                gameData.gearEnchantRecipes[i].orichalcumId,
                gameData.gearEnchantRecipes[i].orichalcumCount,
                gameData.gearEnchantRecipes[i].successRate,
                gameData.gearEnchantRecipes[i].material1ItemId,
                gameData.gearEnchantRecipes[i].material1ItemCount,
                gameData.gearEnchantRecipes[i].material2ItemId,
                gameData.gearEnchantRecipes[i].material2ItemCount,
                gameData.gearEnchantRecipes[i].protectionScrollCount
            ));
        }
        config.GearEnchantRecipeList = gearEnchantRecipeList;

        // gearEnchantLevelInheritRecipeList
        List<GearEnchantLevelInheritRecipe> gearEnchantLevelInheritRecipeList = new List<GearEnchantLevelInheritRecipe>();
        // Enchant level inherit recipes are keyed by enchant level and hold a fixed gold cost, a
        // gold rate and a diamond cost.
        for(int i=0;i<gameData.gearEnchantLevelInheritRecipes.Length;i++)
        {
            gearEnchantLevelInheritRecipeList.Add(new GearEnchantLevelInheritRecipe(
                gameData.gearEnchantLevelInheritRecipes[i].enchantLevel,
                gameData.gearEnchantLevelInheritRecipes[i].gold,
                gameData.gearEnchantLevelInheritRecipes[i].goldRate,
                gameData.gearEnchantLevelInheritRecipes[i].unOwnDia
            ));
        }
        config.GearEnchantLevelInheritRecipeList = gearEnchantLevelInheritRecipeList;

        // gearElementalEnchantRecipeList
        List<GearElementalEnchantRecipe> gearElementalEnchantRecipeList = new List<GearElementalEnchantRecipe>();
        // Elemental enchant recipes are keyed by elemental level, each with a gold cost, card
        // count and success rate.
        for(int i=0;i<gameData.gearElementalEnchantRecipes.Length;i++)
        {
            gearElementalEnchantRecipeList.Add(new GearElementalEnchantRecipe(
                gameData.gearElementalEnchantRecipes[i].elementalLevel,
                gameData.gearElementalEnchantRecipes[i].gold,
                gameData.gearElementalEnchantRecipes[i].cardCount,
                gameData.gearElementalEnchantRecipes[i].successRate
            ));
        }
        config.GearElementalEnchantRecipeList = gearElementalEnchantRecipeList;

        // gearElementalChangeRecipeList
        List<GearElementalChangeRecipe> gearElementalChangeRecipeList = new List<GearElementalChangeRecipe>();
        // Elemental change recipes hold only an elemental level and a diamond cost.
        for(int i=0;i<gameData.gearElementalChangeRecipes.Length;i++)
        {
            gearElementalChangeRecipeList.Add(new GearElementalChangeRecipe(
                gameData.gearElementalChangeRecipes[i].elementalLevel,
                gameData.gearElementalChangeRecipes[i].dia
            ));
        }
        config.GearElementalChangeRecipeList = gearElementalChangeRecipeList;

        // gearElementalLevelInheritRecipeList
        List<GearElementalLevelInheritRecipe> gearElementalLevelInheritRecipeList = new List<GearElementalLevelInheritRecipe>();
        // Elemental level inherit recipes hold only an elemental level and a gold cost.
        for(int i=0;i<gameData.gearElementalLevelInheritRecipes.Length;i++)
        {
            gearElementalLevelInheritRecipeList.Add(new GearElementalLevelInheritRecipe(
                gameData.gearElementalLevelInheritRecipes[i].elementalLevel,
                gameData.gearElementalLevelInheritRecipes[i].gold
            ));
        }
        config.GearElementalLevelInheritRecipeList = gearElementalLevelInheritRecipeList;

        // gearComposeRecipeList
        List<GearComposeRecipe> gearComposeRecipeList = new List<GearComposeRecipe>();
        // Compose recipes are keyed by tier and give the magic powder cost for that tier.
        for(int i=0;i<gameData.gearComposeRecipes.Length;i++)
        {
            gearComposeRecipeList.Add(new GearComposeRecipe(
                gameData.gearComposeRecipes[i].tier,
                gameData.gearComposeRecipes[i].magicPowder
            ));
        }
        config.GearComposeRecipeList = gearComposeRecipeList;

        // gearTranscendRecipeList
        List<GearTranscendRecipe> gearTranscendRecipeList = new List<GearTranscendRecipe>();
        // Transcend recipes are keyed by grade and need gold, shine orichalcum and jewels, with
        // their own success rate.
        for(int i=0;i<gameData.gearTranscendRecipes.Length;i++)
        {
            gearTranscendRecipeList.Add(new GearTranscendRecipe(
                gameData.gearTranscendRecipes[i].grade,
                gameData.gearTranscendRecipes[i].gold,
                gameData.gearTranscendRecipes[i].shineOrichalcumId,
                gameData.gearTranscendRecipes[i].shineOrichalcumCount,
                gameData.gearTranscendRecipes[i].jewelId,
                gameData.gearTranscendRecipes[i].jewelCount,
                gameData.gearTranscendRecipes[i].successRate
            ));
        }
        config.GearTranscendRecipeList = gearTranscendRecipeList;

        // continentMonster
        for(int i=0;i<gameData.continentMonsterPositions.Length;i++)
        {
            // Monster positions hang off their continent; a row naming a continent that does not
            // exist throws at the Add below.
            int nContinentId = gameData.continentMonsterPositions[i].continentId;
            Continent continent = config.ContinentList.Find(a => a.ContinentId == nContinentId);
            // Each position stores a monsterCharacterId, not a monster id, and is not matched
            // against MonsterList here.
            continent.ContinentMonsterList.Add(new ContinentMonster(
                nContinentId,
                gameData.continentMonsterPositions[i].monsterCharacterId,
                gameData.continentMonsterPositions[i].xPosition,
                gameData.continentMonsterPositions[i].yPosition,
                gameData.continentMonsterPositions[i].zPosition,
                gameData.continentMonsterPositions[i].name,
                gameData.continentMonsterPositions[i].nameKey,
                gameData.continentMonsterPositions[i].level,
                gameData.continentMonsterPositions[i].type
            ));
        }

        // inventorySlotExtendRecipeList
        List<InventorySlotExtendRecipe> inventorySlotExtendRecipeList = new List<InventorySlotExtendRecipe>();
        // Inventory slot extend recipes are keyed by slot number, each with a diamond cost and a
        // required time.
        for(int i=0;i<gameData.inventorySlotExtendRecipes.Length;i++)
        {
            inventorySlotExtendRecipeList.Add(new InventorySlotExtendRecipe(
                gameData.inventorySlotExtendRecipes[i].slotNo,
                gameData.inventorySlotExtendRecipes[i].unOwnDia,
                gameData.inventorySlotExtendRecipes[i].requiredTime
            ));
        }
        config.InventorySlotExtendRecipeList = inventorySlotExtendRecipeList;

        // warehouseSlotExtendRecipeList
        List<WarehouseSlotExtendRecipe> warehouseSlotExtendRecipeList = new List<WarehouseSlotExtendRecipe>();
        // Warehouse slot extend recipes use the same three fields as the inventory ones, in a
        // separate list.
        for(int i=0;i<gameData.warehouseSlotExtendRecipes.Length;i++)
        {
            warehouseSlotExtendRecipeList.Add(new WarehouseSlotExtendRecipe(
                gameData.warehouseSlotExtendRecipes[i].slotNo,
                gameData.warehouseSlotExtendRecipes[i].unOwnDia,
                gameData.warehouseSlotExtendRecipes[i].requiredTime
            ));
        }
        config.WarehouseSlotExtendRecipeList = warehouseSlotExtendRecipeList;

        // gearEnchantLevelAttrList
        List<GearEnchantLevelAttr> gearEnchantLevelAttrList = new List<GearEnchantLevelAttr>();
        // Enchant level attributes form a flat list tagged by gear id and enchant level and are
        // not attached to Gear objects, so readers filter on both values.
        for(int i=0;i<gameData.gearEnchantLevelAttrs.Length;i++)
        {
            gearEnchantLevelAttrList.Add(new GearEnchantLevelAttr(
                gameData.gearEnchantLevelAttrs[i].gearId,
                gameData.gearEnchantLevelAttrs[i].enchantLevel,
                gameData.gearEnchantLevelAttrs[i].attrId,
                gameData.gearEnchantLevelAttrs[i].value
            ));
        }
        config.GearEnchantLevelAttrList = gearEnchantLevelAttrList;

        // gearElementalLevelList
        List<GearElementalLevel> gearElementalLevelList = new List<GearElementalLevel>();
        // Elemental levels map each level to a single value.
        for(int i=0;i<gameData.gearElementalLevels.Length;i++)
        {
            gearElementalLevelList.Add(new GearElementalLevel(
                gameData.gearElementalLevels[i].elementalLevel,
                gameData.gearElementalLevels[i].value
            ));
        }
        config.GearElementalLevelList = gearElementalLevelList;

        // achieveMasterList
        List<AchieveMaster> achieveMasterList = new List<AchieveMaster>();
        // Achieve masters hold an id, name and localisation key only.
        for(int i=0;i<gameData.achieveMasters.Length;i++)
        {
            achieveMasterList.Add(new AchieveMaster(
                gameData.achieveMasters[i].achieveMasterId,
                gameData.achieveMasters[i].name,
                gameData.achieveMasters[i].nameKey
            ));
        }
        config.AchieveMasterList = achieveMasterList;

        // monsterBookContinentBuffList
        for(int i=0;i<gameData.monsterBookContinentBuffs.Length;i++)
        {
            int nContinentId = gameData.monsterBookContinentBuffs[i].continentId;
            // Monster book buffs find their continent without a null check, so an unknown
            // continent id throws.
            Continent continent = config.ContinentList.Find(a=>a.ContinentId == nContinentId);
            continent.MonsterBookContinentBuffList.Add(new MonsterBookContinentBuff(
                nContinentId,
                gameData.monsterBookContinentBuffs[i].attrId,
                gameData.monsterBookContinentBuffs[i].value
            ));
        }

        // traditionBuffList
        for(int i=0;i<gameData.traditionBuffs.Length;i++)
        {
            int nTradition = gameData.traditionBuffs[i].tradition;
            // Tradition buffs search TraditionList, which was put on config before the tradition
            // loop. A buff for a tradition with no row throws here, and with duplicate traditions
            // the buff joins the first.
            Tradition tradition = config.TraditionList.Find(a=>a.TraditionId == nTradition);
            // The buff stores the hero id as well, so one tradition can hold buffs for several
            // heroes side by side.
            tradition.TraditionBuffList.Add(new TraditionBuff(
                gameData.traditionBuffs[i].heroId,
                nTradition,
                gameData.traditionBuffs[i].attrId,
                gameData.traditionBuffs[i].value
            ));
        }

        // monsterSkill
        for(int i=0;i<gameData.monsterSkills.Length;i++)
        {
            int _nMonsterSkillId = gameData.monsterSkills[i].monsterSkillId;
            // One skill row is copied to every monster that has this skill id. If no monster uses
            // the id, the row is dropped without an error.
            List<Monster> monsterSkilllist = config.MonsterList.FindAll(a=>a.MonsterSkillId == _nMonsterSkillId);
            // FindAll scans every monster for each skill row, so the cost grows with both tables;
            // 500 monsters and 200 skill rows mean 100,000 comparisons.
            for(int j=0;j<monsterSkilllist.Count;j++)
            {
                // A new MonsterSkill is created inside the inner loop, so every monster that
                // shares a skill id gets its own object instead of a shared one.
                monsterSkilllist[j].MonsterSkillList.Add(new MonsterSkill(
                _nMonsterSkillId,
                gameData.monsterSkills[i].description,
                gameData.monsterSkills[i].range,
                gameData.monsterSkills[i].castRange,
                gameData.monsterSkills[i].coolTime,
                gameData.monsterSkills[i].skillType,
                gameData.monsterSkills[i].anchorType,
                gameData.monsterSkills[i].areaType,
                gameData.monsterSkills[i].hitTarget,
                gameData.monsterSkills[i].radius,
                gameData.monsterSkills[i].angle,
                gameData.monsterSkills[i].width,
                gameData.monsterSkills[i].height,
                gameData.monsterSkills[i].factor,
                gameData.monsterSkills[i].duration,
                gameData.monsterSkills[i].hitCount,
                gameData.monsterSkills[i].hitDelay,
                gameData.monsterSkills[i].projectileEffect,
                gameData.monsterSkills[i].projectileRange,
                gameData.monsterSkills[i].projectileSpeed,
                gameData.monsterSkills[i].castEffect,
                gameData.monsterSkills[i].skillEffect,
                gameData.monsterSkills[i].hitEffect,
                gameData.monsterSkills[i].hitEffectHeight,
                gameData.monsterSkills[i].castSound,
                gameData.monsterSkills[i].hitSound,
                gameData.monsterSkills[i].areaDistance
                ));
            }
        }

        // vipLevelList
        config.VIPLevelList = new List<VIPLevel>();
        // VIPLevelList is created on config before this loop, so the buff and reward loops below
        // can look levels up through it.
        for(int i=0;i<gameData.vipLevels.Length;i++)
        {
            // The third argument from the end is always true here and is not read from the server
            // data.
            config.VIPLevelList.Add(new VIPLevel(
                gameData.vipLevels[i].vipLevel,
                gameData.vipLevels[i].requiredTotalPurchasedDia,
                gameData.vipLevels[i].rewardMagicPowder,
                gameData.vipLevels[i].teleportEnabled,
                gameData.vipLevels[i].remoteWarehouseEnabled,
                gameData.vipLevels[i].dailyQuestCompleteEnabled,
                gameData.vipLevels[i].fieldOfHonorWaitingTimeRemoved,
                gameData.vipLevels[i].additionalEnchantSuccessRate,
                gameData.vipLevels[i].resurrectionCount,
                gameData.vipLevels[i].additionalUseGoldCount,
                gameData.vipLevels[i].additionalActivePoint,
                gameData.vipLevels[i].fieldOfHonorBuyLimitCount,
                gameData.vipLevels[i].training2xExpEnabled,
                gameData.vipLevels[i].training4xExpEnabled,
                gameData.vipLevels[i].additionalTombEnterCount,
                gameData.vipLevels[i].additionalTradeShipEnterCount,
                gameData.vipLevels[i].additionalExchangeGoldCount,
                gameData.vipLevels[i].additionalExchangeOwnGoldCount,
                gameData.vipLevels[i].additionalExchangeDiaCount,
                gameData.vipLevels[i].additionalExchangeOwnDiaCount,
                gameData.vipLevels[i].vipBossDungeonEnabled,
                gameData.vipLevels[i].vipGoldDungeonEnabled,
                true,
                gameData.vipLevels[i].rewardStarEssence,
                gameData.vipLevels[i].remotePotionShopEnabled
            ));
        }

        // vipLevelBuff
        for(int i=0;i<gameData.vipLevelBuffs.Length;i++)
        {
            int nVipLevel = gameData.vipLevelBuffs[i].vipLevel;
            // VIP buffs and rewards attach to the level with the same number. A row naming a level
            // that is not in the list throws.
            VIPLevel vipLevel = config.VIPLevelList.Find(a=>a.VipLevel == nVipLevel);
            // A level can receive any number of buffs; they are kept in server order.
            vipLevel.VipLevelBuffList.Add(new VipLevelBuff(
                nVipLevel,
                gameData.vipLevelBuffs[i].attrId,
                gameData.vipLevelBuffs[i].value
            ));
        }

        // vipLevelReward
        for(int i=0;i<gameData.vipLevelRewards.Length;i++)
        {
            int nVipLevel = gameData.vipLevelRewards[i].vipLevel;
            VIPLevel vipLevel = config.VIPLevelList.Find(a=>a.VipLevel == nVipLevel);
            // A reward row for a VIP level with no match throws here, the same way the buff rows
            // do.
            vipLevel.VipLevelRewardList.Add(new VipLevelReward(
                nVipLevel,
                gameData.vipLevelRewards[i].rewardNo,
                gameData.vipLevelRewards[i].type,
                gameData.vipLevelRewards[i].itemId,
                gameData.vipLevelRewards[i].count,
                gameData.vipLevelRewards[i].petId,
                gameData.vipLevelRewards[i].petInstanceId
            ));
        }

        // statWeightingFactor
        config.StatWeightingFactorList = new List<StatWeightingFactor>();
        // StatWeightingFactorList is rebuilt on config before it is filled, so a failure midway
        // leaves a partial list.
        for(int i=0;i<gameData.statWeightingFactors.Length;i++)
        {
            // The factor value is converted to int before it is stored.
            config.StatWeightingFactorList.Add(new StatWeightingFactor(
                gameData.statWeightingFactors[i].statId,
                gameData.statWeightingFactors[i].heroId,
                gameData.statWeightingFactors[i].attrId,
                (int)gameData.statWeightingFactors[i].value
            ));
        }

        // EquippedGearEnchantSet
        config.EquippedGearEnchantSetList = new List<EquippedGearEnchantSet>();
        for(int i=0;i<gameData.equippedGearEnchantSets.Length;i++)
        {
            // Enchant set rows are added in server order and then reordered by the sort that
            // follows.
            config.EquippedGearEnchantSetList.Add(new EquippedGearEnchantSet(
                gameData.equippedGearEnchantSets[i].setId,
                gameData.equippedGearEnchantSets[i].enchantLevel,
                gameData.equippedGearEnchantSets[i].count
            ));
        }
        // Sorts by SetId in descending order, so the highest set comes first. List.Sort is not
        // stable, so entries that share a SetId can come out in any order.
        config.EquippedGearEnchantSetList.Sort(delegate(EquippedGearEnchantSet a, EquippedGearEnchantSet b)
        {
            // Returning 1 when a has the smaller SetId places a after b. For SetIds 1, 3 and 2 the
            // sorted list reads 3, 2, 1.
            if(a.SetId < b.SetId) return 1;
            else if(a.SetId > b.SetId) return -1;
            return 0;
        });

        // equippedGearEnchantSetBuff
        for(int i=0;i<gameData.equippedGearEnchantSetBuffs.Length;i++)
        {
            int nSetId = gameData.equippedGearEnchantSetBuffs[i].setId;
            // This Find works on the list already sorted above, so sorting does not change which
            // set a buff joins.
            EquippedGearEnchantSet equippedGearEnchantSet = config.EquippedGearEnchantSetList.Find(a=>a.SetId == nSetId);
            // A buff whose set id matches no enchant set throws here, because Find returns null.
            equippedGearEnchantSet.EquippedGearEnchantSetBuffList.Add(new EquippedGearEnchantSetBuff(
                nSetId,
                gameData.equippedGearEnchantSetBuffs[i].attrId,
                gameData.equippedGearEnchantSetBuffs[i].value
            ));
        }

        // EquippedGearGradeSet
        config.EquippedGearGradeSetList = new List<EquippedGearGradeSet>();
        for(int i=0;i<gameData.equippedGearGradeSets.Length;i++)
        {
            // Grade sets also carry a blessed flag alongside the set id, grade and count.
            config.EquippedGearGradeSetList.Add(new EquippedGearGradeSet(
                gameData.equippedGearGradeSets[i].setId,
                gameData.equippedGearGradeSets[i].grade,
                gameData.equippedGearGradeSets[i].count,
                gameData.equippedGearGradeSets[i].blessed
            ));
        }
        // Same order as the enchant sets, with the highest SetId first. Entries that share a SetId
        // are not kept in a fixed order.
        config.EquippedGearGradeSetList.Sort(delegate(EquippedGearGradeSet a, EquippedGearGradeSet b)
        {
            // For SetIds 2, 5 and 4 this comparator gives 5, 4, 2.
            if(a.SetId < b.SetId) return 1;
            else if(a.SetId > b.SetId) return -1;
            return 0;
        });

        // equippedGearGradeSetBuff
        for(int i=0;i<gameData.equippedGearGradeSetBuffs.Length;i++)
        {
            int nSetId = gameData.equippedGearGradeSetBuffs[i].setId;
            EquippedGearGradeSet equippedGearGradeSet = config.EquippedGearGradeSetList.Find(a=>a.SetId == nSetId);
            // A grade set buff with an unknown set id throws here, the same way the enchant set
            // buffs do.
            equippedGearGradeSet.EquippedGearGradeSetBuffList.Add(new EquippedGearGradeSetBuff(
                nSetId,
                gameData.equippedGearGradeSetBuffs[i].attrId,
                gameData.equippedGearGradeSetBuffs[i].value
            ));
        }

        // cursedDock
        WPDCursedDock cursedDock = gameData.cursedDock;
        // The cursed dock is optional. When it is missing, config.CursedDock keeps whatever it
        // held before, and its NPC, grades, way points and rewards are all skipped.
        if(cursedDock != null)
        {
            // The dock is replaced as a whole, so its NPC and the three lists below start from
            // whatever the CursedDock constructor creates.
            config.CursedDock = new CursedDock(
                cursedDock.requiredMainQuestId,
                cursedDock.enterCount,
                cursedDock.maxMemberCount,
                cursedDock.startDelayTime,
                cursedDock.limitTime,
                cursedDock.rewardDuration,
                cursedDock.exp,
                cursedDock.ownGold,
                cursedDock.startXPosition,
                cursedDock.startYPosition,
                cursedDock.startZPosition,
                cursedDock.startRadius,
                cursedDock.endXPosition,
                cursedDock.endYPosition,
                cursedDock.endZPosition,
                cursedDock.locationId,
                cursedDock.requiredMountTier,
                cursedDock.rewardPick2UnOwnDia,
                cursedDock.rewardPick3UnOwnDia,
                cursedDock.rewardPick4UnOwnDia,
                cursedDock.rewardPickAllUnOwnDia
            );

            // cursedDockNpc
            WPDCursedDockNpc cursedDockNpc = gameData.cursedDockNpc;
            {
                // Only the dock itself is checked for null. If the dock is sent without its NPC,
                // this line throws.
                config.CursedDock.CursedDockNpc = new CursedDockNpc(
                    cursedDockNpc.name,
                    cursedDockNpc.nameKey,
                    cursedDockNpc.level,
                    cursedDockNpc.maxHp,
                    cursedDockNpc.physicalDefense,
                    cursedDockNpc.magicalDefense,
                    cursedDockNpc.dodge,
                    cursedDockNpc.moveSpeed
                );
            }

            // cursedDockClearGradeList
            WPDCursedDockClearGrade[] wpdcursedDockClearGrade = gameData.cursedDockClearGrades;
            // These lists are added to and not cleared first, so they hold only this run's rows if
            // the CursedDock constructor creates them empty.
            for(int i=0;i<gameData.cursedDockClearGrades.Length;i++)
            {
                // The clear grade, way point and reward arrays are read only inside this branch,
                // so a dock sent with any of them null throws at its loop.
                config.CursedDock.CursedDockClearGradeList.Add(new CursedDockClearGrade(
                    gameData.cursedDockClearGrades[i].clearGradeId,
                    gameData.cursedDockClearGrades[i].npcRemainHpRate,
                    gameData.cursedDockClearGrades[i].rewardRate
                ));
            }

            // cursedDockWayPointList
            for(int i=0;i<gameData.cursedDockWayPoints.Length;i++)
            {
                // Way points are added in server order; wayPointNo is stored but the list is not
                // sorted by it.
                config.CursedDock.CursedDockWayPointList.Add(new CursedDockWayPoint(
                    gameData.cursedDockWayPoints[i].wayPointNo,
                    gameData.cursedDockWayPoints[i].xPosition,
                    gameData.cursedDockWayPoints[i].yPosition,
                    gameData.cursedDockWayPoints[i].zPosition
                ));
            }

            // cursedDockAvailableRewardList
            for(int i=0;i<gameData.cursedDockAvailableRewards.Length;i++)
            {
                // Available rewards hold only a reward number and an item id, with no count.
                config.CursedDock.CursedDockAvailableRewardList.Add(new CursedDockAvailableReward(
                    gameData.cursedDockAvailableRewards[i].rewardNo,
                    gameData.cursedDockAvailableRewards[i].itemId
                ));
            }
        }

        // MarketCategoryList
        Config.instance.MarketCategoryList = new List<MarketCategory>();
        // Market categories are stored flat with their depth, group and sub-category group; no
        // parent and child tree is built here.
        for(int i=0;i<gameData.marketCategories.Length;i++)
        {
            Config.instance.MarketCategoryList.Add(new MarketCategory(
                gameData.marketCategories[i].categoryId,
                gameData.marketCategories[i].depth,
                gameData.marketCategories[i].group,
                gameData.marketCategories[i].name,
                gameData.marketCategories[i].nameKey,
                gameData.marketCategories[i].subCategoryGroup
            ));
        }

        // LocationList
        Config.instance.LocationList = new List<Location>();
        for(int i=0;i<gameData.locations.Length;i++)
        {
            // Locations carry a money buff flag; other tables refer to them only by locationId
            // number.
            Config.instance.LocationList.Add(new Location(
                gameData.locations[i].locationId,
                gameData.locations[i].name,
                gameData.locations[i].nameKey,
                gameData.locations[i].moneyBuffEnabled
            ));
        }

        // gouthanMine
        WPDGouthanMine gouthanMine = gameData.gouthanMine;
        {
            // The mine, field of honor, abyss tower, arena, actual training, secret chamber,
            // fallen city, marble recipe, ankou tomb, boss annihilation and trade ship are not
            // checked for null. If any of them is missing, the parse stops with an exception at
            // that point.
            config.GouthanMine = new GouthanMine(
                gouthanMine.requiredMainQuestId,
                gouthanMine.miningCount,
                gouthanMine.startXPosition,
                gouthanMine.startYPosition,
                gouthanMine.startZPosition,
                gouthanMine.startRadius,
                gouthanMine.safezoneXPosition,
                gouthanMine.safezoneYPosition,
                gouthanMine.safezoneZPosition,
                gouthanMine.safezoneRadius,
                gouthanMine.locationId,
                gouthanMine.pkEnabled
            );
        }

        // gouthanMineMineralList
        for(int i=0;i<gameData.gouthanMineMinerals.Length;i++)
        {
            // Minerals are added to the mine object created just above, so this loop must stay
            // after it.
            config.GouthanMine.GouthanMineMineralList.Add(new GouthanMineMineral(
                gameData.gouthanMineMinerals[i].mineralId,
                gameData.gouthanMineMinerals[i].name,
                gameData.gouthanMineMinerals[i].nameKey,
                gameData.gouthanMineMinerals[i].type,
                gameData.gouthanMineMinerals[i].size,
                gameData.gouthanMineMinerals[i].ownGold,
                gameData.gouthanMineMinerals[i].magicPowder,
                gameData.gouthanMineMinerals[i].ownDia,
                gameData.gouthanMineMinerals[i].miningDuration,
                gameData.gouthanMineMinerals[i].regenDuration,
                gameData.gouthanMineMinerals[i].miningRange
            ));
        }

        // gouthanMineMineralArrangeList
        for(int i=0;i<gameData.gouthanMineMineralArranges.Length;i++)
        {
            // Each arrangement names a mineral by id only and is not matched against the mineral
            // list, so an unknown mineral id is kept as is.
            config.GouthanMine.GouthanMineMineralArrangeList.Add(new GouthanMineMineralArrange(
                gameData.gouthanMineMineralArranges[i].arrangeId,
                gameData.gouthanMineMineralArranges[i].mineralId,
                gameData.gouthanMineMineralArranges[i].xPosition,
                gameData.gouthanMineMineralArranges[i].yPosition,
                gameData.gouthanMineMineralArranges[i].zPosition,
                gameData.gouthanMineMineralArranges[i].xRotation,
                gameData.gouthanMineMineralArranges[i].yRotation,
                gameData.gouthanMineMineralArranges[i].zRotation
            ));
        }

        // gouthanMineEventScheduleList
        for(int i=0;i<gameData.gouthanMineEventSchedules.Length;i++)
        {
            // Schedule start and end times are stored as sent, with no parsing and no check that
            // the end comes after the start.
            config.GouthanMine.GouthanMineEventScheduleList.Add(new GouthanMineEventSchedule(
                gameData.gouthanMineEventSchedules[i].scheduleId,
                gameData.gouthanMineEventSchedules[i].startTime,
                gameData.gouthanMineEventSchedules[i].endTime,
                gameData.gouthanMineEventSchedules[i].rewardFactor
            ));
        }

        // SystemMessageList
        config.SystemMessageList = new List<SystemMessage>();
        for(int i=0;i<gameData.systemMessages.Length;i++)
        {
            // System messages keep an apply type alongside the text and its localisation key.
            config.SystemMessageList.Add(new SystemMessage(
                gameData.systemMessages[i].messageId,
                gameData.systemMessages[i].description,
                gameData.systemMessages[i].descriptionKey,
                gameData.systemMessages[i].applyType
            ));
        }

        // MenuActivationList
        config.MenuActivationList = new List<MenuActivation>();
        for(int i=0;i<gameData.menuActivations.Length;i++)
        {
            // Menu activations are stored flat and hold their required main quest id as a number.
            config.MenuActivationList.Add(new MenuActivation(
                gameData.menuActivations[i].activationNo,
                gameData.menuActivations[i].requiredMainQuestId,
                gameData.menuActivations[i].iconId,
                gameData.menuActivations[i].menuType,
                gameData.menuActivations[i].description,
                gameData.menuActivations[i].descriptionKey,
                gameData.menuActivations[i].displayType,
                gameData.menuActivations[i].title,
                gameData.menuActivations[i].titleKey
            ));
        }

        // GrowthEntryList
        config.GrowthEntryList = new List<GrowthEntry>();
        for(int i=0;i<gameData.growthEntries.Length;i++)
        {
            // Growth entries are a flat lookup of id, description and localisation key.
            config.GrowthEntryList.Add(new GrowthEntry(
                gameData.growthEntries[i].entryId,
                gameData.growthEntries[i].description,
                gameData.growthEntries[i].descriptionKey
            ));
        }

        // HeroLevelGrowthEntryList
        config.HeroLevelGrowthEntryList = new List<HeroLevelGrowthEntry>();
        for(int i=0;i<gameData.heroLevelGrowthEntries.Length;i++)
        {
            // Hero level growth entries link a level to a growth entry only by the entryId number.
            config.HeroLevelGrowthEntryList.Add(new HeroLevelGrowthEntry(
                gameData.heroLevelGrowthEntries[i].level,
                gameData.heroLevelGrowthEntries[i].entryId,
                gameData.heroLevelGrowthEntries[i].value
            ));
        }

        // HeroSetGearList
        config.HeroSetGearList = new List<HeroSetGear>();
        for(int i=0;i<gameData.heroSetGears.Length;i++)
        {
            // Hero set gears are keyed by hero and tier and name the gear, grade and enchant level
            // as numbers only.
            config.HeroSetGearList.Add(new HeroSetGear(
                gameData.heroSetGears[i].heroId,
                gameData.heroSetGears[i].tier,
                gameData.heroSetGears[i].gearId,
                gameData.heroSetGears[i].grade,
                gameData.heroSetGears[i].enchantLevel
            ));
        }

        // moneyBuffList
        config.MoneyBuffList = new List<MoneyBuff>();
        for(int i=0;i<gameData.moneyBuffs.Length;i++)
        {
            // MoneyBuffList was created on config before this loop, so the attribute loop below
            // can find each buff through it.
            config.MoneyBuffList.Add(new MoneyBuff(
                gameData.moneyBuffs[i].buffId,
                gameData.moneyBuffs[i].name,
                gameData.moneyBuffs[i].nameKey,
                gameData.moneyBuffs[i].duration,
                gameData.moneyBuffs[i].moneyType,
                gameData.moneyBuffs[i].price
            ));
        }

        //MoneyBuffAttrList
        for(int i=0;i<gameData.moneyBuffAttrs.Length;i++)
        {
            int nBuffId = gameData.moneyBuffAttrs[i].buffId;
            // Find returns null for an unknown buff id, and the Add on the next line then throws.
            MoneyBuff moneyBuff = config.MoneyBuffList.Find(a=>a.BuffId == nBuffId);
            moneyBuff.MoneyBuffAttrList.Add(new MoneyBuffAttr(
                nBuffId,
                gameData.moneyBuffAttrs[i].attrId,
                gameData.moneyBuffAttrs[i].value
            ));
        }

        // DailyQuestRewardList
        config.DailyQuestRewardList = new List<DailyQuestReward>();
        for(int i=0;i<gameData.dailyQuestRewards.Length;i++)
        {
            // Daily quest rewards hold only a reward id and an experience value.
            config.DailyQuestRewardList.Add(new DailyQuestReward(
                gameData.dailyQuestRewards[i].rewardId,
                gameData.dailyQuestRewards[i].exp
            ));
        }

        // DailyQuestRewardItemList
        config.DailyQuestRewardItemList = new List<DailyQuestRewardItem>();
        for(int i=0;i<gameData.dailyQuestRewardItems.Length;i++)
        {
            // Reward items form a separate flat list keyed by reward item group id; they are not
            // attached to the DailyQuestReward objects above.
            config.DailyQuestRewardItemList.Add(new DailyQuestRewardItem(
                gameData.dailyQuestRewardItems[i].rewardItemGroupId,
                gameData.dailyQuestRewardItems[i].itemId,
                gameData.dailyQuestRewardItems[i].count
            ));
        }

        // dailyQuestRoundRewardList
        config.DailyQuestRoundRewardList = new List<DailyQuestRoundReward>();
        for(int i=0;i<gameData.dailyQuestRoundRewards.Length;i++)
        {
            // Round rewards carry a star essence amount in addition to experience.
            config.DailyQuestRoundRewardList.Add(new DailyQuestRoundReward(
                gameData.dailyQuestRoundRewards[i].rewardId,
                gameData.dailyQuestRoundRewards[i].exp,
                gameData.dailyQuestRoundRewards[i].starEssense
            ));
        }

        // DailyQuestRoundRewardItemList
        config.DailyQuestRoundRewardItemList = new List<DailyQuestRoundRewardItem>();
        for(int i=0;i<gameData.dailyQuestRoundRewardItems.Length;i++)
        {
            config.DailyQuestRoundRewardItemList.Add(new DailyQuestRoundRewardItem(
                gameData.dailyQuestRoundRewardItems[i].rewardItemGroupId,
                gameData.dailyQuestRoundRewardItems[i].itemId,
                gameData.dailyQuestRoundRewardItems[i].count
            ));
        }

        // suppressionQuestRoundRewardList
        config.SuppressionQuestRoundRewardList = new List<SuppressionQuestRoundReward>();
        for(int i=0;i<gameData.suppressionQuestRoundRewards.Length;i++)
        {
            // Suppression quest round rewards store owned diamonds before experience, the reverse
            // of the daily quest order.
            config.SuppressionQuestRoundRewardList.Add(new SuppressionQuestRoundReward(
                gameData.suppressionQuestRoundRewards[i].rewardId,
                gameData.suppressionQuestRoundRewards[i].ownDia,
                gameData.suppressionQuestRoundRewards[i].exp
            ));
        }

        // marbleRecipe
        WPDMarbleRecipe marbleRecipe = gameData.marbleRecipe;
        {
            // The marble recipe is a single object, not a list, and is replaced on every parse.
            config.MarbleRecipe = new MarbleRecipe(
                marbleRecipe.requiredGold,
                marbleRecipe.marblePieceId,
                marbleRecipe.marblePieceCount,
                marbleRecipe.questionPieceId,
                marbleRecipe.questionPieceCount,
                marbleRecipe.successRate
            );
        }

        // PetPhaseList
        config.PetPhaseList = new List<PetPhase>();
        for(int i=0;i<gameData.petPhases.Length;i++)
        {
            // Pet phases hold only a phase id.
            config.PetPhaseList.Add(new PetPhase(
                gameData.petPhases[i].phaseId
            ));
        }

        //PetList
        config.PetList = new List<Pet>();

        for(int i=0;i<gameData.pets.Length;i++)
        {
            // PetList was created on config before this loop, so the pet level loop can look pets
            // up through it.
            config.PetList.Add(new Pet(
                gameData.pets[i].petId,
                gameData.pets[i].name,
                gameData.pets[i].nameKey,
                gameData.pets[i].phaseId,
                gameData.pets[i].heroId,
                gameData.pets[i].requiredHeroLevel,
                gameData.pets[i].ridable,
                gameData.pets[i].viewScale
            ));
        }

        // PetLevelList
        for(int i=0;i<gameData.petLevels.Length;i++)
        {
            int nPetId = gameData.petLevels[i].petId;
            // A pet level row for an unknown pet id throws at the Add below.
            Pet pet = config.PetList.Find(a=>a.PetId == nPetId);
            pet.PetLevelList.Add(new PetLevel(
                nPetId,
                gameData.petLevels[i].level,
                gameData.petLevels[i].requiredHeart,
                gameData.petLevels[i].physicalOffense,
                gameData.petLevels[i].magicalOffense,
                gameData.petLevels[i].physicalDefense,
                gameData.petLevels[i].magicalDefense,
                gameData.petLevels[i].accuracy,
                gameData.petLevels[i].maxHp,
                gameData.petLevels[i].moveSpeed,
                gameData.petLevels[i].dodge,
                gameData.petLevels[i].addDamage,
                gameData.petLevels[i].hpPerHit,
                gameData.petLevels[i].hpAmp,
                gameData.petLevels[i].disassembleHeart,
                gameData.petLevels[i].qualityDisassembleUnOwnDia,
                gameData.petLevels[i].qualityDisassembleHeart
            ));
        }

        // FOH
        WPDFieldOfHonor fieldOfHonor = gameData.fieldOfHonor;
        {
            // The field of honor is replaced as a whole, and its ranking reward list is filled
            // right after.
            config.FOH = new FieldOfHonor(
                fieldOfHonor.requiredMainQuestId,
                fieldOfHonor.freeChallengeCount,
                fieldOfHonor.additionalChallengeUnOwnDia,
                fieldOfHonor.waitingTimeResetUnOwnDia,
                fieldOfHonor.waitingTime,
                fieldOfHonor.startDelayTime,
                fieldOfHonor.limitTime,
                fieldOfHonor.rewardDuration,
                fieldOfHonor.rankingRewardInterval,
                fieldOfHonor.sceneName,
                fieldOfHonor.startXPosition,
                fieldOfHonor.startYPosition,
                fieldOfHonor.startZPosition,
                fieldOfHonor.targetXPosition,
                fieldOfHonor.targetYPosition,
                fieldOfHonor.targetZPosition,
                fieldOfHonor.locationId
            );
        }

        // FieldOfHonorRankingRewardList
        for(int i=0;i<gameData.fieldOfHonorRankingRewards.Length;i++)
        {
            // Ranking rewards are keyed by their minRank and maxRank pair; ranges are stored as
            // sent and not checked for overlap.
            config.FOH.FieldOfHonorRankingRewardList.Add(new FieldOfHonorRankingReward(
                gameData.fieldOfHonorRankingRewards[i].minRank,
                gameData.fieldOfHonorRankingRewards[i].maxRank,
                gameData.fieldOfHonorRankingRewards[i].exp
            ));
        }

        // FieldOfHonorRankingRewardItemList
        for(int i=0;i<gameData.fieldOfHonorRankingRewardItems.Length;i++)
        {
            int nMinRank = gameData.fieldOfHonorRankingRewardItems[i].minRank;
            int nMaxRank = gameData.fieldOfHonorRankingRewardItems[i].maxRank;
            // A reward item joins the bracket whose minRank and maxRank both match. A row with any
            // other range throws.
            FieldOfHonorRankingReward fieldOfHonorRankingReward
                = config.FOH.FieldOfHonorRankingRewardList.Find(a=>a.MinRank == nMinRank && a.MaxRank == nMaxRank);
            // Each reward item repeats the rank range of its parent bracket.
            fieldOfHonorRankingReward.FieldOfHonorRankingRewardItemList.Add(new FieldOfHonorRankingRewardItem(
                nMinRank,
                nMaxRank,
                gameData.fieldOfHonorRankingRewardItems[i].itemId,
                gameData.fieldOfHonorRankingRewardItems[i].itemCount
            ));
        }

        // AbyssTower
        WPDAbyssTower abyssTower = gameData.abyssTower;
        {
            config.AbyssTower = new AbyssTower(
                abyssTower.requiredMainQuestId,
                abyssTower.startDelayTime,
                abyssTower.limitTime,
                abyssTower.locationId
            );
        }

        // AbyssTowerFloorList
        for(int i=0;i<gameData.abyssTowerFloors.Length;i++)
        {
            // Floors are added in server order and are not sorted by floor number.
            config.AbyssTower.AbyssTowerFloorList.Add(new AbyssTowerFloor(
                gameData.abyssTowerFloors[i].floor,
                gameData.abyssTowerFloors[i].sceneName,
                gameData.abyssTowerFloors[i].clearOwnGold,
                gameData.abyssTowerFloors[i].clearStarEssense,
                gameData.abyssTowerFloors[i].sweepOwnGold,
                gameData.abyssTowerFloors[i].sweepStarEssense,
                gameData.abyssTowerFloors[i].startXPosition,
                gameData.abyssTowerFloors[i].startYPosition,
                gameData.abyssTowerFloors[i].startZPosition,
                gameData.abyssTowerFloors[i].spawnXPosition,
                gameData.abyssTowerFloors[i].spawnYPosition,
                gameData.abyssTowerFloors[i].spawnZPosition,
                gameData.abyssTowerFloors[i].spawnRadius,
                gameData.abyssTowerFloors[i].clearItemId,
                gameData.abyssTowerFloors[i].clearItemCount,
                gameData.abyssTowerFloors[i].sweepItemId,
                gameData.abyssTowerFloors[i].sweepItemCount,
                gameData.abyssTowerFloors[i].recommendPower
            ));
        }

        // Arena
        WPDArena arena = gameData.arena;
        {
            // The arena is built without a null check, and its winner buffs, rewards and schedules
            // are appended to the new object below.
            config.Arena = new Arena(
                arena.requiredMainQuestId,
                arena.recommendPower,
                arena.sceneName,
                arena.startXPosition,
                arena.startYPosition,
                arena.startZPosition,
                arena.startDelayTime,
                arena.limitTime,
                arena.maxMemberCount,
                arena.pointPerKill,
                arena.winnerPoint,
                arena.winnerBuffDuration,
                arena.locationId,
                arena.teleportConsumeFp,
                arena.maxPlayCount,
                arena.requiredMountTier,
                arena.resurrectionInvincibleTime
            );
        }

        // ArenaWinBuffList
        for(int i=0;i<gameData.arenaWinnerBuffs.Length;i++)
        {
            // Winner buffs store only an attribute id and a value, with no arena id, since there
            // is one arena object.
            config.Arena.ArenaWinnerBuffList.Add(new ArenaWinnerBuff(
               gameData.arenaWinnerBuffs[i].attrId,
               gameData.arenaWinnerBuffs[i].value
            ));
        }

        // ArenaAvailableRewardList
        for(int i=0;i<gameData.arenaAvailableRewards.Length;i++)
        {
            // The item id is narrowed to int here. The same cast is applied to the battlefield
            // reward ids below.
            config.Arena.ArenaAvailableRewardList.Add(new ArenaAvailableReward(
                gameData.arenaAvailableRewards[i].rewardNo,
                (int)gameData.arenaAvailableRewards[i].itemId
            ));
        }

        // ArenaOpenScheduleList
        for(int i=0;i<gameData.arenaOpenSchedules.Length;i++)
        {
            // Arena, ankou tomb, boss annihilation and trade ship all use the OpenSchedule type,
            // each in its own list.
            config.Arena.OpenScheduleList.Add(new OpenSchedule(
                gameData.arenaOpenSchedules[i].scheduleId,
                gameData.arenaOpenSchedules[i].openTime
            ));
        }

        // TeamBattlefield
        WPDTeamBattlefield teamBattlefield = gameData.teamBattlefield;
        // Team, job and guild battlefields are optional. When one is null, its rewards and buffs
        // are skipped and the earlier config value is kept.
        if(teamBattlefield != null)
        {
            config.TeamBattlefield = new TeamBattlefield(
                teamBattlefield.requiredMainQuestId,
                teamBattlefield.requiredMountTier,
                teamBattlefield.recommendPower,
                teamBattlefield.sceneName,
                teamBattlefield.startXPosition,
                teamBattlefield.startYPosition,
                teamBattlefield.startZPosition,
                teamBattlefield.startRadius,
                teamBattlefield.startDelayTime,
                teamBattlefield.limitTime,
                teamBattlefield.openTime,
                teamBattlefield.maxMemberCount,
                teamBattlefield.maxMemberCountPerTeam,
                teamBattlefield.pointPerKill,
                teamBattlefield.rewardDuration,
                teamBattlefield.maxPlayCount,
                teamBattlefield.locationId,
                teamBattlefield.battleDelayTime,
                teamBattlefield.resurrectionInvincibleTime,
                teamBattlefield.winPoint
            );

            // TeamBattlefieldAvailableRewardList
            for(int i=0;i<gameData.teamBattlefieldAvailableRewards.Length;i++)
            {
                // The reward array is read only inside this branch, so it is not touched when the
                // team battlefield is absent.
                config.TeamBattlefield.TeamBattlefieldAvailableRewardList.Add(new TeamBattlefieldAvailableReward(
                    gameData.teamBattlefieldAvailableRewards[i].rewardNo,
                    (int)gameData.teamBattlefieldAvailableRewards[i].itemId
                ));
            }
        }

        // JobBattlefield
        WPDJobBattlefield jobBattlefield = gameData.jobBattlefield;
        if(jobBattlefield != null)
        {
            // The job battlefield is built like the team one but with a per-job member cap and
            // without battle delay, invincibility time or win points.
            config.JobBattlefield = new JobBattlefield(
                jobBattlefield.requiredMainQuestId,
                jobBattlefield.requiredMountTier,
                jobBattlefield.recommendPower,
                jobBattlefield.sceneName,
                jobBattlefield.startXPosition,
                jobBattlefield.startYPosition,
                jobBattlefield.startZPosition,
                jobBattlefield.startRadius,
                jobBattlefield.startDelayTime,
                jobBattlefield.limitTime,
                jobBattlefield.openTime,
                jobBattlefield.maxMemberCount,
                jobBattlefield.maxMemberCountPerJob,
                jobBattlefield.pointPerKill,
                jobBattlefield.rewardDuration,
                jobBattlefield.maxPlayCount,
                jobBattlefield.locationId
            );

            // JobBattlefieldAvailableRewardList
            for(int i=0;i<gameData.jobBattlefieldAvailableRewards.Length;i++)
            {
                config.JobBattlefield.JobBattlefieldAvailableRewardList.Add(new JobBattlefieldAvailableReward(
                    gameData.jobBattlefieldAvailableRewards[i].rewardNo,
                    (int)gameData.jobBattlefieldAvailableRewards[i].itemId
                ));
            }

            //JobBattlefieldWinnerBuffList
            for(int i=0;i<gameData.jobBattlefieldWinnerBuffs.Length;i++)
            {
                // Winner buffs are attached to the new job battlefield only, so with no job
                // battlefield they are never read.
                config.JobBattlefield.JobBattlefieldWinnerBuffList.Add(new JobBattlefieldWinnerBuff(
                    gameData.jobBattlefieldWinnerBuffs[i].attrId,
                    gameData.jobBattlefieldWinnerBuffs[i].value
                ));
            }
        }

        // GuildBattlefield
        WPDGuildBattlefield guildBattlefield = gameData.guildBattlefield;
        if(guildBattlefield != null)
        {
            // The guild battlefield uses a per-guild member cap and a resurrection invincibility
            // time.
            config.GuildBattlefield = new GuildBattlefield(
                guildBattlefield.requiredMainQuestId,
                guildBattlefield.requiredMountTier,
                guildBattlefield.recommendPower,
                guildBattlefield.sceneName,
                guildBattlefield.startXPosition,
                guildBattlefield.startYPosition,
                guildBattlefield.startZPosition,
                guildBattlefield.startRadius,
                guildBattlefield.startDelayTime,
                guildBattlefield.limitTime,
                guildBattlefield.openTime,
                guildBattlefield.maxMemberCount,
                guildBattlefield.maxMemberCountPerGuild,
                guildBattlefield.pointPerKill,
                guildBattlefield.rewardDuration,
                guildBattlefield.maxPlayCount,
                guildBattlefield.locationId,
                guildBattlefield.resurrectionInvincibleTime
            );

            // GuildBattlefieldAvailableRewardList
            for(int i=0;i<gameData.guildBattlefieldAvailableRewards.Length;i++)
            {
                config.GuildBattlefield.GuildBattlefieldAvailableRewardList.Add(new GuildBattlefieldAvailableReward(
                    gameData.guildBattlefieldAvailableRewards[i].rewardNo,
                    (int)gameData.guildBattlefieldAvailableRewards[i].itemId
                ));
            }

            // GuildBattlefieldWinnerBuffList
            for(int i=0;i<gameData.guildBattlefieldWinnerBuffs.Length;i++)
            {
                // Guild battlefield winner buffs store attribute and value only, in server order.
                config.GuildBattlefield.GuildBattlefieldWinnerBuffList.Add(new GuildBattlefieldWinnerBuff(
                    gameData.guildBattlefieldWinnerBuffs[i].attrId,
                    gameData.guildBattlefieldWinnerBuffs[i].value
                ));
            }
        }

        // LinkPlaceList
        config.LinkPlaceList = new List<LinkPlace>();
        for(int i=0;i<gameData.linkPlaces.Length;i++)
        {
            // Each link place carries a continent id and location id as numbers; neither is
            // resolved against the continent or location lists.
            config.LinkPlaceList.Add(new LinkPlace(
                gameData.linkPlaces[i].placeId,
                gameData.linkPlaces[i].name,
                gameData.linkPlaces[i].nameKey,
                gameData.linkPlaces[i].continentId,
                gameData.linkPlaces[i].xPosition,
                gameData.linkPlaces[i].yPosition,
                gameData.linkPlaces[i].zPosition,
                gameData.linkPlaces[i].locationId
            ));
        }

        // ActualTraining
        WPDActualTraining actualTraining = gameData.actualTraining;
        {
            // Actual training is built here, and its additional enter list is filled much later in
            // the method.
            config.ActualTraining = new ActualTraining(
                actualTraining.requiredMainQuestId,
                actualTraining.availableTime,
                actualTraining.sceneName,
                actualTraining.startXPosition,
                actualTraining.startYPosition,
                actualTraining.startZPosition,
                actualTraining.locationId,
                actualTraining.additionalAvailableTime,
                actualTraining.pkEnabled
            );
        }

        // BeadLevelList
        config.BeadLevelList = new List<BeadLevel>();
        for(int i=0;i<gameData.beadLevels.Length;i++)
        {
            // Bead levels form one flat list keyed by bead id and level, holding the experience
            // values and the single attribute each level grants.
            config.BeadLevelList.Add(new BeadLevel(
                gameData.beadLevels[i].beadId,
                gameData.beadLevels[i].name,
                gameData.beadLevels[i].nameKey,
                gameData.beadLevels[i].beadRankId,
                gameData.beadLevels[i].level,
                gameData.beadLevels[i].exp,
                gameData.beadLevels[i].grade,
                gameData.beadLevels[i].requiredExp,
                gameData.beadLevels[i].attrId,
                gameData.beadLevels[i].value
            ));
        }

        // BeadMakeStepList
        config.BeadMakeStepList = new List<BeadMakeStep>();
        for(int i=0;i<gameData.beadMakeSteps.Length;i++)
        {
            // Bead make steps give the bead powder cost for single and ten-times making at each
            // step.
            config.BeadMakeStepList.Add(new BeadMakeStep(
                gameData.beadMakeSteps[i].stepId,
                gameData.beadMakeSteps[i].make1xBeadPowder,
                gameData.beadMakeSteps[i].make10xBeadPowder
            ));
        }

        // beadSocketExtendRecipeList
        config.BeadSocketExtendRecipeList = new List<BeadSocketExtendRecipe>();
        for(int i=0;i<gameData.beadSocketExtendRecipes.Length;i++)
        {
            // Bead socket extend recipes hold a socket id and a diamond cost only.
            config.BeadSocketExtendRecipeList.Add(new BeadSocketExtendRecipe(
                gameData.beadSocketExtendRecipes[i].socketId,
                gameData.beadSocketExtendRecipes[i].unOwnDia
            ));
        }

        // pvpModeList
        config.PvpModeList = new List<PvpMode>();
        for(int i=0;i<gameData.pvpModes.Length;i++)
        {
            // PvP modes are a flat lookup of id, name and description with their localisation
            // keys.
            config.PvpModeList.Add(new PvpMode(
                gameData.pvpModes[i].pvpModeId,
                gameData.pvpModes[i].name,
                gameData.pvpModes[i].nameKey,
                gameData.pvpModes[i].description,
                gameData.pvpModes[i].descriptionKey
            ));
        }

        // chaoticStepList
        config.ChaoticStepList = new List<ChaoticStep>();
        for(int i=0;i<gameData.chaoticSteps.Length;i++)
        {
            // Chaotic steps keep their color code exactly as received; no color parsing happens
            // here.
            config.ChaoticStepList.Add(new ChaoticStep(
                gameData.chaoticSteps[i].chaoticStepId,
                gameData.chaoticSteps[i].requiredPkPoint,
                gameData.chaoticSteps[i].factor,
                gameData.chaoticSteps[i].pkPoint,
                gameData.chaoticSteps[i].punishable,
                gameData.chaoticSteps[i].colorCode
            ));
        }

        //GuildDonationEntryList
        config.GuildDonationEntryList = new List<GuildDonationEntry>();
        for(int i=0;i<gameData.guildDonationEntries.Length;i++)
        {
            // Guild donation entries hold an amount, a daily limit and the guild points granted.
            config.GuildDonationEntryList.Add(new GuildDonationEntry(
                gameData.guildDonationEntries[i].entryId,
                gameData.guildDonationEntries[i].amount,
                gameData.guildDonationEntries[i].dailyLimit,
                gameData.guildDonationEntries[i].guildPoint
            ));
        }

        // guildBuffList
        config.GuildBuffList = new List<GuildBuff>();
        for(int i=0;i<gameData.guildBuffs.Length;i++)
        {
            // GuildBuffList was created before this loop, so the level loop below can find each
            // buff through it.
            config.GuildBuffList.Add(new GuildBuff(
                gameData.guildBuffs[i].buffId,
                gameData.guildBuffs[i].name,
                gameData.guildBuffs[i].nameKey,
                gameData.guildBuffs[i].consumeGuildPoint,
                gameData.guildBuffs[i].isGuildLevel
            ));
        }

        // guildBuffLevel
        for(int i=0;i<gameData.guildBuffLevels.Length;i++)
        {
            int nBuffId = gameData.guildBuffLevels[i].buffId;
            // A buff level row for an unknown buff id throws at the Add below.
            GuildBuff guildBuff = config.GuildBuffList.Find(a=>a.BuffId == nBuffId);
            guildBuff.GuildBuffLevelList.Add(new GuildBuffLevel(
                nBuffId,
                gameData.guildBuffLevels[i].level,
                gameData.guildBuffLevels[i].requiredWaterOfLife,
                gameData.guildBuffLevels[i].requiredUnOwnGold,
                gameData.guildBuffLevels[i].duration,
                gameData.guildBuffLevels[i].factor
            ));
        }

        // guildProductList
        config.GuildProductList = new List<GuildProduct>();
        for(int i=0;i<gameData.guildProducts.Length;i++)
        {
            // Guild products keep a sortNo but the list is not sorted here; readers get them in
            // server order.
            config.GuildProductList.Add(new GuildProduct(
                gameData.guildProducts[i].productId,
                gameData.guildProducts[i].requiredGuildLevel,
                gameData.guildProducts[i].dailyChangeLimit,
                gameData.guildProducts[i].guildPoint,
                gameData.guildProducts[i].itemId,
                gameData.guildProducts[i].count,
                gameData.guildProducts[i].sortNo
            ));
        }

        // guildDungeon
        config.GuildDungeonList = new List<GuildDungeon>();
        for(int i=0;i<gameData.guildDungeons.Length;i++)
        {
            // Guild dungeons are created on config first so the reward loop can find each dungeon
            // by id.
            config.GuildDungeonList.Add(new GuildDungeon(
                gameData.guildDungeons[i].dungeonId,
                gameData.guildDungeons[i].sceneName,
                gameData.guildDungeons[i].startXPosition,
                gameData.guildDungeons[i].startYPosition,
                gameData.guildDungeons[i].startZPosition,
                gameData.guildDungeons[i].startRadius,
                gameData.guildDungeons[i].locationId,
                gameData.guildDungeons[i].spawnMonsterId
            ));
        }

        // guildDungeonAvailableRewardList
        for(int i=0;i<gameData.guildDungeonAvailableRewards.Length;i++)
        {
            int nDungeonId = gameData.guildDungeonAvailableRewards[i].dungeonId;
            // A reward row for an unknown dungeon id throws at the Add below.
            GuildDungeon guildDungeon = config.GuildDungeonList.Find(a => a.DungeonId == nDungeonId);
            guildDungeon.GuildDungeonAvailableRewardList.Add(new GuildDungeonAvailableReward(
                nDungeonId,
                gameData.guildDungeonAvailableRewards[i].rewardNo,
                gameData.guildDungeonAvailableRewards[i].itemId
            ));
        }

        // guildMemberGradeList
        config.GuildMemberGradeList = new List<GuildMemberGrade>();
        for(int i=0;i<gameData.guildMemberGrades.Length;i++)
        {
            // Guild member grades are a lookup of grade number, name and localisation key.
            config.GuildMemberGradeList.Add(new GuildMemberGrade(
                gameData.guildMemberGrades[i].guildMemberGrade,
                gameData.guildMemberGrades[i].name,
                gameData.guildMemberGrades[i].nameKey
            ));
        }

        // secretchamber
        WPDSecretChamber secretChamber = gameData.secretChamber;
        {
            // The secret chamber has no null check; its reward, floor and floor portal lists are
            // filled right after it.
            config.SecretChamber = new SecretChamber(
                secretChamber.requiredMainQuestId,
                secretChamber.enterCount,
                secretChamber.maxMemberCount,
                secretChamber.startDelayTime,
                secretChamber.limitTime,
                secretChamber.rewardDuration,
                secretChamber.beadPowder,
                secretChamber.exp,
                secretChamber.ownGold,
                secretChamber.clearCrackRewardFactor,
                secretChamber.failRewardFactor,
                secretChamber.locationId,
                secretChamber.requiredMountTier
            );
        }

        // SecretChamberAvailableRewardList
        for(int i=0;i<gameData.secretChamberAvailableRewards.Length;i++)
        {
            // Secret chamber rewards hold a reward number and item id only.
            config.SecretChamber.SecretChamberAvailableRewardList.Add(new SecretChamberAvailableReward(
                gameData.secretChamberAvailableRewards[i].rewardNo,
                gameData.secretChamberAvailableRewards[i].itemId
            ));
        }

        // SecretChamberFloorList
        for(int i=0;i<gameData.secretChamberFloors.Length;i++)
        {
            // Floors are stored in server order; each names a monster id as a number only.
            config.SecretChamber.SecretChamberFloorList.Add(new SecretChamberFloor(
                gameData.secretChamberFloors[i].floor,
                gameData.secretChamberFloors[i].name,
                gameData.secretChamberFloors[i].nameKey,
                gameData.secretChamberFloors[i].sceneName,
                gameData.secretChamberFloors[i].startXPosition,
                gameData.secretChamberFloors[i].startYPosition,
                gameData.secretChamberFloors[i].startZPosition,
                gameData.secretChamberFloors[i].startRadius,
                gameData.secretChamberFloors[i].monsterId
            ));
        }

        // SecretChamberFloorPortalList
        for(int i=0;i<gameData.secretChamberFloorPortals.Length;i++)
        {
            int nFloor = gameData.secretChamberFloorPortals[i].floor;
            // Floor portals find their floor by number without a null check, so a portal on a
            // floor that does not exist throws.
            SecretChamberFloor secretChamberFloor = config.SecretChamber.SecretChamberFloorList.Find(a=>a.Floor == nFloor);
            secretChamberFloor.SecretChamberFloorPortalList.Add(new SecretChamberFloorPortal(
                nFloor,
                gameData.secretChamberFloorPortals[i].portalId,
                gameData.secretChamberFloorPortals[i].xPosition,
                gameData.secretChamberFloorPortals[i].yPosition,
                gameData.secretChamberFloorPortals[i].zPosition
            ));
        }

        // fallenCity
        WPDFallenCity fallenCity = gameData.fallenCity;
        {
            // The fallen city has no null check; its reward and hidden boss lists are filled right
            // after it.
            config.FallenCity = new FallenCity(
                fallenCity.requiredMainQuestId,
                fallenCity.enterCount,
                fallenCity.maxMemberCount,
                fallenCity.startDelayTime,
                fallenCity.limitTime,
                fallenCity.rewardDuration,
                fallenCity.exp,
                fallenCity.ownGold,
                fallenCity.failRewardFactor,
                fallenCity.startXPosition,
                fallenCity.startYPosition,
                fallenCity.startZPosition,
                fallenCity.startRadius,
                fallenCity.sceneName,
                fallenCity.locationId,
                fallenCity.bossMonsterId,
                fallenCity.requiredMountTier,
                fallenCity.rewardPick2UnOwnDia,
                fallenCity.rewardPick3UnOwnDia,
                fallenCity.rewardPick4UnOwnDia,
                fallenCity.rewardPickAllUnOwnDia
            );
        }

        // FallenCityAvailableRewardList
        for(int i=0;i<gameData.fallenCityAvailableRewards.Length;i++)
        {
            config.FallenCity.FallenCityAvailableRewardList.Add(new FallenCityAvailableReward(
                gameData.fallenCityAvailableRewards[i].rewardNo,
                gameData.fallenCityAvailableRewards[i].itemId
            ));
        }

        // FallenCityHiddenBossMonsterList
        for(int i=0;i<gameData.fallenCityHiddenBossMonsters.Length;i++)
        {
            // Each hidden boss names the monster id and the count of another monster that is
            // required, stored as numbers only.
            config.FallenCity.FallenCityHiddenBossMonsterList.Add(new FallenCityHiddenBossMonster(
                gameData.fallenCityHiddenBossMonsters[i].arrangeId,
                gameData.fallenCityHiddenBossMonsters[i].monsterId,
                gameData.fallenCityHiddenBossMonsters[i].requiredMonsterId,
                gameData.fallenCityHiddenBossMonsters[i].requiredMonsterCount
            ));
        }

        // GearGradeDisassembleResultList
        for(int i=0;i<gameData.gearGradeDisassembleResults.Length;i++)
        {
            int nGearId = gameData.gearGradeDisassembleResults[i].gearId;
            // Grade disassemble results, grades and skill degree steps attach to gears by gearId,
            // so gears must already be in config.GearList.
            Gear gear = config.GearList.Find(a=>a.GearId == nGearId);
            // A disassemble result row for an unknown gear id throws at this Add; with duplicate
            // gear ids only the first gear receives rows.
            gear.GearGradeDisassembleResultList.Add(new GearGradeDisassembleResult(
                nGearId,
                gameData.gearGradeDisassembleResults[i].grade,
                gameData.gearGradeDisassembleResults[i].magicPowder
            ));
        }

        // ConstellationList
        config.ConstellationList = new List<Constellation>();
        for(int i=0;i<gameData.constellations.Length;i++)
        {
            // Each constellation gets two trailing zero arguments that are not read from the
            // server data.
            Constellation constellation = new Constellation(
                gameData.constellations[i].constellationId,
                gameData.constellations[i].name,
                gameData.constellations[i].nameKey,
                gameData.constellations[i].requiredHeroLevel,
				0,
				0
            );

            // Constellations are added one at a time to the list already on config, which the step
            // loop then searches.
            config.ConstellationList.Add(constellation);
        }

        // ConstellationStepList
        for(int i=0;i<gameData.constellationSteps.Length;i++)
        {
            int nConstellationId = gameData.constellationSteps[i].constellationId;
            int nStep = gameData.constellationSteps[i].step;
            // A constellation's steps, cycles, cycle buffs, entries and entry buffs are linked by
            // nested Find calls: constellation, then step, then cycle, then entry. Each parent
            // table must come before its child table, and any key without a match throws.
            Constellation constellation = config.ConstellationList.Find(a=>a.ConstellationId == nConstellationId);
            // Steps are appended in server order and found later by Step number, so duplicate step
            // numbers resolve to the first.
            constellation.ConstellationStepList.Add(new ConstellationStep(
                nConstellationId,
                gameData.constellationSteps[i].step,
                gameData.constellationSteps[i].requiredDia
            ));
        }

        // ConstellationCycleList
        for(int i=0;i<gameData.constellationCycles.Length;i++)
        {
            int nConstellationId = gameData.constellationCycles[i].constellationId;
            int nStep = gameData.constellationCycles[i].step;
            int nCycle = gameData.constellationCycles[i].cycle;
            Constellation constellation = config.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
            // A cycle row whose step is not already in its constellation throws at the Add below.
            ConstellationStep constellationStep
                = constellation.ConstellationStepList.Find(step => step.Step == nStep);
            constellationStep.ConstellationCycleList.Add(new ConstellationCycle(
                nConstellationId,
                nStep,
                nCycle
            ));
        }

        // ConstellationCycleBuffList
        for(int i=0;i<gameData.constellationCycleBuffs.Length;i++)
        {
            int nConstellationId = gameData.constellationCycleBuffs[i].constellationId;
            int nStep = gameData.constellationCycleBuffs[i].step;
            int nCycle = gameData.constellationCycleBuffs[i].cycle;
            Constellation constellation = config.ConstellationList.Find(a=>a.ConstellationId == nConstellationId);
            ConstellationStep constellationStep
                = constellation.ConstellationStepList.Find(step => step.Step == nStep);
            // Cycle buffs need the constellation, step and cycle to exist already; any level that
            // fails to match throws on the next access.
            ConstellationCycle constellationCycle
                = constellationStep.ConstellationCycleList.Find(cycle => cycle.Cycle == nCycle);
            ConstellationCycleBuff constellationCycleBuff
                = new ConstellationCycleBuff(
                    nConstellationId,
                    nStep,
                    nCycle,
                    gameData.constellationCycleBuffs[i].attrId,
                    gameData.constellationCycleBuffs[i].value
                );
            // The buff is created first and then added, but it behaves the same as the inline Add
            // calls elsewhere.
            constellationCycle.ConstellationCycleBuffList.Add(constellationCycleBuff);
        }

        // ConstellationStepEntryList
        for(int i=0;i<gameData.constellationStepEntries.Length;i++)
        {
            int nConstellationId = gameData.constellationStepEntries[i].constellationId;
            int nStep = gameData.constellationStepEntries[i].step;
            int nCycle = gameData.constellationStepEntries[i].cycle;
            Constellation constellation = config.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
            ConstellationStep constellationStep
                = constellation.ConstellationStepList.Find(step => step.Step == nStep);
            ConstellationCycle constellationCycle
                = constellationStep.ConstellationCycleList.Find(cycle => cycle.Cycle == nCycle);
            // Step entries are stored under their cycle. The argument after successRate is always
            // false here and is not read from the server data.
            constellationCycle.ConstellationStepEntryList.Add(new ConstellationStepEntry(
                nConstellationId,
                nStep,
                nCycle,
                gameData.constellationStepEntries[i].entryId,
                gameData.constellationStepEntries[i].starEssense,
                gameData.constellationStepEntries[i].requiredGold,
                gameData.constellationStepEntries[i].successRate,
                false,
                gameData.constellationStepEntries[i].failPoint
            ));
        }

        // ConstellationStepEntryBuffList
        for(int i=0;i<gameData.constellationStepEntryBuffs.Length;i++)
        {
            int nConstellationId = gameData.constellationStepEntryBuffs[i].constellationId;
            int nStep = gameData.constellationStepEntryBuffs[i].step;
            int nCycle = gameData.constellationStepEntryBuffs[i].cycle;
            int nEntryId = gameData.constellationStepEntryBuffs[i].entryId;
            Constellation constellation = config.ConstellationList.Find(a => a.ConstellationId == nConstellationId);
            ConstellationStep constellationStep
                = constellation.ConstellationStepList.Find(step => step.Step == nStep);
            ConstellationCycle constellationCycle
                = constellationStep.ConstellationCycleList.Find(cycle => cycle.Cycle == nCycle);
            ConstellationStepEntry constellationStepEntry
                = constellationCycle.ConstellationStepEntryList.Find(a=>a.EntryId == nEntryId);
            // The entry buff stores constellation, step and entry id; the cycle is used only to
            // reach its parent entry.
            constellationStepEntry.ConstellationStepEntryBuffList.Add(new ConstellationStepEntryBuff(
                nConstellationId,
                nStep,
                nEntryId,
                gameData.constellationStepEntryBuffs[i].attrId,
                gameData.constellationStepEntryBuffs[i].value
            ));
        }

        // mainQuestAdjustTokenList
        config.MainQuestAdjustTokenList = new List<MainQuestAdjustToken>();
        for(int i=0;i<gameData.mainQuestAdjustTokens.Length;i++)
        {
            // Adjust tokens pair a main quest id with a token, stored in server order.
            config.MainQuestAdjustTokenList.Add(new MainQuestAdjustToken(
                gameData.mainQuestAdjustTokens[i].mainQuestId,
                gameData.mainQuestAdjustTokens[i].token
            ));
        }

        // gameTipList
        config.GameTipList = new List<GameTip>();
        for(int i=0;i<gameData.gameTips.Length;i++)
        {
            // Game tips keep their image name as a plain string.
            config.GameTipList.Add(new GameTip(
                gameData.gameTips[i].tipNo,
                gameData.gameTips[i].description,
                gameData.gameTips[i].descriptionKey,
                gameData.gameTips[i].imageName
            ));
        }

        // banWord
        config.NameBanWordList = new List<BanWord>();
        // Both ban word lists are rebuilt from empty on every parse before the sort runs.
        config.ChatBanWordList = new List<BanWord>();
        for(int i=0;i<gameData.banWords.Length;i++)
        {
            int nBanWordType = gameData.banWords[i].type;
            // Only type 1 (names) and type 2 (chat) are kept. Rows with any other type are
            // dropped.
            if(nBanWordType == 1)
                config.NameBanWordList.Add(new BanWord(nBanWordType,gameData.banWords[i].word));
            else if(nBanWordType == 2)
                config.ChatBanWordList.Add(new BanWord(nBanWordType,gameData.banWords[i].word));
        }
        // Sorts the longest words first, so a longer ban word is checked before a shorter word it
        // contains. For example, "abcd" comes before "abc". Words of equal length can end up in
        // any order.
        config.NameBanWordList.Sort(delegate(BanWord a, BanWord b) {
            if(a.Word.Length < b.Word.Length) return 1;
            else if(a.Word.Length  > b.Word.Length ) return -1;
            return 0;
        });
        // The chat list uses the same longest-first comparator as the name list.
        config.ChatBanWordList.Sort(delegate(BanWord a, BanWord b) {
            if(a.Word.Length < b.Word.Length) return 1;
            else if(a.Word.Length  > b.Word.Length ) return -1;
            return 0;
        });


        // gearGradeList
        for(int i=0;i<gameData.gearGrades.Length;i++)
        {
            int nGearId = gameData.gearGrades[i].gearId;
            Gear gear = config.GearList.Find(a=>a.GearId == nGearId);
            // Gear grades attach to the gear with the matching id; an unknown gear id throws, and
            // with duplicate gear ids only the first gear gets grades.
            gear.GearGradeList.Add(new GearGrade(
                nGearId,
                gameData.gearGrades[i].grade,
                gameData.gearGrades[i].maxSkillDegree,
                gameData.gearGrades[i].maxDurability
            ));
        }

        // gearSkillDegreeStepList
        for(int i=0;i<gameData.gearSkillDegreeSteps.Length;i++)
        {
            int nGearId = gameData.gearSkillDegreeSteps[i].gearId;
            int nGrade = gameData.gearSkillDegreeSteps[i].grade;
            Gear gear = config.GearList.Find(a=>a.GearId == nGearId);
            // A skill degree step must name a grade that this gear already has in gearGrades.
            GearGrade gearGrade = gear.GearGradeList.Find(a=>a.Grade == nGrade);
            // Each step carries its gear id and grade as well, plus the required skill degree and
            // offense factor.
            gearGrade.GearSkillDegreeStepList.Add(new GearSkillDegreeStep(
                nGearId,
                nGrade,
                gameData.gearSkillDegreeSteps[i].step,
                gameData.gearSkillDegreeSteps[i].requiredSkillDegree,
                gameData.gearSkillDegreeSteps[i].offenseFactor
            ));
        }

        // continentBossMonsterAvailableRewardList
        for(int i=0;i<gameData.continentBossMonsterAvailableRewards.Length;i++)
        {
            int nContinentId = gameData.continentBossMonsterAvailableRewards[i].continentId;
            Continent continent = config.ContinentList.Find(a=>a.ContinentId == nContinentId);
            // Boss rewards hang off their continent with no null check, so an unknown continent id
            // throws here.
            continent.ContinentBossMonsterAvailableRewardList.Add(new ContinentBossMonsterAvailableReward(
                nContinentId,
                gameData.continentBossMonsterAvailableRewards[i].rewardNo,
                gameData.continentBossMonsterAvailableRewards[i].itemId
            ));
        }

        // continentBossMonsterSpawnSchedule
        for(int i=0;i<gameData.continentBossMonsterSpawnSchedules.Length;i++)
        {
            int nContinentId = gameData.continentBossMonsterSpawnSchedules[i].continentId;
            Continent continent = config.ContinentList.Find(a=>a.ContinentId == nContinentId);
            // Spawn times are stored as sent and are not parsed here.
            continent.ContinentBossMonsterSpawnScheduleList.Add(new ContinentBossMonsterSpawnSchedule(
                nContinentId,
                gameData.continentBossMonsterSpawnSchedules[i].scheduleId,
                gameData.continentBossMonsterSpawnSchedules[i].spawnTime
            ));
        }

        // mountTierList
        config.MountTierList = new List<MountTier>();
        for(int i=0;i<gameData.mountTiers.Length;i++)
        {
            // MountTierList is built on config first so the level loop below can find each tier by
            // number.
            config.MountTierList.Add(new MountTier(
                gameData.mountTiers[i].tier,
                gameData.mountTiers[i].name,
                gameData.mountTiers[i].nameKey,
                gameData.mountTiers[i].enchantLevelUpRequiredExp,
                gameData.mountTiers[i].enchantMaterialItemId,
                gameData.mountTiers[i].enchantMaterialItemCount,
                gameData.mountTiers[i].enchantExp,
                gameData.mountTiers[i].enchantJackpotExp,
                gameData.mountTiers[i].evolutionTierUpRequiredExp,
                gameData.mountTiers[i].evolutionMaterialItemId,
                gameData.mountTiers[i].evolutionMaterialItemCount,
                gameData.mountTiers[i].evolutionExp,
                gameData.mountTiers[i].freeFlyEnabled
            ));
        }

        // mountTierLevelList
        for(int i=0;i<gameData.mountTierLevels.Length;i++)
        {
            int nTier = gameData.mountTierLevels[i].tier;
            // A mount level row for an unknown tier throws at the Add below.
            MountTier mountTier = config.MountTierList.Find(a=>a.Tier == nTier);
            mountTier.MountTierLevelList.Add(new MountTierLevel(
                nTier,
                gameData.mountTierLevels[i].level,
                gameData.mountTierLevels[i].physicalOffense,
                gameData.mountTierLevels[i].magicalOffense,
                gameData.mountTierLevels[i].physicalDefense,
                gameData.mountTierLevels[i].magicalDefense,
                gameData.mountTierLevels[i].accuracy,
                gameData.mountTierLevels[i].dodge,
                gameData.mountTierLevels[i].maxHP,
                gameData.mountTierLevels[i].hpPerHit,
                gameData.mountTierLevels[i].moveSpeed,
                gameData.mountTierLevels[i].fpConsume
                ));
        }


        // storyDungeon - continent와 매핑한 다음, storyDungeon에 대한 리스트 새로 생성
        List<Continent> _continentList = Config.instance.ContinentList;
        // Empties any story dungeon list that is already there before filling it, so that parsing
        // twice does not add duplicates. A continent whose list is null is skipped here, but
        // adding a dungeon to that continent below would then throw.
        for (int i = 0; i < _continentList.Count; i++)
        {
            if (_continentList[i].StoryDungeonList != null)
            {
                _continentList[i].StoryDungeonList.Clear();
            }
        }
        // This is a separate flat list of the same dungeon objects. The difficulty, reward and
        // obstacle tables below find their dungeon here without going through the continents.
        List<StoryDungeon> _storyDungeonList = new List<StoryDungeon>();
        // Every dungeon goes into both its continent's list and the flat list as the same object,
        // so a difficulty added through one is seen through the other.
        for(int i=0;i<gameData.storyDungeons.Length;i++)
        {
            int nContinentId = gameData.storyDungeons[i].continentId;
            // The continent lookup has no null check; a dungeon naming an unknown continent throws
            // at the Add below.
            Continent continent = config.ContinentList.Find(a=>a.ContinentId == nContinentId);
            StoryDungeon _storyDungeon = new StoryDungeon(gameData.storyDungeons[i].storyDungeonId,
                nContinentId,
                gameData.storyDungeons[i].name,
                gameData.storyDungeons[i].nameKey,
                gameData.storyDungeons[i].requiredMainQuestId,
                gameData.storyDungeons[i].sceneName,
                gameData.storyDungeons[i].startXPosition,
                gameData.storyDungeons[i].startYPosition,
                gameData.storyDungeons[i].startZPosition,
                gameData.storyDungeons[i].locationId,
                gameData.storyDungeons[i].rewardPick2UnOwnDia,
                gameData.storyDungeons[i].rewardPick3UnOwnDia,
                gameData.storyDungeons[i].rewardPick4UnOwnDia,
                gameData.storyDungeons[i].rewardPickAllUnOwnDia
                );
            continent.StoryDungeonList.Add(_storyDungeon);
            _storyDungeonList.Add(_storyDungeon);
        }

        // StoryDungeonClearGradeList - clearGrade별 최종 보상 계수 정의
        config.StoryDungeonClearGradeList = new List<StoryDungeonClearGrade>();
        for (int i = 0; i < gameData.storyDungeonClearGrades.Length; i++)
        {
        	// Clear grades form a flat list keyed by grade id, each with a play time limit and
        	// gold and experience reward rates.
        	config.StoryDungeonClearGradeList.Add(new StoryDungeonClearGrade(
        	        gameData.storyDungeonClearGrades[i].storyDungeonClearGradeId,
        	        gameData.storyDungeonClearGrades[i].playTimeLimit,
        	        gameData.storyDungeonClearGrades[i].goldRewardRate,
        	        gameData.storyDungeonClearGrades[i].expRewardRate
        	    ));
        }

        // StoryDungeonDifficultyList - 던전의 각 난이도 별 정보(권장 전투력, 골드/경험치 보상, 등장할 몬스터 종류)
        for (int i = 0; i < gameData.storyDungeonDifficulties.Length; i++)
        {
            int nStoryDungeonId = gameData.storyDungeonDifficulties[i].storyDungeonId;
            // Difficulties search the flat local list, which holds only dungeons built in this
            // parse.
            StoryDungeon storyDungeon = _storyDungeonList.Find(a => a.StoryDungeonId == nStoryDungeonId);
            storyDungeon.StoryDungeonDifficultyList.Add(new StoryDungeonDifficulty
            (
                nStoryDungeonId,
                gameData.storyDungeonDifficulties[i].difficulty,
                gameData.storyDungeonDifficulties[i].recommandPower,
                gameData.storyDungeonDifficulties[i].ownGold,
                gameData.storyDungeonDifficulties[i].exp,
                gameData.storyDungeonDifficulties[i].monsterId
            ));
        }

        // storyDungeonAvailableReward
        for (int i = 0; i < gameData.storyDungeonAvailableRewards.Length; i++)
        {
            int nStoryDungeonId = gameData.storyDungeonAvailableRewards[i].storyDungeonId;
            int nDifficulty = gameData.storyDungeonAvailableRewards[i].difficulty;

            StoryDungeon storyDungeon = _storyDungeonList.Find(a => a.StoryDungeonId == nStoryDungeonId);
            // A story dungeon reward is matched on both dungeon and difficulty. The difficulty
            // must already be in that dungeon's list.
            StoryDungeonDifficulty storyDungeonDifficulty = storyDungeon.StoryDungeonDifficultyList.Find(a => a.Difficulty == nDifficulty);
            storyDungeonDifficulty.StoryDungeonAvailableRewardList.Add(new StoryDungeonAvailableReward
            (
                nStoryDungeonId,
                nDifficulty,
                gameData.storyDungeonAvailableRewards[i].rewardNo,
                gameData.storyDungeonAvailableRewards[i].itemId
            ));
        }

        // storyDungeonObstacleList
        for (int i = 0; i < gameData.storyDungeonObstacles.Length; i++)
        {
            int nStoryDungeonId = gameData.storyDungeonObstacles[i].storyDungeonId;
            // Obstacles find their dungeon in the same flat list; an unknown dungeon id throws.
            StoryDungeon storyDungeon = _storyDungeonList.Find(a => a.StoryDungeonId == nStoryDungeonId);
            storyDungeon.StoryDungeonObstacleList.Add(new StoryDungeonObstacle
            (
                nStoryDungeonId,
                gameData.storyDungeonObstacles[i].obstacleId
            ));

        }

        // expDungeonList
        config.ExpDungeonList = new List<ExpDungeon>();

        for (int i = 0; i < gameData.expDungeons.Length; i++ )
        {
            // ExpDungeonList was created on config before this loop, so the difficulty loop can
            // search it.
            config.ExpDungeonList.Add(new ExpDungeon(
                gameData.expDungeons[i].expDungeonId,
                gameData.expDungeons[i].requiredMainQuestId,
                gameData.expDungeons[i].enterCount,
                gameData.expDungeons[i].waveCount,
                gameData.expDungeons[i].limitTime,
                gameData.expDungeons[i].startXPosition,
                gameData.expDungeons[i].startYPosition,
                gameData.expDungeons[i].startZPosition,
                gameData.expDungeons[i].rewardDuration,
                gameData.expDungeons[i].startDelayTime,
                gameData.expDungeons[i].locationId,
                gameData.expDungeons[i].rewardPick2UnOwnDia,
                gameData.expDungeons[i].rewardPick3UnOwnDia,
                gameData.expDungeons[i].rewardPick4UnOwnDia,
                gameData.expDungeons[i].rewardPickAllUnOwnDia
            ));
        }

        // expDungeonDifficultyList
        for (int i = 0; i < gameData.expDungeonDifficulties.Length; i++)
        {
            int nExpDungeonId = gameData.expDungeonDifficulties[i].expDungeonId;
            // An exp dungeon difficulty for an unknown dungeon id throws at the Add below.
            ExpDungeon expDungeon = config.ExpDungeonList.Find(a => a.ExpDungeonId == nExpDungeonId);
            expDungeon.ExpDungeonDifficultyList.Add(new ExpDungeonDifficulty(nExpDungeonId,
            gameData.expDungeonDifficulties[i].tradition,
            gameData.expDungeonDifficulties[i].exp,
            gameData.expDungeonDifficulties[i].recommandPower));
        }

        // expDungeonAvailableRewardList
        for (int i = 0; i < gameData.expDungeonAvailableRewards.Length; i++)
        {
            int nExpDungeonId = gameData.expDungeonAvailableRewards[i].expDungeonId;
            ExpDungeon expDungeon = config.ExpDungeonList.Find(a => a.ExpDungeonId == nExpDungeonId);
            int nTradition = gameData.expDungeonAvailableRewards[i].tradition;
            // A difficulty here is identified by its tradition. The reward row's tradition must
            // match a difficulty added in the loop above.
            ExpDungeonDifficulty expDungeonDifficulty = expDungeon.ExpDungeonDifficultyList.Find(a => a.Tradition == nTradition);
            expDungeonDifficulty.ExpDungeonAvailableRewardList.Add(new ExpDungeonAvailableReward(
                nExpDungeonId,
                nTradition,
                gameData.expDungeonAvailableRewards[i].rewardNo,
                gameData.expDungeonAvailableRewards[i].itemId
            ));
        }

        // expDungeonClearGradeList
        config.ExpDungeonClearGradeList = new List<ExpDungeonClearGrade>();

        for(int i=0;i<gameData.expDungeonClearGrades.Length;i++)
        {
            // Exp dungeon clear grades carry only an experience rate, not a gold rate.
            config.ExpDungeonClearGradeList.Add(new ExpDungeonClearGrade(
                gameData.expDungeonClearGrades[i].expDungeonClearGradeId,
                gameData.expDungeonClearGrades[i].playTimeLimit,
                gameData.expDungeonClearGrades[i].expRewardRate
            ));
        }

        // goldDungeonList
        config.GoldDungeonList = new List<GoldDungeon>();
        for(int i=0;i<gameData.goldDungeons.Length;i++)
        {
            // Gold dungeons hold start, spawn and target positions with their radii, all copied as
            // sent.
            config.GoldDungeonList.Add(new GoldDungeon(
                gameData.goldDungeons[i].goldDungeonId,
                gameData.goldDungeons[i].requiredMainQuestId,
                gameData.goldDungeons[i].enterCount,
                gameData.goldDungeons[i].waveCount,
                gameData.goldDungeons[i].limitTime,
                gameData.goldDungeons[i].spawnInterval,
                gameData.goldDungeons[i].startXPosition,
                gameData.goldDungeons[i].startYPosition,
                gameData.goldDungeons[i].startZPosition,
                gameData.goldDungeons[i].rewardDuration,
                gameData.goldDungeons[i].startDelayTime,
                gameData.goldDungeons[i].locationId,
                gameData.goldDungeons[i].waveInterval,
                gameData.goldDungeons[i].startRadius,
                gameData.goldDungeons[i].spawnXPosition,
                gameData.goldDungeons[i].spawnYPosition,
                gameData.goldDungeons[i].spawnZPosition,
                gameData.goldDungeons[i].spawnRadius,
                gameData.goldDungeons[i].targetXPosition,
                gameData.goldDungeons[i].targetYPosition,
                gameData.goldDungeons[i].targetZPosition,
                gameData.goldDungeons[i].targetRadius
            ));
        }

        // goldDungeonDifficultyList
        for(int i=0;i<gameData.goldDungeonDifficulties.Length;i++)
        {
            int nGoldDungeonId = gameData.goldDungeonDifficulties[i].goldDungeonId;
            // Gold dungeon difficulties are keyed by tradition and hold only a recommended power.
            GoldDungeon goldDungeon = config.GoldDungeonList.Find(a => a.GoldDungeonId == nGoldDungeonId);
            goldDungeon.GoldDungeonDifficultyList.Add(new GoldDungeonDifficulty(
                nGoldDungeonId,
                gameData.goldDungeonDifficulties[i].tradition,
                gameData.goldDungeonDifficulties[i].recommandPower
            ));
        }

        // goldDungeonAvailableRewardList
        for(int i=0;i<gameData.goldDungeonAvailableRewards.Length;i++)
        {
            int nGoldDungeonId = gameData.goldDungeonAvailableRewards[i].goldDungeonId;
            GoldDungeon goldDungeon = config.GoldDungeonList.Find(a => a.GoldDungeonId == nGoldDungeonId);
            int nTradition = gameData.goldDungeonAvailableRewards[i].tradition;
            // A reward row whose tradition is not among this dungeon's difficulties throws at the
            // Add below.
            GoldDungeonDifficulty goldDungeonDifficulty = goldDungeon.GoldDungeonDifficultyList.Find(a => a.Tradition == nTradition);
            goldDungeonDifficulty.GoldDungeonAvailableRewardList.Add(new GoldDungeonAvailableReward(
                nGoldDungeonId,
                nTradition,
                gameData.goldDungeonAvailableRewards[i].rewardNo,
                gameData.goldDungeonAvailableRewards[i].itemId
             ));
        }

        // ankouTomb
        WPDAnkouTomb ankouTomb = gameData.ankouTomb;
        // The ankou tomb object is always replaced; its difficulty, reward and schedule lists are
        // filled in the loops that follow.
        config.AnkouTomb = new AnkouTomb(
            ankouTomb.requiredMainQuestId,
            ankouTomb.enterCount,
            ankouTomb.waveCount,
            ankouTomb.sceneName,
            ankouTomb.startDelayTime,
            ankouTomb.limitTime,
            ankouTomb.rewardDuration,
            ankouTomb.maxMemberCount,
            ankouTomb.startXPosition,
            ankouTomb.startYPosition,
            ankouTomb.startZPosition,
            ankouTomb.startRadius,
            ankouTomb.spawnXPosition,
            ankouTomb.spawnYPosition,
            ankouTomb.spawnZPosition,
            ankouTomb.spawnRadius,
            ankouTomb.bossTargetingInterval,
            ankouTomb.monsterPoint,
            ankouTomb.bossPoint,
            ankouTomb.exp2xUnOwnDia,
            ankouTomb.exp3xUnOwnDia,
            ankouTomb.locationId,
            ankouTomb.teleportConsumeFp,
            ankouTomb.requiredMountTier
        );

        // ankouTombDifficultyList
        for(int i=0;i<gameData.ankouTombDifficulties.Length;i++)
        {
            // Difficulties and rewards are two flat lists both keyed by tradition; rewards are not
            // attached to difficulties, so readers match them by tradition.
            config.AnkouTomb.AnkouTombDifficultyList.Add(new AnkouTombDifficulty(
                gameData.ankouTombDifficulties[i].tradition,
                gameData.ankouTombDifficulties[i].recommendPower,
                gameData.ankouTombDifficulties[i].exp,
                gameData.ankouTombDifficulties[i].ownGold
            ));
        }

        // ankouTombAvailableRewardList
        for(int i=0;i<gameData.ankouTombAvailableRewards.Length;i++)
        {
            config.AnkouTomb.AnkouTombAvailableRewardList.Add(new AnkouTombAvailableReward(
                gameData.ankouTombAvailableRewards[i].tradition,
                gameData.ankouTombAvailableRewards[i].rewardNo,
                gameData.ankouTombAvailableRewards[i].itemId
            ));
        }

        // ankouTombOpenScheduleList
        for(int i=0;i<gameData.ankouTombOpenSchedules.Length;i++)
        {
            // Open schedules keep their open time as received.
            config.AnkouTomb.OpenScheduleList.Add(new OpenSchedule(
                gameData.ankouTombOpenSchedules[i].scheduleId,
                gameData.ankouTombOpenSchedules[i].openTime
            ));
        }

        // bossAnnihilation
        WPDBossAnnihilation bossAnnihilation = gameData.bossAnnihilation;
        // Boss annihilation is always replaced, with its difficulty, reward and schedule lists
        // filled right after.
        config.BossAnnihilation = new BossAnnihilation(
            bossAnnihilation.requiredMainQuestId,
            bossAnnihilation.sceneName,
            bossAnnihilation.startDelayTime,
            bossAnnihilation.limitTime,
            bossAnnihilation.rewardDuration,
            bossAnnihilation.maxMemberCount,
            bossAnnihilation.startXPosition,
            bossAnnihilation.startYPosition,
            bossAnnihilation.startZPosition,
            bossAnnihilation.startRadius,
            bossAnnihilation.spawnXPosition,
            bossAnnihilation.spawnYPosition,
            bossAnnihilation.spawnZPosition,
            bossAnnihilation.spawnRadius,
            bossAnnihilation.bossTargetingInterval,
            bossAnnihilation.locationId,
            bossAnnihilation.teleportConsumeFp,
            bossAnnihilation.maxPlayCount,
            bossAnnihilation.requiredMountTier
        );

        // bossAnnihilationDifficultyList
        for(int i=0;i<gameData.bossAnnihilationDifficulties.Length;i++)
        {
            // Boss annihilation difficulties hold only a tradition and a recommended power.
            config.BossAnnihilation.BossAnnihilationDifficultyList.Add(new BossAnnihilationDifficulty(
                gameData.bossAnnihilationDifficulties[i].tradition,
                gameData.bossAnnihilationDifficulties[i].recommendPower
            ));
        }

        // bossAnnihilationAvailableRewardList
        for(int i=0;i<gameData.bossAnnihilationAvailableRewards.Length;i++)
        {
            config.BossAnnihilation.BossAnnihilationAvailableRewardList.Add(new BossAnnihilationAvailableReward(
                gameData.bossAnnihilationAvailableRewards[i].tradition,
                gameData.bossAnnihilationAvailableRewards[i].rewardNo,
                gameData.bossAnnihilationAvailableRewards[i].itemId
            ));
        }

        // bossAnnihilationOpenScheduleList
        for(int i=0;i<gameData.bossAnnihilationOpenSchedules.Length;i++)
        {
            config.BossAnnihilation.OpenScheduleList.Add(new OpenSchedule(
                gameData.bossAnnihilationOpenSchedules[i].scheduleId,
                gameData.bossAnnihilationOpenSchedules[i].openTime
            ));
        }

        // tradeShip
        WPDTradeShip tradeShip = gameData.tradeShip;
        // The trade ship is always replaced; its difficulty, reward, obstacle, step, schedule and
        // object lists follow.
        config.TradeShip = new TradeShip(
            tradeShip.requiredMainQuestId,
            tradeShip.enterCount,
            tradeShip.sceneName,
            tradeShip.startDelayTime,
            tradeShip.limitTime,
            tradeShip.rewardDuration,
            tradeShip.maxMemberCount,
            tradeShip.startXPosition,
            tradeShip.startYPosition,
            tradeShip.startZPosition,
            tradeShip.startRadius,
            tradeShip.objectPoint,
            tradeShip.exp2xUnOwnDia,
            tradeShip.exp3xUnOwnDia,
            tradeShip.locationId,
            tradeShip.teleportConsumeFp,
            tradeShip.requiredMountTier,
            tradeShip.pkEnabled
        );

        // tradeShipDifficultyList
        for(int i=0;i<gameData.tradeShipDifficulties.Length;i++)
        {
            config.TradeShip.TradeShipDifficultyList.Add(new TradeShipDifficulty(
                gameData.tradeShipDifficulties[i].tradition,
                gameData.tradeShipDifficulties[i].recommendPower,
                gameData.tradeShipDifficulties[i].exp,
                gameData.tradeShipDifficulties[i].ownGold
            ));
        }

        // tradeShipAvailableRewardList
        for(int i=0;i<gameData.tradeShipAvailableRewards.Length;i++)
        {
            config.TradeShip.TradeShipAvailableRewardList.Add(new TradeShipAvailableReward(
                gameData.tradeShipAvailableRewards[i].tradition,
                gameData.tradeShipAvailableRewards[i].rewardNo,
                gameData.tradeShipAvailableRewards[i].itemId
            ));
        }

        // tradeShipObstacleList
        for(int i=0;i<gameData.tradeShipObstacles.Length;i++)
        {
            // Obstacles hold a position per obstacle id; steps and objects below refer to them
            // only by id.
            config.TradeShip.TradeShipObstacleList.Add(new TradeShipObstacle(
                gameData.tradeShipObstacles[i].obstacleId,
                gameData.tradeShipObstacles[i].xPosition,
                gameData.tradeShipObstacles[i].yPosition,
                gameData.tradeShipObstacles[i].zPosition
            ));
        }

        // tradeShipStepList
        for(int i=0;i<gameData.tradeShipSteps.Length;i++)
        {
            // Each step names the monster count it needs and the obstacle it uses, by number.
            config.TradeShip.TradeShipStepList.Add(new TradeShipStep(
                gameData.tradeShipSteps[i].stepId,
                gameData.tradeShipSteps[i].requiredMonsterCount,
                gameData.tradeShipSteps[i].obstacleId
            ));
        }

        // tradeShipOpenScheduleList
        for(int i=0;i<gameData.tradeShipOpenSchedules.Length;i++)
        {
            config.TradeShip.OpenScheduleList.Add(new OpenSchedule(
                gameData.tradeShipOpenSchedules[i].scheduleId,
                gameData.tradeShipOpenSchedules[i].openTime
            ));
        }

        // tradeShipObjectList
        for(int i=0;i<gameData.tradeShipObjects.Length;i++)
        {
            // Objects are keyed by tradition and object id and name their monster and step by
            // number only.
            config.TradeShip.TradeShipObjectList.Add(new TradeShipObject(
                gameData.tradeShipObjects[i].tradition,
                gameData.tradeShipObjects[i].objectId,
                gameData.tradeShipObjects[i].monsterId,
                gameData.tradeShipObjects[i].xPosition,
                gameData.tradeShipObjects[i].yPosition,
                gameData.tradeShipObjects[i].zPosition,
                gameData.tradeShipObjects[i].stepId,
                gameData.tradeShipObjects[i].hitMessageDisplayable,
                gameData.tradeShipObjects[i].hitMessageDisplayInterval
            ));
        }

        // InAppProductList
        config.InAppProductList = new List<InAppProduct>();
        for(int i=0;i<gameData.inAppProducts.Length;i++)
        {
            // InAppProductList is created on config before this loop, so the price loop can search
            // it.
            config.InAppProductList.Add(new InAppProduct(
               gameData.inAppProducts[i].inAppProductId,
               gameData.inAppProducts[i].inAppProductKey,
               gameData.inAppProducts[i].price,
               gameData.inAppProducts[i].unOwnDia,
               gameData.inAppProducts[i].isAvailableFirstPurchase,
               gameData.inAppProducts[i].firstPurchaseOwnDia,
               gameData.inAppProducts[i].firstPurchaseDiscountRate
            ));
        }

        for(int i=0;i<gameData.inAppProductPrices.Length;i++)
        {
            int nInAppProductId = gameData.inAppProductPrices[i].inAppProductId;
            // The delegate form matches the same way as the lambdas used elsewhere.
            InAppProduct inAppProduct = config.InAppProductList.Find(delegate (InAppProduct a){
                return a.InAppProductId == nInAppProductId;
            });
            // A price row for an unknown product id throws here, because this lookup has no null
            // check, unlike the event sections below.
            inAppProduct.InAppProductPriceList.Add(new InAppProductPrice(
               nInAppProductId,
               gameData.inAppProductPrices[i].storeType,
               gameData.inAppProductPrices[i].priceString
            ));
        }

        // LevelUpMasterEvent
        WPDLevelUpMasterEvent levelUpMasterEvent = gameData.levelUpMasterEvent;
        // Events are optional. When one is null, its entries and rankings are skipped and the
        // previous config value stays. Child rows whose parent id has no match are skipped rather
        // than throwing.
        if(levelUpMasterEvent != null)
        {
            // The event's child arrays are read only inside this branch, so they may be null when
            // the event itself is absent.
            config.LevelUpMasterEvent = new LevelUpMasterEvent(
                levelUpMasterEvent.name,
                levelUpMasterEvent.nameKey,
                levelUpMasterEvent.description,
                levelUpMasterEvent.descriptionKey,
                levelUpMasterEvent.startTime,
                levelUpMasterEvent.endTime,
                levelUpMasterEvent.rewardStartTime,
                levelUpMasterEvent.rewardEndTime
            );

            // LevelUpMasterEventEntry
            for(int i=0;i<gameData.levelUpMasterEventEntries.Length;i++)
            {
                // Entries are added to the new event object in server order.
                config.LevelUpMasterEvent.LevelUpMasterEventEntryList.Add(new LevelUpMasterEventEntry(
                    gameData.levelUpMasterEventEntries[i].entryId,
                    gameData.levelUpMasterEventEntries[i].requiredHeroLevel,
                    gameData.levelUpMasterEventEntries[i].limitCount
                ));
            }

            // LevelUpMasterEventEntryReward
            for(int i=0;i<gameData.levelUpMasterEventEntryRewards.Length;i++)
            {
                int nEntryId = gameData.levelUpMasterEventEntryRewards[i].entryId;
                LevelUpMasterEventEntry levelUpMasterEventEntry
                    = config.LevelUpMasterEvent.LevelUpMasterEventEntryList.Find(a => a.EntryId == nEntryId);
                if(levelUpMasterEventEntry != null)
                {
                    levelUpMasterEventEntry.LevelUpMasterEventEntryRewardList.Add(new LevelUpMasterEventEntryReward(
                        nEntryId,
                        gameData.levelUpMasterEventEntryRewards[i].rewardNo,
                        gameData.levelUpMasterEventEntryRewards[i].itemId,
                        gameData.levelUpMasterEventEntryRewards[i].count
                    ));
                }
            }
        }

        // BossSlayerEvent
        WPDBossSlayerEvent bossSlayerEvent = gameData.bossSlayerEvent;
        if(bossSlayerEvent != null)
        {
            // The boss slayer event is replaced only when present, and its rankings and rewards
            // are read only then.
            config.BossSlayerEvent = new BossSlayerEvent(
                bossSlayerEvent.name,
                bossSlayerEvent.nameKey,
                bossSlayerEvent.description,
                bossSlayerEvent.descriptionKey,
                bossSlayerEvent.startTime,
                bossSlayerEvent.endTime,
                bossSlayerEvent.rewardStartTime,
                bossSlayerEvent.rewardEndTime
            );

            // BossSlayerEventRanking
            for(int i=0;i<gameData.bossSlayerEventRankings.Length;i++)
            {
                // Rankings pair a rank with the minimum kill count it needs.
                config.BossSlayerEvent.BossSlayerEventRankingList.Add(new BossSlayerEventRanking(
                    gameData.bossSlayerEventRankings[i].ranking,
                    gameData.bossSlayerEventRankings[i].minKillCount
                ));
            }

            // BossSlayerEventRankingReward
            for(int i=0;i<gameData.bossSlayerEventRankingRewards.Length;i++)
            {
                int nRanking = gameData.bossSlayerEventRankingRewards[i].ranking;
                BossSlayerEventRanking bossSlayerEventRanking
                    = config.BossSlayerEvent.BossSlayerEventRankingList.Find(a => a.Ranking == nRanking);
                if(bossSlayerEventRanking != null)
                {
                    bossSlayerEventRanking.BossSlayerEventRankingRewardList.Add(new BossSlayerEventRankingReward(
                        nRanking,
                        gameData.bossSlayerEventRankingRewards[i].rewardNo,
                        gameData.bossSlayerEventRankingRewards[i].itemId,
                        gameData.bossSlayerEventRankingRewards[i].count
                    ));
                }

            }
        }

        // ChargeMasterEvent
        WPDChargeMasterEvent chargeMasterEvent = gameData.chargeMasterEvent;
        if(chargeMasterEvent != null)
        {
            config.ChargeMasterEvent = new ChargeMasterEvent(
                chargeMasterEvent.name,
                chargeMasterEvent.nameKey,
                chargeMasterEvent.description,
                chargeMasterEvent.descriptionKey,
                chargeMasterEvent.startTime,
                chargeMasterEvent.endTime,
                chargeMasterEvent.rewardStartTime,
                chargeMasterEvent.rewardEndTime
            );

            // ChargeMasterEventRanking
            for(int i=0;i<gameData.chargeMasterEventRankings.Length;i++)
            {
                // Charge master rankings pair a rank with the minimum diamonds charged.
                config.ChargeMasterEvent.ChargeMasterEventRankingList.Add(new ChargeMasterEventRanking(
                    gameData.chargeMasterEventRankings[i].ranking,
                    gameData.chargeMasterEventRankings[i].minChargeUnOwnDia
                ));
            }

            // ChargeMasterEventRankingReward
            for(int i=0;i<gameData.chargeMasterEventRankingRewards.Length;i++)
            {
                int nRanking = gameData.chargeMasterEventRankingRewards[i].ranking;
                ChargeMasterEventRanking chargeMasterEventRanking
                    = config.ChargeMasterEvent.ChargeMasterEventRankingList.Find(a => a.Ranking == nRanking);
                if(chargeMasterEventRanking != null)
                {
                    chargeMasterEventRanking.ChargeMasterEventRankingRewardList.Add(new ChargeMasterEventRankingReward(
                        nRanking,
                        gameData.chargeMasterEventRankingRewards[i].rewardNo,
                        gameData.chargeMasterEventRankingRewards[i].itemId,
                        gameData.chargeMasterEventRankingRewards[i].count
                    ));
                }
            }
        }

        // ConsumeMasterEvent
        WPDConsumeMasterEvent consumeMasterEvent = gameData.consumeMasterEvent;
        if(consumeMasterEvent != null)
        {
            config.ConsumeMasterEvent = new ConsumeMasterEvent(
                consumeMasterEvent.name,
                consumeMasterEvent.nameKey,
                consumeMasterEvent.description,
                consumeMasterEvent.descriptionKey,
                consumeMasterEvent.startTime,
                consumeMasterEvent.endTime,
                consumeMasterEvent.rewardStartTime,
                consumeMasterEvent.rewardEndTime
            );

            // ConsumeMasterEventRanking
            for(int i=0;i<gameData.consumeMasterEventRankings.Length;i++)
            {
                // Consume master rankings pair a rank with the minimum diamonds consumed.
                config.ConsumeMasterEvent.ConsumeMasterEventRankingList.Add(new ConsumeMasterEventRanking(
                    gameData.consumeMasterEventRankings[i].ranking,
                    gameData.consumeMasterEventRankings[i].minConsumeUnOwnDia
                ));
            }

            // ConsumeMasterEventRankingReward
            for(int i=0;i<gameData.consumeMasterEventRankingRewards.Length;i++)
            {
                int nRanking = gameData.consumeMasterEventRankingRewards[i].ranking;
                ConsumeMasterEventRanking consumeMasterEventRanking
                    = config.ConsumeMasterEvent.ConsumeMasterEventRankingList.Find(a => a.Ranking == nRanking);
                if(consumeMasterEventRanking != null)
                {
                    consumeMasterEventRanking.ConsumeMasterEventRankingRewardList.Add(new ConsumeMasterEventRankingReward(
                        nRanking,
                        gameData.consumeMasterEventRankingRewards[i].rewardNo,
                        gameData.consumeMasterEventRankingRewards[i].itemId,
                        gameData.consumeMasterEventRankingRewards[i].count
                    ));
                }
            }
        }

        // SuperCashbackEvent
        WPDSuperCashbackEvent superCashbackEvent = gameData.superCashbackEvent;
        if(superCashbackEvent != null)
        {
            // The super cashback event has no start or end time here, only names and descriptions.
            config.SuperCashbackEvent = new SuperCashbackEvent(
                superCashbackEvent.name,
                superCashbackEvent.nameKey,
                superCashbackEvent.description,
                superCashbackEvent.descriptionKey
            );

            // SuperCashbackEventRanking
            for(int i=0;i<gameData.superCashbackEventRankings.Length;i++)
            {
                config.SuperCashbackEvent.SuperCashbackEventRankingList.Add(new SuperCashbackEventRanking(
                    gameData.superCashbackEventRankings[i].ranking,
                    gameData.superCashbackEventRankings[i].cashbackRate
                ));
            }

            // SuperCashbackEventEntry
            for(int i=0;i<gameData.superCashbackEventEntries.Length;i++)
            {
                // Cashback entries keep their event date as received.
                config.SuperCashbackEvent.SuperCashbackEventEntryList.Add(new SuperCashbackEventEntry(
                    gameData.superCashbackEventEntries[i].entryId,
                    gameData.superCashbackEventEntries[i].eventDate
                ));
            }
        }

        // ContinuationChargeEntryList
        config.ContinuationChargeEntryList = new List<ContinuationChargeEntry>();
        for(int i=0;i<gameData.continuationChargeEntries.Length;i++)
        {
            // These charge tables sit outside any event null check, so their lists are always
            // rebuilt and only unmatched reward rows are dropped.
            config.ContinuationChargeEntryList.Add(new ContinuationChargeEntry(
                gameData.continuationChargeEntries[i].entryId,
                gameData.continuationChargeEntries[i].dayCount
            ));
        }

        // ContinuationChargeEntryRewardList
        for(int i=0;i<gameData.continuationChargeEntryRewards.Length;i++)
        {
            int nEntryId = gameData.continuationChargeEntryRewards[i].entryId;
            ContinuationChargeEntry continuationChargeEntry
                = config.ContinuationChargeEntryList.Find(a => a.EntryId == nEntryId);
            if(continuationChargeEntry != null)
            {
                // Rewards for one entry keep server order.
                continuationChargeEntry.ContinuationChargeEntryRewardList.Add(new ContinuationChargeEntryReward(
                    nEntryId,
                    gameData.continuationChargeEntryRewards[i].rewardNo,
                    gameData.continuationChargeEntryRewards[i].itemId,
                    gameData.continuationChargeEntryRewards[i].count
                ));
            }
        }

        // DailyChargeEntryList
        config.DailyChargeEntryList = new List<DailyChargeEntry>();
        for(int i=0;i<gameData.dailyChargeEntries.Length;i++)
        {
            // Daily charge entries pair an entry id with the diamond amount to charge.
            config.DailyChargeEntryList.Add(new DailyChargeEntry(
                gameData.dailyChargeEntries[i].entryId,
                gameData.dailyChargeEntries[i].chargeDia
            ));
        }

        // DailyChargeEntryRewardList
        for(int i=0;i<gameData.dailyChargeEntryRewards.Length;i++)
        {
            int nEntryId = gameData.dailyChargeEntryRewards[i].entryId;
            DailyChargeEntry dailyChargeEntry
                = config.DailyChargeEntryList.Find(a => a.EntryId == nEntryId);
            if(dailyChargeEntry != null)
            {
                dailyChargeEntry.DailyChargeEntryRewardList.Add(new DailyChargeEntryReward(
                    nEntryId,
                    gameData.dailyChargeEntryRewards[i].rewardNo,
                    gameData.dailyChargeEntryRewards[i].itemId,
                    gameData.dailyChargeEntryRewards[i].count
                ));
            }
        }

        // AccumulateChargeEntryList
        config.AccumulateChargeEntryList = new List<AccumulateChargeEntry>();
        for(int i=0;i<gameData.accumulateChargeEntries.Length;i++)
        {
            // Accumulate charge entries pair an entry id with a cumulative diamond amount.
            config.AccumulateChargeEntryList.Add(new AccumulateChargeEntry(
                gameData.accumulateChargeEntries[i].entryId,
                gameData.accumulateChargeEntries[i].chargeDia
            ));
        }

        // AccumulateChargeEntryRewardList
        for(int i=0;i<gameData.accumulateChargeEntryRewards.Length;i++)
        {
            int nEntryId = gameData.accumulateChargeEntryRewards[i].entryId;
            AccumulateChargeEntry accumulateChargeEntry
                = config.AccumulateChargeEntryList.Find(a => a.EntryId == nEntryId);
            if(accumulateChargeEntry != null)
            {
                accumulateChargeEntry.AccumulateChargeEntryRewardList.Add(new AccumulateChargeEntryReward(
                    nEntryId,
                    gameData.accumulateChargeEntryRewards[i].rewardNo,
                    gameData.accumulateChargeEntryRewards[i].itemId,
                    gameData.accumulateChargeEntryRewards[i].count
                ));
            }
        }

        // AccumulateConsumeEntryList
        config.AccumulateConsumeEntryList = new List<AccumulateConsumeEntry>();
        for(int i=0;i<gameData.accumulateConsumeEntries.Length;i++)
        {
            // Accumulate consume entries pair an entry id with a cumulative diamond amount
            // consumed.
            config.AccumulateConsumeEntryList.Add(new AccumulateConsumeEntry(
                gameData.accumulateConsumeEntries[i].entryId,
                gameData.accumulateConsumeEntries[i].consumeDia
            ));
        }

        // AccumulateConsumeEntryRewardList
        for(int i=0;i<gameData.accumulateConsumeEntryRewards.Length;i++)
        {
            int nEntryId = gameData.accumulateConsumeEntryRewards[i].entryId;
            AccumulateConsumeEntry accumulateConsumeEntry
                = config.AccumulateConsumeEntryList.Find(a => a.EntryId == nEntryId);
            if(accumulateConsumeEntry != null)
            {
                accumulateConsumeEntry.AccumulateConsumeEntryRewardList.Add(new AccumulateConsumeEntryReward(
                    nEntryId,
                    gameData.accumulateConsumeEntryRewards[i].rewardNo,
                    gameData.accumulateConsumeEntryRewards[i].itemId,
                    gameData.accumulateConsumeEntryRewards[i].count
                ));
            }
        }

        // ActualTrainingAdditionalEnterList
        for(int i=0;i<gameData.actualTrainingAdditionalEnters.Length;i++)
        {
            // This loop adds to the ActualTraining object created earlier in the method. That
            // object must be created before this point, and this section cannot be moved above it.
            config.ActualTraining.ActualTrainingAdditionalEnterList.Add(new ActualTrainingAdditionalEnter(
                gameData.actualTrainingAdditionalEnters[i].turn,
                gameData.actualTrainingAdditionalEnters[i].unOwnDia
            ));
        }

        // storyDungeonAdditionalEnterList
        config.StoryDungeonAdditionalEnterList = new List<StoryDungeonAdditionalEnter>();
        for(int i=0;i<gameData.storyDungeonAdditionalEnters.Length;i++)
        {
            // Additional enters are keyed by difficulty and turn and name the item they require.
            config.StoryDungeonAdditionalEnterList.Add(new StoryDungeonAdditionalEnter(
                gameData.storyDungeonAdditionalEnters[i].difficulty,
                gameData.storyDungeonAdditionalEnters[i].turn,
                gameData.storyDungeonAdditionalEnters[i].itemId
            ));
        }

        // helpEntryList
        config.HelpEntryList = new List<HelpEntry>();
        for(int i=0;i<gameData.helpEntries.Length;i++)
        {
            // Help entries carry both required and display limit levels and quest ids, stored as
            // sent.
            config.HelpEntryList.Add(new HelpEntry(
                gameData.helpEntries[i].entryId,
                gameData.helpEntries[i].type,
                gameData.helpEntries[i].requiredHeroLevel,
                gameData.helpEntries[i].requiredMainQuestId,
                gameData.helpEntries[i].imageName,
                gameData.helpEntries[i].title,
                gameData.helpEntries[i].titleKey,
                gameData.helpEntries[i].description,
                gameData.helpEntries[i].descriptionKey,
                gameData.helpEntries[i].displayLimitHeroLevel,
                gameData.helpEntries[i].displayLimitMainQuestId
            ));
        }

        // Day30RewardEvent
        config.Day30RewardEvent = new Day30RewardEvent();
        // The 30-day events are always replaced with new objects, even when the server sends no
        // rows.
        for(int i=0;i<gameData.day30Rewards.Length;i++)
        {
            // Day rows are added in server order and are not sorted by day.
            config.Day30RewardEvent.Day30RewardList.Add(new Day30Reward(
                gameData.day30Rewards[i].day,
                gameData.day30Rewards[i].fixedItemId,
                gameData.day30Rewards[i].fixedItemCount,
                gameData.day30Rewards[i].itemId,
                gameData.day30Rewards[i].itemCount));
        }

        // Day30DiaRewardEvent
        config.Day30DiaRewardEvent = new Day30DiaRewardEvent();
        for(int i=0;i<gameData.day30DiaRewards.Length;i++)
        {
            // Diamond rewards hold both a non-owned and an owned diamond amount per day.
            config.Day30DiaRewardEvent.Day30DiaRewardList.Add(new Day30DiaReward(
                gameData.day30DiaRewards[i].day,
                gameData.day30DiaRewards[i].unOwnDia,
                gameData.day30DiaRewards[i].ownDia));
        }

        // FirstChargeEvent
        WPDFirstChargeEvent firstChargeEvent = gameData.firstChargeEvent;
        if(firstChargeEvent != null)
        {
            config.FirstChargeEvent = new FirstChargeEvent(
                firstChargeEvent.startTime,
                firstChargeEvent.endTime
            );

            for(int i=0;i<gameData.firstChargeEventRewards.Length;i++)
            {
                // First charge rewards can name either an item or a pet, each stored with its own
                // fields.
                config.FirstChargeEvent.FirstChargeEventRewardList.Add(new FirstChargeEventReward(
                    gameData.firstChargeEventRewards[i].rewardNo,
                    gameData.firstChargeEventRewards[i].type,
                    gameData.firstChargeEventRewards[i].itemId,
                    gameData.firstChargeEventRewards[i].itemCount,
                    gameData.firstChargeEventRewards[i].petId,
                    gameData.firstChargeEventRewards[i].petInstanceId
                ));
            }
        }

        // LevelUpPackageEvent
        WPDLevelUpPackageEvent levelUpPackageEvent = gameData.levelUpPackageEvent;
        if(levelUpPackageEvent != null)
        {
            // The first level up package event is replaced only when present, and its entries are
            // read only then.
            config.LevelUpPackageEvent = new LevelUpPackageEvent(
                levelUpPackageEvent.startTime,
                levelUpPackageEvent.endTime,
				levelUpPackageEvent.rewardDay
            );

            for(int i=0;i<gameData.levelUpPackageEventEntries.Length;i++)
            {
                // Entries pair a required hero level with a money type and amount.
                config.LevelUpPackageEvent.LevelUpPackageEventEntryList.Add(new LevelUpPackageEventEntry(
                    gameData.levelUpPackageEventEntries[i].entryId,
                    gameData.levelUpPackageEventEntries[i].requiredHeroLevel,
                    gameData.levelUpPackageEventEntries[i].moneyType,
                    gameData.levelUpPackageEventEntries[i].amount
                ));
            }
        }
		
		// LevelUpPackageEvent2
        WPDLevelUpPackageEvent2 levelUpPackageEvent2 = gameData.levelUpPackageEvent2;
        if(levelUpPackageEvent2 != null)
        {
            config.LevelUpPackageEvent2 = new LevelUpPackageEvent2(
				levelUpPackageEvent2.startTime,
				levelUpPackageEvent2.endTime,
				levelUpPackageEvent2.rewardDay
            );

            // Writes the event window to the Unity log every time the data is parsed.
            Debug.Log("levelUpPackageEvent2.startTime : " + levelUpPackageEvent2.startTime);
            Debug.Log("levelUpPackageEvent2.endTime : " + levelUpPackageEvent2.endTime);
            
            for(int i=0;i<gameData.levelUpPackageEvent2Entries.Length;i++)
            {
                // Event 2 entries carry an item id and count on top of the money fields.
                config.LevelUpPackageEvent2.LevelUpPackageEvent2EntryList.Add(new LevelUpPackageEvent2Entry(
                    gameData.levelUpPackageEvent2Entries[i].entryId,
                    gameData.levelUpPackageEvent2Entries[i].requiredHeroLevel,
                    gameData.levelUpPackageEvent2Entries[i].moneyType,
                    gameData.levelUpPackageEvent2Entries[i].amount,
                    gameData.levelUpPackageEvent2Entries[i].itemId,
                    gameData.levelUpPackageEvent2Entries[i].itemCount
                ));
            }
        }
		
		// LevelUpPackageEvent3
        WPDLevelUpPackageEvent3 levelUpPackageEvent3 = gameData.levelUpPackageEvent3;
        if(levelUpPackageEvent3 != null)
        {
            config.LevelUpPackageEvent3 = new LevelUpPackageEvent3(
                levelUpPackageEvent3.startTime,
                levelUpPackageEvent3.endTime,
				levelUpPackageEvent3.rewardDay
            );

            for(int i=0;i<gameData.levelUpPackageEvent3Entries.Length;i++)
            {
                // Event 3 entries use the same four fields as the first package event.
                config.LevelUpPackageEvent3.LevelUpPackageEvent3EntryList.Add(new LevelUpPackageEvent3Entry(
                    gameData.levelUpPackageEvent3Entries[i].entryId,
                    gameData.levelUpPackageEvent3Entries[i].requiredHeroLevel,
                    gameData.levelUpPackageEvent3Entries[i].moneyType,
                    gameData.levelUpPackageEvent3Entries[i].amount
                ));
            }
        }		
		
		// DungeonKingEvent
        WPDDungeonKingEvent dungeonKingEvent = gameData.dungeonKingEvent;
        if(dungeonKingEvent != null)
        {
            config.DungeonKingEvent = new DungeonKingEvent(
                dungeonKingEvent.startTime,
                dungeonKingEvent.endTime
            );

            for(int i=0;i<gameData.dungeonKingEventEntries.Length;i++)
            {
                // Dungeon king entries pair a required clear count with an item reward.
                config.DungeonKingEvent.DungeonKingEventEntryList.Add(new DungeonKingEventEntry(
                    gameData.dungeonKingEventEntries[i].entryId,
                    gameData.dungeonKingEventEntries[i].requiredClearCount,
                    gameData.dungeonKingEventEntries[i].itemId,
                    gameData.dungeonKingEventEntries[i].itemCount
                ));
            }
        }

        // FullMoonBuffList
        Config.instance.FullMoonBuffList = new List<FullMoonBuff>();
        for(int i=0;i<gameData.fullMoonBuffs.Length;i++)
        {
            // Full moon buffs keep their color code and one attribute with its value.
            Config.instance.FullMoonBuffList.Add(new FullMoonBuff(
                gameData.fullMoonBuffs[i].buffId,
                gameData.fullMoonBuffs[i].name,
                gameData.fullMoonBuffs[i].nameKey,
                gameData.fullMoonBuffs[i].description,
                gameData.fullMoonBuffs[i].descriptionKey,
                gameData.fullMoonBuffs[i].colorCode,
                gameData.fullMoonBuffs[i].attrId,
                gameData.fullMoonBuffs[i].value
            ));
        }

        // EssenceExchangeRound
        for(int i=0;i<gameData.essenceExchangeRounds.Length;i++)
        {
            int nContinentId = gameData.essenceExchangeRounds[i].continentId;
            // Exchange rounds find their continent without a null check; an unknown continent id
            // throws at the Add below.
            Continent continent = config.ContinentList.Find(a => a.ContinentId == nContinentId);
            continent.EssenceExchangeRoundList.Add(new EssenceExchangeRound(
                nContinentId,
                gameData.essenceExchangeRounds[i].round,
                gameData.essenceExchangeRounds[i].requiredGold,
                gameData.essenceExchangeRounds[i].exp
            ));
        }

        // EssenceExchangeRoundEntry
        for(int i=0;i<gameData.essenceExchangeRoundEntries.Length;i++)
        {
            int nContinentId = gameData.essenceExchangeRoundEntries[i].continentId;
            int nRound = gameData.essenceExchangeRoundEntries[i].round;
            Continent continent = config.ContinentList.Find(a => a.ContinentId == nContinentId);
            // Exchange entries and rewards attach by the pair of continent and round. The round
            // must already be in that continent's list, or this throws.
            EssenceExchangeRound essenceExchangeRound = continent.EssenceExchangeRoundList.Find(a => a.Round == nRound);
            essenceExchangeRound.EssenceExchangeRoundEntryList.Add(new EssenceExchangeRoundEntry(
                nContinentId,
                nRound,
                gameData.essenceExchangeRoundEntries[i].monsterCharacterId,
                gameData.essenceExchangeRoundEntries[i].essenceItemId,
                gameData.essenceExchangeRoundEntries[i].essenceCount,
                gameData.essenceExchangeRoundEntries[i].itemId,
                gameData.essenceExchangeRoundEntries[i].count,
                gameData.essenceExchangeRoundEntries[i].owned,
                gameData.essenceExchangeRoundEntries[i].nameKey
            ));
        }

        // EssenceExchangeRoundRewardEntry
        for(int i=0;i<gameData.essenceExchangeRoundRewardEntries.Length;i++)
        {
            int nContinentId = gameData.essenceExchangeRoundRewardEntries[i].continentId;
            int nRound = gameData.essenceExchangeRoundRewardEntries[i].round;
            Continent continent = config.ContinentList.Find(a => a.ContinentId == nContinentId);
            // Reward entries need the round to exist already, the same as the round entries above.
            EssenceExchangeRound essenceExchangeRound = continent.EssenceExchangeRoundList.Find(a => a.Round == nRound);
            essenceExchangeRound.EssenceExchangeRoundRewardEntryList.Add(new EssenceExchangeRoundRewardEntry(
                nContinentId,
                nRound,
                gameData.essenceExchangeRoundRewardEntries[i].entryNo,
                gameData.essenceExchangeRoundRewardEntries[i].itemId,
                gameData.essenceExchangeRoundRewardEntries[i].count,
                gameData.essenceExchangeRoundRewardEntries[i].owned
            ));
        }

        // gearAttrEnchantLevelAttrList
        for(int i=0;i<gameData.gearAttrEnchantLevelAttrs.Length;i++)
        {
            int nGearId = gameData.gearAttrEnchantLevelAttrs[i].gearId;
            Gear gear = config.GearList.Find(a=>a.GearId == nGearId);
            // Unlike most of the gear lookups above, a row for an unknown gear is skipped here
            // instead of throwing.
            if(gear != null)
            {
                gear.GearAttrEnchantLevelAttrList.Add(new GearAttrEnchantLevelAttr(
                    nGearId,
                    gameData.gearAttrEnchantLevelAttrs[i].attrEnchantLevel,
                    gameData.gearAttrEnchantLevelAttrs[i].attrId,
                    gameData.gearAttrEnchantLevelAttrs[i].value
                ));
            }
        }

        //GearAttrEnchantRecipeList  
        config.GearAttrEnchantRecipeList = new List<GearAttrEnchantRecipe>();  
        for(int i=0;i<gameData.gearAttrEnchantRecipes.Length;i++)
        {
            // Attribute enchant recipes are keyed by attribute enchant level, each with a gold
            // cost and material count.
            config.GearAttrEnchantRecipeList.Add(new GearAttrEnchantRecipe(
                gameData.gearAttrEnchantRecipes[i].attrEnchantLevel,
                gameData.gearAttrEnchantRecipes[i].gold,
                gameData.gearAttrEnchantRecipes[i].materialItemCount
            ));
        }

        // GearRuneList
        config.GearRuneList = new List<GearRune>();
        for(int i=0;i<gameData.gearRunes.Length;i++)
        {
            // Runes pair a rune id with an attribute and the material item used to enchant it.
            config.GearRuneList.Add(new GearRune(
                gameData.gearRunes[i].runeId,
                gameData.gearRunes[i].attrId,
                gameData.gearRunes[i].materialItemId
            ));
        }

        // GearRuneEnchantSettingList
        config.GearRuneEnchantSettingList = new List<GearRuneEnchantSetting>();
        for(int i=0;i<gameData.gearRuneEnchantSettings.Length;i++)
        {
            // Rune enchant settings are keyed by gear, grade and rune and give the maximum value,
            // all as numbers.
            config.GearRuneEnchantSettingList.Add(new GearRuneEnchantSetting(
                gameData.gearRuneEnchantSettings[i].gearId,
                gameData.gearRuneEnchantSettings[i].grade,
                gameData.gearRuneEnchantSettings[i].runeId,
                gameData.gearRuneEnchantSettings[i].maxValue
            ));
        }

        // GearRuneEnchantRecipeList
        config.GearRuneEnchantRecipeList = new List<GearRuneEnchantRecipe>();
        for(int i=0;i<gameData.gearRuneEnchantRecipes.Length;i++)
        {
            // Rune enchant recipes are keyed by tier and grade.
            config.GearRuneEnchantRecipeList.Add(new GearRuneEnchantRecipe(
                gameData.gearRuneEnchantRecipes[i].tier,
                gameData.gearRuneEnchantRecipes[i].grade,
                gameData.gearRuneEnchantRecipes[i].gold,
                gameData.gearRuneEnchantRecipes[i].materialItemCount
            ));
        }

        // GearTypeRuneList
        config.GearTypeRuneList = new List<GearTypeRune>();
        for(int i=0;i<gameData.gearTypeRunes.Length;i++)
        {
            // Gear type runes list which rune ids each gear type accepts, one pair per row.
            config.GearTypeRuneList.Add(new GearTypeRune(
                gameData.gearTypeRunes[i].gearType,
                gameData.gearTypeRunes[i].runeId
            ));
        }

        // PetEquippedSlotExtendRecipeList
        config.PetEquippedSlotExtendRecipeList = new List<PetEquippedSlotExtendRecipe>();
        for(int i=0;i<gameData.petEquippedSlotExtendRecipes.Length;i++)
        {
            // Pet slot extend recipes hold a slot id and a diamond cost only.
            config.PetEquippedSlotExtendRecipeList.Add(new PetEquippedSlotExtendRecipe(
                gameData.petEquippedSlotExtendRecipes[i].slotId,
                gameData.petEquippedSlotExtendRecipes[i].unOwnDia
            ));
        }

        // PatternList
        config.PatternList = new List<Pattern>();
        for(int i=0;i<gameData.patterns.Length;i++)
        {
            // Patterns carry a looting range, duration and grade.
            config.PatternList.Add(new Pattern(
                gameData.patterns[i].patternId,
                gameData.patterns[i].name,
                gameData.patterns[i].nameKey,
                gameData.patterns[i].description,
                gameData.patterns[i].descriptionKey,
                gameData.patterns[i].lootingRange,
                gameData.patterns[i].duration,
                gameData.patterns[i].grade
            ));
        }

        // GearAttrEnchantLevelInheritRecipeList
        config.GearAttrEnchantLevelInheritRecipeList = new List<GearAttrEnchantLevelInheritRecipe>();
        for(int i=0;i<gameData.gearAttrEnchantLevelInheritRecipes.Length;i++)
        {
            // Attribute enchant inherit recipes mirror the enchant level inherit recipes, keyed by
            // attribute enchant level.
            config.GearAttrEnchantLevelInheritRecipeList.Add(new GearAttrEnchantLevelInheritRecipe(
                gameData.gearAttrEnchantLevelInheritRecipes[i].attrEnchantLevel,
                gameData.gearAttrEnchantLevelInheritRecipes[i].gold,
                gameData.gearAttrEnchantLevelInheritRecipes[i].goldRate,
                gameData.gearAttrEnchantLevelInheritRecipes[i].unOwnDia
            ));
        }

        // skyDungeonList
        config.SkyDungeonList = new List<SkyDungeon>();
        for(int i=0;i<gameData.skyDungeons.Length;i++)
        {
            // SkyDungeonList is created on config before the reward and obstacle loops that search
            // it.
            config.SkyDungeonList.Add(new SkyDungeon(
                gameData.skyDungeons[i].dungeonId,
                gameData.skyDungeons[i].continentId,
                gameData.skyDungeons[i].name,
                gameData.skyDungeons[i].nameKey,
                gameData.skyDungeons[i].requiredMainQuestId,
                gameData.skyDungeons[i].maxMemberCount,
                gameData.skyDungeons[i].sceneName,
                gameData.skyDungeons[i].startDelayTime,
                gameData.skyDungeons[i].limitTime,
                gameData.skyDungeons[i].rewardDuration,
                gameData.skyDungeons[i].startXPosition,
                gameData.skyDungeons[i].startYPosition,
                gameData.skyDungeons[i].startZPosition,
                gameData.skyDungeons[i].startRadius,
                gameData.skyDungeons[i].locationId,
                gameData.skyDungeons[i].requiredConsumeFp,
                gameData.skyDungeons[i].requiredMountTier,
                gameData.skyDungeons[i].rewardPick2UnOwnDia,
                gameData.skyDungeons[i].rewardPick3UnOwnDia,
                gameData.skyDungeons[i].rewardPick4UnOwnDia,
                gameData.skyDungeons[i].rewardPickAllUnOwnDia
            ));
        }

        // skyDungeonAvailableRewardList
        for(int i=0;i<gameData.skyDungeonAvailableRewards.Length;i++)
        {
            int nDungeonId = gameData.skyDungeonAvailableRewards[i].dungeonId;
            SkyDungeon skyDungeon = config.SkyDungeonList.Find(a => a.DungeonId == nDungeonId);
            // Sky dungeon rewards for an unknown dungeon id are dropped without error.
            if(skyDungeon != null)
            {
                skyDungeon.SkyDungeonAvailableRewardList.Add(new SkyDungeonAvailableReward(
                    nDungeonId,
                    gameData.skyDungeonAvailableRewards[i].rewardNo,
                    gameData.skyDungeonAvailableRewards[i].itemId
                ));
            }
        }

        // skyDungeonObstacleList
        for(int i=0;i<gameData.skyDungeonObstacles.Length;i++)
        {
            int nDungeonId = gameData.skyDungeonObstacles[i].dungeonId;
            SkyDungeon skyDungeon = config.SkyDungeonList.Find(a => a.DungeonId == nDungeonId);
            // Obstacles for an unknown sky dungeon are dropped the same way.
            if(skyDungeon != null)
            {
                skyDungeon.SkyDungeonObstacleList.Add(new SkyDungeonObstacle(
                    nDungeonId,
                    gameData.skyDungeonObstacles[i].obstacleId
                ));
            }
        }

        // skyDungeonClearGradeList
        config.SkyDungeonClearGradeList = new List<SkyDungeonClearGrade>();
        for(int i=0;i<gameData.skyDungeonClearGrades.Length;i++)
        {
            // Sky dungeon clear grades use reward factors, not the reward rates of the story
            // dungeon grades.
            config.SkyDungeonClearGradeList.Add(new SkyDungeonClearGrade(
                gameData.skyDungeonClearGrades[i].clearGradeId,
                gameData.skyDungeonClearGrades[i].playTimeLimit,
                gameData.skyDungeonClearGrades[i].goldRewardFactor,
                gameData.skyDungeonClearGrades[i].expRewardFactor
            ));
        }

        // CostumeTypeList
        config.CostumeTypeList = new List<CostumeType>();
        for(int i=0;i<gameData.costumeTypes.Length;i++)
        {
            // Costume types hold the material and disassemble item ids for each type.
            config.CostumeTypeList.Add(new CostumeType(
                gameData.costumeTypes[i].type,
                gameData.costumeTypes[i].name,
                gameData.costumeTypes[i].nameKey,
                gameData.costumeTypes[i].grade,
                gameData.costumeTypes[i].materialItemId,
                gameData.costumeTypes[i].disassembleItemId
            ));
        }

        // CostumeList
        config.CostumeList = new List<Costume>();
        for(int i=0;i<gameData.costumes.Length;i++)
        {
            // CostumeList is created on config before the level loops that search it.
            config.CostumeList.Add(new Costume(
                gameData.costumes[i].costumeId,
                gameData.costumes[i].type,
                gameData.costumes[i].name,
                gameData.costumes[i].nameKey,
                gameData.costumes[i].description,
                gameData.costumes[i].descriptionKey,
                gameData.costumes[i].heroId
            ));
        }

        // CostumeLevelList
        for(int i=0;i<gameData.costumeLevels.Length;i++)
        {
            int nCostumeId = gameData.costumeLevels[i].costumeId;
            Costume costume = config.CostumeList.Find(a => a.CostumeId == nCostumeId);
            // Level rows for an unknown costume are skipped without error.
            if(costume != null)
            {
                costume.CostumeLevelList.Add(new CostumeLevel(
                    nCostumeId,
                    gameData.costumeLevels[i].level,
                    gameData.costumeLevels[i].materialItemCount,
                    gameData.costumeLevels[i].disassembleItemCount
                ));
            }
        }

        // CostumeLevelAttrList
        for(int i=0;i<gameData.costumeLevelAttrs.Length;i++)
        {
            int nCostumeId = gameData.costumeLevelAttrs[i].costumeId;
            Costume costume = config.CostumeList.Find(a => a.CostumeId == nCostumeId);
            if(costume != null)
            {
                int nLevel = gameData.costumeLevelAttrs[i].level;
                // Costume level attributes are kept only when both the costume and its level
                // exist. Otherwise the row is dropped.
                CostumeLevel lostumeLevel = costume.CostumeLevelList.Find(a => a.Level == nLevel );
                if(lostumeLevel != null)
                {
                    lostumeLevel.CostumeLevelAttrList.Add(new CostumeLevelAttr(
                        nCostumeId,
                        nLevel,
                        gameData.costumeLevelAttrs[i].attrId,
                        gameData.costumeLevelAttrs[i].value
                    ));
                }
            }
        }

        // DeadTipLowLevelEntryList
        Config.instance.DeadTipLowLevelEntryList = new List<DeadTipLowLevelEntry>();
        for(int i=0;i<gameData.deadTipLowLevelEntries.Length;i++)
        {
            // Low level tips keep a displaySeq but are stored in server order.
            Config.instance.DeadTipLowLevelEntryList.Add(new DeadTipLowLevelEntry(
                gameData.deadTipLowLevelEntries[i].entryId,
                gameData.deadTipLowLevelEntries[i].name,
                gameData.deadTipLowLevelEntries[i].nameKey,
                gameData.deadTipLowLevelEntries[i].minLevel,
                gameData.deadTipLowLevelEntries[i].maxLevel,
                gameData.deadTipLowLevelEntries[i].requiredMenuActivationNo,
                gameData.deadTipLowLevelEntries[i].displaySeq,
                gameData.deadTipLowLevelEntries[i].repeatCount,
                gameData.deadTipLowLevelEntries[i].iconName
            ));
        }

        // DeadTipHighLevelEntryList
        Config.instance.DeadTipHighLevelEntryList = new List<DeadTipHighLevelEntry>();
        for(int i=0;i<gameData.deadTipHighLevelEntries.Length;i++)
        {
            // High level tips hold current and recommended names with their localisation keys.
            Config.instance.DeadTipHighLevelEntryList.Add(new DeadTipHighLevelEntry(
                gameData.deadTipHighLevelEntries[i].entryId,
                gameData.deadTipHighLevelEntries[i].name,
                gameData.deadTipHighLevelEntries[i].nameKey,
                gameData.deadTipHighLevelEntries[i].currentName,
                gameData.deadTipHighLevelEntries[i].currentNameKey,
                gameData.deadTipHighLevelEntries[i].recommendName,
                gameData.deadTipHighLevelEntries[i].recommendNameKey
            ));
        }

        // HeroLevelDeadTipHighLevelEntry
        Config.instance.HeroLevelDeadTipHighLevelEntryList = new List<HeroLevelDeadTipHighLevelEntry>();
        for(int i=0;i<gameData.heroLevelDeadTipHighLevelEntries.Length;i++)
        {
            // Hero level tip links map a level to a tip entry by id only.
            Config.instance.HeroLevelDeadTipHighLevelEntryList.Add(new HeroLevelDeadTipHighLevelEntry(
                gameData.heroLevelDeadTipHighLevelEntries[i].level,
                gameData.heroLevelDeadTipHighLevelEntries[i].entryId,
                gameData.heroLevelDeadTipHighLevelEntries[i].value
            ));
        }

        // PickAvailableCostumeList
        Config.instance.PickAvailableCostumeList = new List<PickAvailableCostume>();
        for(int i=0;i<gameData.pickCostumeAvailableProducts.Length;i++)
        {
            // Pickable costumes keep their sortNo, but this list is not sorted here.
            Config.instance.PickAvailableCostumeList.Add(new PickAvailableCostume(
                gameData.pickCostumeAvailableProducts[i].storeId,
                gameData.pickCostumeAvailableProducts[i].categoryId,
                gameData.pickCostumeAvailableProducts[i].itemId,
                gameData.pickCostumeAvailableProducts[i].sortNo
            ));
        }

        // EventList
        Config.instance.EventList = new List<Event>();
        for(int i=0;i<gameData.eventLists.Length;i++)
        {
            // Events are collected unsorted first and ordered by the sort below.
            Config.instance.EventList.Add(new Event(
                gameData.eventLists[i].eventId,
                gameData.eventLists[i].sortNo,
                gameData.eventLists[i].eventNameKey
            ));
        }
        // Events are sorted by SortNo in ascending order, so the smallest number comes first.
        // Events with the same SortNo can appear in any order.
        Config.instance.EventList.Sort(delegate(Event a, Event b)
        {
            // For SortNo values 3, 1 and 2 this comparator gives 1, 2, 3.
            if(a.SortNo > b.SortNo) return 1;//오름차순
            else if(a.SortNo < b.SortNo) return -1;
            return 0;
        });
        #endregion
    }
	#endregion
}
