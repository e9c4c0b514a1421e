/*
 * Turns a successful game-server reply into the player's hero and the shared tables the client
 * reads. HandleBody reads the result code and, only on zero, decodes one string into a container
 * of arrays that it works through in a fixed order. Some sections fill collections on the new
 * Character; others replace, clear or change entries on the Config.instance singleton. Parent rows
 * are always loaded before their child rows, such as gears before their sockets, stores before
 * categories and products, and task entries before their rewards. Most child rows find their
 * parent with List.Find and need it to exist.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A response type whose payload is one encoded account-hero container. HandleBody unpacks it into
/// a new Character and into tables on Config.instance, so reading this response also changes shared
/// client state. The two public properties are the only way out; both are set only when the result
/// code is zero.
/// </summary>
public class AccountHeroInfoGSResponse : GameServerResponse
{
    /// <summary>
    /// The decoded container from the last successful HandleBody. It is set before any section is
    /// read, so every loop below draws its arrays from this one object. It keeps its earlier value,
    /// null on a fresh instance, when the result code is not zero.
    /// </summary>
    private WebCommon.WPDAccountHeroInfo m_accountHeroInfo;

    /// <summary>
    /// The hero built from the decoded data. Only HandleBody sets it, through the private setter,
    /// and only on the success branch. Callers should check the result code before reading it,
    /// because on a failed reply it keeps its prior value.
    /// </summary>
    public Character Character { get; private set; }

    /// <summary>
    /// Read-only view of the decoded container. It gives callers the raw arrays, including sections
    /// this class copies from but does not keep elsewhere.
    /// </summary>
    public WebCommon.WPDAccountHeroInfo AccountHeroInfo { get { return m_accountHeroInfo; } }

    /// <summary>
    /// The base HandleBody runs before any field is read. The success branch then runs about sixty
    /// sections in order. Each section takes one array from m_accountHeroInfo and either adds
    /// objects to the Character or writes them into Config.instance. Sections that look up a parent
    /// must come after the section that creates it. Many lookups are used without a null check, so
    /// a row that names a missing parent throws NullReferenceException and stops the remaining
    /// sections from running.
    /// </summary>
    protected override void HandleBody()
    {
        // Runs first so that the inherited state read on the next lines, m_joContent and
        // m_nResult, is handled by the base class before this override uses it.
        base.HandleBody();

        // The JSON "result" property is stored in the inherited m_nResult. Callers test that field
        // to decide whether Character and AccountHeroInfo hold data from this reply.
        m_nResult = LitJsonUtil.GetIntProperty(m_joContent, "result");
        // On any non-zero code the method does nothing more. No Character is built and no Config
        // table is touched, so a failed reply leaves shared state as it was.
        if (m_nResult == 0) // 0 : Success
        {
            // The whole payload comes as one string property of the JSON body. It is not read
            // field by field from JSON.
            string accountHeroInfoValue = LitJsonUtil.GetStringProperty(m_joContent, "accountHeroInfo");

            // A new container is made on every successful call, so arrays from an earlier reply
            // are never mixed with this one.
            m_accountHeroInfo = new WebCommon.WPDAccountHeroInfo();
            // Decodes the string into the container's typed arrays. Every later section depends on
            // this call succeeding, because each one reads an array from m_accountHeroInfo and
            // reads its Length.
            m_accountHeroInfo.DeserializeFromBase64String(accountHeroInfoValue);

            // AccountHero Info.
            WebCommon.WPDAccountHero wpdAccountHero = m_accountHeroInfo.accountHero;
            // The account id goes onto the shared Config singleton before the Character is built,
            // so other code that reads Config.instance sees the id of the hero loaded here.
            Config.instance.AccountId = wpdAccountHero.accountId;
            // The hero's scalar fields are passed positionally to the Character constructor in a
            // fixed order. Adding or reordering a field here must match that constructor's
            // parameter list, and the argument types must line up too. Many arguments have the
            // same numeric type, so a swap between two of them can still compile and only shows up
            // as wrong values at run time.
            this.Character = new Character(wpdAccountHero.accountHeroId,
                                                  wpdAccountHero.heroId,
                                                  wpdAccountHero.faceId,
                                                  wpdAccountHero.name,
                                                  wpdAccountHero.level,
                                                  wpdAccountHero.exp,
                                                  wpdAccountHero.achievePoint,
                                                  wpdAccountHero.famePoint,
                                                  wpdAccountHero.tradition,
                                                  wpdAccountHero.gold,
                                                  wpdAccountHero.ownGold,
                                                  wpdAccountHero.inventorySlotCount,
                                                  wpdAccountHero.hp,
                                                  wpdAccountHero.fp,
                                                  wpdAccountHero.hpUpdateTime,
                                                  wpdAccountHero.mpUpdateTime,
                                                  wpdAccountHero.strength,
                                                  wpdAccountHero.stamina,
                                                  wpdAccountHero.agility,
                                                  wpdAccountHero.intelligence,
                                                  wpdAccountHero.maxHp,
                                                  wpdAccountHero.maxMp,
                                                  wpdAccountHero.hpRecovery,
                                                  wpdAccountHero.mpRecovery,
                                                  wpdAccountHero.physicalOffense,
                                                  wpdAccountHero.magicalOffense,
                                                  wpdAccountHero.physicalDefense,
                                                  wpdAccountHero.magicalDefense,
                                                  wpdAccountHero.accuracy,
                                                  wpdAccountHero.dodge,
                                                  wpdAccountHero.critical,
                                                  wpdAccountHero.block,
                                                  wpdAccountHero.attackSpeed,
                                                  wpdAccountHero.moveSpeed,
                                                  wpdAccountHero.statStrength,
                                                  wpdAccountHero.statStamina,
                                                  wpdAccountHero.statAgility,
                                                  wpdAccountHero.statIntelligence,
                                                  wpdAccountHero.statPoint,
                                                  wpdAccountHero.statAutoDistribution,
                                                  wpdAccountHero.magicPowder,
                                                  wpdAccountHero.fameId,
                                                  wpdAccountHero.fameTitleKey,
                                                  wpdAccountHero.achieveId,
                                                  wpdAccountHero.achieveTitleKey,
                                                  wpdAccountHero.warehouseSlotCount,
                                                  wpdAccountHero.warehouseGold,
                                                  wpdAccountHero.warehouseOwnGold,
                                                  wpdAccountHero.lastCompletedMainChapterId,
                                                  wpdAccountHero.openedContinentId,
                                                  wpdAccountHero.monsterKillCount,
                                                  wpdAccountHero.bossMonsterKillCount,
                                                  wpdAccountHero.composeSuccessCount,
                                                  wpdAccountHero.transcendSuccessCount,
                                                  wpdAccountHero.difficulty1DungeonClearCount,
                                                  wpdAccountHero.difficulty2DungeonClearCount,
                                                  wpdAccountHero.difficulty3DungeonClearCount,
                                                  wpdAccountHero.hpPotionAutoRate,
                                                  wpdAccountHero.freeItemPickTime,
                                                  wpdAccountHero.pickPoint,
                                                  wpdAccountHero.receivedCheerCount,
                                                  wpdAccountHero.isLootGearGrade1,
                                                  wpdAccountHero.isLootGearGrade2,
                                                  wpdAccountHero.isLootGearGrade3,
                                                  wpdAccountHero.isLootGearGrade4,
                                                  wpdAccountHero.isLootGearGrade5,
                                                  wpdAccountHero.isLootJewel,
                                                  wpdAccountHero.isLootPotion,
                                                  wpdAccountHero.isLootGold,
                                                  wpdAccountHero.isLootMonsterEssense,
                                                  wpdAccountHero.isLootEtc,
                                                  wpdAccountHero.partyInviteRefused,
                                                  wpdAccountHero.whisperRefused,
                                                  wpdAccountHero.tradeRequestRefused,
                                                  wpdAccountHero.dualRequestRefused,
                                                  wpdAccountHero.pushEnabled,
                                                  wpdAccountHero.trainingTimePushEnabled,
                                                  wpdAccountHero.fieldOfHonorRankingChangePushEnabled,
                                                  wpdAccountHero.receiveMailPushEnabled,
                                                  wpdAccountHero.fieldOfHonorRanking,
                                                  wpdAccountHero.currentFieldOfHonorSuccessiveVictories,
                                                  wpdAccountHero.bestFieldOfHonorSuccessiveVictories,
                                                  wpdAccountHero.fieldOfHonorRankingRewardTime,
                                                  wpdAccountHero.starEssense,
                                                  wpdAccountHero.heart,
                                                  wpdAccountHero.activatedAccountHeroPetId,
                                                  wpdAccountHero.ownDia,
                                                  wpdAccountHero.beadPowder,
                                                  wpdAccountHero.freePetPickTime,
                                                  wpdAccountHero.pkPoint,
                                                  wpdAccountHero.vipLevel,
                                                  wpdAccountHero.dia,
                                                  wpdAccountHero.totalPurchasedDia,
                                                  wpdAccountHero.petEquipSlotCount,
                                                  wpdAccountHero.beadSocketCount);

            // Equipped Gear(s) Info.
            this.Character.InventoryExtendLoginDuration = wpdAccountHero.inventoryExtendLoginDuration;
            // The two extension durations are not constructor parameters, so they are assigned as
            // properties straight after construction.
            this.Character.WarehouseExtendLoginDuration = wpdAccountHero.warehouseExtendLoginDuration;
            // The equipped list is emptied before the loop so that it holds only the rows from
            // this reply, whatever the Character constructor put into it.
            this.Character.EquippedHeroGearList.Clear();
            CharacterLevel characterLevel = Config.instance.CharacterLevelList.Find(delegate (CharacterLevel a) { return a.Level == this.Character.Level && a.CharacterId == this.Character.CharacterId; });
            // Each equipped-gear row becomes one EquippedHeroGear. The row's slotId is the equip
            // slot and a HeroGear carries the full stat block. Sockets and runes are not part of
            // these rows; the next two sections attach them by gear id.
            WebCommon.WPDEquipedGear[] wpdEquipedGears = m_accountHeroInfo.equipedGears;
            for (int i = 0; i < wpdEquipedGears.Length; i++)
            {
                int slotId = wpdEquipedGears[i].slotId;
                // The HeroGear initializer copies the base stats, the Opt* option stats, the
                // Bless* values, skill degree and attribute enchant level field for field. The
                // same block appears again for inventory, warehouse and pick-warehouse gear. A new
                // gear field needs adding to each of these copies that should carry it.
                this.Character.EquippedHeroGearList.Add( new EquippedHeroGear()
                {
                    SlotId = slotId,
                    HeroGear = new HeroGear()
                    {
                        AccountHeroGearId = wpdEquipedGears[i].accountHeroGearId,
                        GearId = wpdEquipedGears[i].gearId,
                        Grade = wpdEquipedGears[i].grade,
                        Owned = wpdEquipedGears[i].owned,
                        Identified = wpdEquipedGears[i].identified,
                        EnchantLevel = wpdEquipedGears[i].enchantLevel,
                        ElementalId = wpdEquipedGears[i].elemental,
                        ElementalLevel = wpdEquipedGears[i].elementalLevel,
                        SocketCount = wpdEquipedGears[i].socketCount,
                        Strength = wpdEquipedGears[i].strength,
                        Agility = wpdEquipedGears[i].agility,
                        Stamina = wpdEquipedGears[i].stamina,
                        Intelligence = wpdEquipedGears[i].intelligence,
                        MaxHp = wpdEquipedGears[i].maxHp,
                        MaxMp = wpdEquipedGears[i].maxMp,
                        PhysicalOffense = wpdEquipedGears[i].physicalOffense,
                        MagicalOffense = wpdEquipedGears[i].magicalOffense,
                        PhysicalDefense = wpdEquipedGears[i].physicalDefense,
                        MagicalDefense = wpdEquipedGears[i].magicalDefense,
                        Accuracy = wpdEquipedGears[i].accuracy,
                        Dodge = wpdEquipedGears[i].dodge,
                        Critical = wpdEquipedGears[i].critical,
                        Block = wpdEquipedGears[i].block,
                        AttackSpeed = wpdEquipedGears[i].attackSpeed,
                        MoveSpeed = wpdEquipedGears[i].moveSpeed,
                        PhysicalOffenseAmp = wpdEquipedGears[i].physicalOffenseAmp,
                        MagicalOffenseAmp = wpdEquipedGears[i].magicalOffenseAmp,
                        PhysicalDefenseAmp = wpdEquipedGears[i].physicalDefenseAmp,
                        MagicalDefenseAmp = wpdEquipedGears[i].magicalDefenseAmp,
                        HpAmp = wpdEquipedGears[i].hpAmp,
                        OptStrength = wpdEquipedGears[i].opt_strength,
                        OptAgility = wpdEquipedGears[i].opt_agility,
                        OptIntelligence = wpdEquipedGears[i].opt_intelligence,
                        OptStamina = wpdEquipedGears[i].opt_stamina,
                        OptMaxHp = wpdEquipedGears[i].opt_maxHp,
                        OptMaxMp = wpdEquipedGears[i].opt_maxMp,
                        OptPhysicalOffense = wpdEquipedGears[i].opt_physicalOffense,
                        OptMagicalOffense = wpdEquipedGears[i].opt_magicalOffense,
                        OptPhysicalDefense = wpdEquipedGears[i].opt_physicalDefense,
                        OptMagicalDefense = wpdEquipedGears[i].opt_magicalDefense,
                        OptAccuracy = wpdEquipedGears[i].opt_accuracy,
                        OptDodge = wpdEquipedGears[i].opt_dodge,
                        OptCritical = wpdEquipedGears[i].opt_critical,
                        OptBlock = wpdEquipedGears[i].opt_block,
                        OptAttackSpeed = wpdEquipedGears[i].opt_attackSpeed,
                        OptMoveSpeed = wpdEquipedGears[i].opt_moveSpeed,
                        OptPhysicalOffenseAmp = wpdEquipedGears[i].opt_physicalOffenseAmp,
                        OptMagicalOffenseAmp = wpdEquipedGears[i].opt_magicalOffenseAmp,
                        OptHpAmp = wpdEquipedGears[i].opt_hpAmp,
                        OptMpAmp = wpdEquipedGears[i].opt_mpAmp,
                        OptHpPerSecond = wpdEquipedGears[i].opt_hpPerSecond,
                        OptMpPerSecond = wpdEquipedGears[i].opt_mpPerSecond,
                        OptHpPerHit = wpdEquipedGears[i].opt_hpPerHit,
                        OptMpPerHit = wpdEquipedGears[i].opt_mpPerHit,
                        OptAddDamage = wpdEquipedGears[i].opt_addDamage,
                        OptDamageReduction = wpdEquipedGears[i].opt_damageReduction,
                        OptDamageReflex = wpdEquipedGears[i].opt_damageReflex,
                        OptAllStat = wpdEquipedGears[i].opt_allStat,
                        OptPhysicalDefenseAmp = wpdEquipedGears[i].opt_physicalDefenseAmp,
                        OptMagicalDefenseAmp = wpdEquipedGears[i].opt_magicalDefenseAmp,
                        BlessStrength = wpdEquipedGears[i].bless_strength,
                        BlessAgility = wpdEquipedGears[i].bless_agility,
                        BlessIntelligence = wpdEquipedGears[i].bless_intelligence,
                        BlessStamina = wpdEquipedGears[i].bless_stamina,
                        BlessCritical = wpdEquipedGears[i].bless_critical,
                        SkillDegree = wpdEquipedGears[i].skillDegree,
                        EquipRequirementIgnored = wpdEquipedGears[i].equipRequirementIgnored,
                        AttrEnchantLevel = wpdEquipedGears[i].attrEnchantLevel,
                    }
                });
            }

            // Equipped Gears Sockets Info.
            WebCommon.WPDEquippedGearSocket[] wpdEquippedGearSockets = m_accountHeroInfo.equippedGearSockets;
            // Sockets can attach only to gears already in EquippedHeroGearList, so this section
            // must stay after the equipped-gear loop. Each row adds one socket, so three rows with
            // the same gear id give that gear three sockets in row order.
            for (int i = 0; i < wpdEquippedGearSockets.Length; i++)
            {
                string accountHeroGearId = wpdEquippedGearSockets[i].accountHeroGearId;
                // The gear is looked up by its string account-gear id, not by slot. A socket row
                // whose id matches no equipped gear gives null and is skipped below.
                HeroGear heroGear = this.Character.GetEquippedHeroGear(accountHeroGearId);
                // A row for a gear that is not equipped is dropped without an error. This differs
                // from most later sections, which use their lookup result unchecked.
                if (heroGear != null)
                {
                    heroGear.HeroGearSocketList.Add(new HeroGearSocket(wpdEquippedGearSockets[i].socketNo,
                                                                              wpdEquippedGearSockets[i].itemId));
                }
            }

            // Equipped Gears Rune Info.
            WebCommon.WPDEquippedGearRune[] wpdEquippedGearRunes = m_accountHeroInfo.equippedGearRunes;
            // Runes follow the same pattern as sockets: matched to equipped gear by account-gear
            // id, appended in row order, skipped when no gear matches.
            for (int i = 0; i < wpdEquippedGearRunes.Length; i++)
            {
                string accountHeroGearId = wpdEquippedGearRunes[i].accountHeroGearId;
                HeroGear heroGear = this.Character.GetEquippedHeroGear(accountHeroGearId);
                if (heroGear != null)
                {
                    // The gear id is stored inside the HeroGearRune as well as being used to find
                    // the gear, so each rune keeps the id of the gear that holds it.
                    heroGear.HeroGearRuneList.Add(new HeroGearRune(accountHeroGearId,
                                                                          wpdEquippedGearRunes[i].runeId,
                                                                          wpdEquippedGearRunes[i].value));
                }
            }

            // The stat update is given the equipped list only after gears, sockets and runes have
            // all been attached. Moving this call above the socket or rune loops would pass gear
            // objects that do not yet hold those parts.
            this.Character.UpdateCharacterStat(this.Character.EquippedHeroGearList);

            // Inventory Info.
            WebCommon.WPDInventory[] wpdInventories = m_accountHeroInfo.inventories;
            // Non-gear inventory rows come first. Each becomes a slot holding a HeroItem with item
            // id, owned flag and stack count, and its item type is taken from the row rather than
            // fixed.
            for (int i = 0; i < wpdInventories.Length; i++)
            {
                // Slots are appended in row order. The list is not in slot order until the sort
                // after the gear section.
                this.Character.InventoryList.Add(new InventorySlot()
                {
                    SlotNo = wpdInventories[i].slotNo,
                    SlotItemType = wpdInventories[i].inventoryType,
                    SlotItem = new HeroItem()
                    {
                        ItemId = wpdInventories[i].cm_ItemId,
                        Owned = wpdInventories[i].cm_Owned,
                    },
                    Count = wpdInventories[i].cm_Count
                });
            }

            // Inventory(AccountHeroGear) Info.
            WebCommon.WPDAccountHeroGear[] wpdAccountHeroGears = m_accountHeroInfo.accountHeroGears;
            // Gear rows for the inventory are merged into the same InventoryList as the item rows.
            // Their type is always ItemType.Gear and their count is always 1, because each gear
            // row is one unique piece of gear.
            for (int i = 0; i < wpdAccountHeroGears.Length; i++)
            {
                int slotNo = wpdAccountHeroGears[i].slotNo;

                // Only rows with a slot number of 0 or more get an inventory slot. A row with -1
                // or lower is skipped entirely, so the socket and rune sections below cannot find
                // it through the inventory lookup.
                if (slotNo > -1)
                {
                    // The same stat copy as for equipped gear, but wrapped in an InventorySlot so
                    // items and gears share one slot model.
                    this.Character.InventoryList.Add(new InventorySlot()
                    {
                        SlotNo = slotNo,
                        SlotItemType = ItemType.Gear,
                        SlotItem = new HeroGear()
                        {
                            AccountHeroGearId = wpdAccountHeroGears[i].accountHeroGearId,
                            GearId = wpdAccountHeroGears[i].gearId,
                            Grade = wpdAccountHeroGears[i].grade,
                            Owned = wpdAccountHeroGears[i].owned,
                            Identified = wpdAccountHeroGears[i].identified,
                            EnchantLevel = wpdAccountHeroGears[i].enchantLevel,
                            ElementalId = wpdAccountHeroGears[i].elemental,
                            ElementalLevel = wpdAccountHeroGears[i].elementalLevel,
                            SocketCount = wpdAccountHeroGears[i].socketCount,
                            Strength = wpdAccountHeroGears[i].strength,
                            Agility = wpdAccountHeroGears[i].agility,
                            Stamina = wpdAccountHeroGears[i].stamina,
                            Intelligence = wpdAccountHeroGears[i].intelligence,
                            MaxHp = wpdAccountHeroGears[i].maxHp,
                            MaxMp = wpdAccountHeroGears[i].maxMp,
                            PhysicalOffense = wpdAccountHeroGears[i].physicalOffense,
                            MagicalOffense = wpdAccountHeroGears[i].magicalOffense,
                            PhysicalDefense = wpdAccountHeroGears[i].physicalDefense,
                            MagicalDefense = wpdAccountHeroGears[i].magicalDefense,
                            Accuracy = wpdAccountHeroGears[i].accuracy,
                            Dodge = wpdAccountHeroGears[i].dodge,
                            Critical = wpdAccountHeroGears[i].critical,
                            Block = wpdAccountHeroGears[i].block,
                            AttackSpeed = wpdAccountHeroGears[i].attackSpeed,
                            MoveSpeed = wpdAccountHeroGears[i].moveSpeed,
                            PhysicalOffenseAmp = wpdAccountHeroGears[i].physicalOffenseAmp,
                            MagicalOffenseAmp = wpdAccountHeroGears[i].magicalOffenseAmp,
                            PhysicalDefenseAmp = wpdAccountHeroGears[i].physicalDefenseAmp,
                            MagicalDefenseAmp = wpdAccountHeroGears[i].magicalDefenseAmp,
                            HpAmp = wpdAccountHeroGears[i].hpAmp,
                            OptStrength = wpdAccountHeroGears[i].opt_strength,
                            OptAgility = wpdAccountHeroGears[i].opt_agility,
                            OptIntelligence = wpdAccountHeroGears[i].opt_intelligence,
                            OptStamina = wpdAccountHeroGears[i].opt_stamina,
                            OptMaxHp = wpdAccountHeroGears[i].opt_maxHp,
                            OptMaxMp = wpdAccountHeroGears[i].opt_maxMp,
                            OptPhysicalOffense = wpdAccountHeroGears[i].opt_physicalOffense,
                            OptMagicalOffense = wpdAccountHeroGears[i].opt_magicalOffense,
                            OptPhysicalDefense = wpdAccountHeroGears[i].opt_physicalDefense,
                            OptMagicalDefense = wpdAccountHeroGears[i].opt_magicalDefense,
                            OptAccuracy = wpdAccountHeroGears[i].opt_accuracy,
                            OptDodge = wpdAccountHeroGears[i].opt_dodge,
                            OptCritical = wpdAccountHeroGears[i].opt_critical,
                            OptBlock = wpdAccountHeroGears[i].opt_block,
                            OptAttackSpeed = wpdAccountHeroGears[i].opt_attackSpeed,
                            OptMoveSpeed = wpdAccountHeroGears[i].opt_moveSpeed,
                            OptPhysicalOffenseAmp = wpdAccountHeroGears[i].opt_physicalOffenseAmp,
                            OptMagicalOffenseAmp = wpdAccountHeroGears[i].opt_magicalOffenseAmp,
                            OptHpAmp = wpdAccountHeroGears[i].opt_hpAmp,
                            OptMpAmp = wpdAccountHeroGears[i].opt_mpAmp,
                            OptHpPerSecond = wpdAccountHeroGears[i].opt_hpPerSecond,
                            OptMpPerSecond = wpdAccountHeroGears[i].opt_mpPerSecond,
                            OptHpPerHit = wpdAccountHeroGears[i].opt_hpPerHit,
                            OptMpPerHit = wpdAccountHeroGears[i].opt_mpPerHit,
                            OptAddDamage = wpdAccountHeroGears[i].opt_addDamage,
                            OptDamageReduction = wpdAccountHeroGears[i].opt_damageReduction,
                            OptDamageReflex = wpdAccountHeroGears[i].opt_damageReflex,
                            OptAllStat = wpdAccountHeroGears[i].opt_allStat,
                            OptPhysicalDefenseAmp = wpdAccountHeroGears[i].opt_physicalDefenseAmp,
                            OptMagicalDefenseAmp = wpdAccountHeroGears[i].opt_magicalDefenseAmp,
                            BlessStrength = wpdAccountHeroGears[i].bless_strength,
                            BlessAgility = wpdAccountHeroGears[i].bless_agility,
                            BlessIntelligence = wpdAccountHeroGears[i].bless_intelligence,
                            BlessStamina = wpdAccountHeroGears[i].bless_stamina,
                            BlessCritical = wpdAccountHeroGears[i].bless_critical,
                            SkillDegree = wpdAccountHeroGears[i].skillDegree,
                            EquipRequirementIgnored = wpdAccountHeroGears[i].equipRequirementIgnored,
                            AttrEnchantLevel = wpdAccountHeroGears[i].attrEnchantLevel,
                        },
                        Count = 1,
                    });
                }
            }

            // Items and gears were added in two passes, so the list is sorted by slot number into
            // one order. For example, items in slots 4 and 1 followed by a gear in slot 2 end up
            // as 1, 2, 4. List.Sort is not stable, so two rows with the same slot number may come
            // out in either order.
            this.Character.InventoryList.Sort(delegate (InventorySlot a, InventorySlot b)
            {
                return a.SlotNo.CompareTo(b.SlotNo);
            });

            // Inventory Gear Sockets Info.
            WebCommon.WPDSocket[] wpdSockets = m_accountHeroInfo.sockets;
            // Inventory sockets are attached after the gear slots exist. Unlike the equipped case,
            // they are found through the inventory lookup, so a socket row for an equipped gear
            // finds nothing here unless that gear also sits in the inventory.
            for (int i = 0; i < wpdSockets.Length; i++)
            {
                string accountHeroGearId = wpdSockets[i].accountHeroGearId;
                // A null result skips the row. Sorting the list beforehand does not affect this
                // lookup, which goes by gear id and not by position.
                HeroGear heroGear = this.Character.GetInventoryHeroGear(accountHeroGearId);
                if (heroGear != null)
                {
                    heroGear.HeroGearSocketList.Add(new HeroGearSocket(
                        wpdSockets[i].socketNo,
                        wpdSockets[i].itemId));
                }
            }

            // Inventory Gear Rune Info.
            WebCommon.WPDInventorySlotGearRune[] wpdInventoryGearRunes = m_accountHeroInfo.inventorySlotGearRunes;
            // Inventory runes match gear by id just as inventory sockets do. Unmatched rows are
            // dropped and matched ones are appended in row order.
            for (int i = 0; i < wpdInventoryGearRunes.Length; i++)
            {
                string accountHeroGearId = wpdInventoryGearRunes[i].accountHeroGearId;
                HeroGear heroGear = this.Character.GetInventoryHeroGear(accountHeroGearId);
                if (heroGear != null)
                {
                    heroGear.HeroGearRuneList.Add(
                        new HeroGearRune(
                        accountHeroGearId,
                        wpdInventoryGearRunes[i].runeId,
                        wpdInventoryGearRunes[i].value));
                }
            }

            // AccountHeroSkill Info.
            WebCommon.WPDAccountHeroSkill[] wpdAccountHeroSkills = m_accountHeroInfo.accountHeroSkills;
            // Each skill row becomes one AccountHeroSkill with its current level and slot and the
            // requirements for the next upgrade. They are appended in server order with no sort.
            for (int i = 0; i < wpdAccountHeroSkills.Length; i++)
            {
                this.Character.AccountHeroSkillList.Add(new AccountHeroSkill(
                    wpdAccountHeroSkills[i].heroSkillId,
                    wpdAccountHeroSkills[i].level,
                    wpdAccountHeroSkills[i].skillDegree,
                    wpdAccountHeroSkills[i].slotId,
                    wpdAccountHeroSkills[i].requiredHeroLevel,
                    wpdAccountHeroSkills[i].requiredGold,
                    wpdAccountHeroSkills[i].requiredMagicPowder,
                    wpdAccountHeroSkills[i].requiredSkillDegree,
                    wpdAccountHeroSkills[i].maxHeroSkillLevel));
            }

            // Chapter Info.
            WebCommon.WPDMainQuestComplete wpdMainQuestComplete = m_accountHeroInfo.mainQuestComplete;
            // The main-quest progress names a chapter and how many of its quests are complete.
            // That count is written onto the shared chapter table, not onto the Character.
            int mainChapterId = wpdMainQuestComplete.chapterId;
            int completedCount = wpdMainQuestComplete.mainQuestCompletedCount;

            // The chapter must already exist in Config.instance.ChapterList. Find returns null
            // when no chapter has the id, and the next line then throws NullReferenceException.
            Chapter chapter = Config.instance.ChapterList.Find(delegate (Chapter a) { return a.ChapterId == mainChapterId; });
            // Only the named chapter is updated. Completed counts on other chapters keep whatever
            // earlier replies or code gave them.
            chapter.CompletedCount = completedCount;

            // MainQuest Info.
            WebCommon.WPDMainQuest wpdMainQuest = m_accountHeroInfo.mainQuest;
            // The current main quest is optional. When the container has none, both the quest and
            // its dialogues are skipped, and Character.MainQuest keeps whatever the Character
            // constructor set.
            if (wpdMainQuest != null)
            {
                // Quest fields are passed positionally, including target position, radius and the
                // id of the next quest, so the argument order must match the MainQuest
                // constructor.
                this.Character.MainQuest = new MainQuest(wpdMainQuest.mainQuestId,
                                                                wpdMainQuest.chapterId,
                                                                wpdMainQuest.objectiveCompleted,
                                                                wpdMainQuest.completed,
                                                                wpdMainQuest.monsterKilledCount,
                                                                wpdMainQuest.name,
                                                                wpdMainQuest.nameKey,
                                                                wpdMainQuest.targetGuide,
                                                                wpdMainQuest.targetGuideKey,
                                                                wpdMainQuest.completeGuide,
                                                                wpdMainQuest.completeGuideKey,
                                                                wpdMainQuest.npcId,
                                                                wpdMainQuest.type,
                                                                wpdMainQuest.itemId,
                                                                wpdMainQuest.itemCount,
                                                                wpdMainQuest.monsterId,
                                                                wpdMainQuest.monsterCount,
                                                                wpdMainQuest.completeNpcId,
                                                                wpdMainQuest.completeDialogue,
                                                                wpdMainQuest.completeDialogueKey,
                                                                wpdMainQuest.exp,
                                                                wpdMainQuest.gold,
                                                                wpdMainQuest.targetContinentId,
                                                                wpdMainQuest.targetXPosition,
                                                                wpdMainQuest.targetYPosition,
                                                                wpdMainQuest.targetZPosition,
                                                                wpdMainQuest.radius,
                                                                wpdMainQuest.nextMainQuestId,
                                                                wpdMainQuest.holdItemCount,
                                                                wpdMainQuest.requiredHeroLevel,
                                                                wpdMainQuest.moveType);

                // MainQuestDialogue Info.
                WebCommon.WPDMainQuestDialogue[] mainQuestDialogues = m_accountHeroInfo.mainQuestDialogues;
                // Dialogue rows are appended to the quest just built, in row order. Each row
                // carries its own quest id, and it is stored as given rather than checked against
                // the current quest.
                for (int i = 0; i < mainQuestDialogues.Length; i++)
                {
                    this.Character.MainQuest.MainQuestDialogueList.Add(new MainQuestDialogue(
                        mainQuestDialogues[i].mainQuestId,
                        mainQuestDialogues[i].dialogueId,
                        mainQuestDialogues[i].npcId,
                        mainQuestDialogues[i].dialogue,
                        mainQuestDialogues[i].dialogueKey));
                }
            }

            // GearInstance Info.
            List<GearInstance> gearInstanceList = new List<GearInstance>();
            // Gear instances go into a local list that exists only while this method runs. The
            // attribute section and the main-quest reward section below use it to attach fully
            // built instances.
            WebCommon.WPDGearInstance[] wpdGearInstances = m_accountHeroInfo.gearInstances;

            for (int i = 0; i < wpdGearInstances.Length; i++)
            {
                GearInstance gearInstance = new GearInstance(wpdGearInstances[i].gearInstanceId,
                                                                    wpdGearInstances[i].grade,
                                                                    wpdGearInstances[i].owned,
                                                                    wpdGearInstances[i].enchantLevel,
                                                                    wpdGearInstances[i].elemental,
                                                                    wpdGearInstances[i].elementalLevel,
                                                                    wpdGearInstances[i].socketCount);
                // RewardId is set after construction because it is not a constructor parameter.
                // The attribute lookup below needs it to tell apart instances that share an id.
                gearInstance.RewardId = wpdGearInstances[i].rewardId;

                gearInstanceList.Add(gearInstance);
            }

            // GearInstanceAttr Info.
            WebCommon.WPDGearInstanceAttr[] wpdGearInstanceAttrs = m_accountHeroInfo.gearInstanceAttrs;
            // Attribute rows are matched to gear instances by both instance id and reward id, so
            // two rewards that reuse the same instance id keep separate attribute lists.
            for (int i = 0; i < wpdGearInstanceAttrs.Length; i++)
            {
                int gearInstanceId = wpdGearInstanceAttrs[i].gearInstanceId;
                int rewardId = wpdGearInstanceAttrs[i].rewardId;
                // For example, with instances (id 7, reward 1) and (id 7, reward 2), an attribute
                // row for (7, 2) goes only to the second one. A row that matches neither makes
                // Find return null, and the next line throws.
                GearInstance gearInstance = gearInstanceList.Find(delegate (GearInstance a) { return (a.GearInstanceId == gearInstanceId) && (a.RewardId == rewardId); });
                // Attributes keep row order within each instance. Each one stores its type,
                // attribute id and value.
                gearInstance.GearInstanceAttrList.Add(new GearInstanceAttr(wpdGearInstanceAttrs[i].type,
                                                                                         wpdGearInstanceAttrs[i].attrId,
                                                                                         wpdGearInstanceAttrs[i].value));
            }

            // PetInstance Info.
            Config.instance.PetInstanceList = new List<PetInstance>();
            WebCommon.WPDPetInstance[] wpdPetInstances = m_accountHeroInfo.petInstances;

            for (int i = 0; i < wpdPetInstances.Length; i++)
            {
                Config.instance.PetInstanceList.Add(new PetInstance(wpdPetInstances[i].petInstanceId,
                                                                    wpdPetInstances[i].level));
            }
            
            // PetInstanceAttr Info.
            WebCommon.WPDPetInstanceAttr[] wpdPetInstanceAttrs = m_accountHeroInfo.petInstanceAttrs;
            // Pet attributes are matched by pet instance id only, and the first matching instance
            // in the list receives the row.
            for (int i = 0; i < wpdPetInstanceAttrs.Length; i++)
            {
                int petInstanceId = wpdPetInstanceAttrs[i].petInstanceId;
                // The pet instance must have come from the section above. A missing id gives null,
                // and the Add on the next line throws.
                PetInstance petInstance = Config.instance.PetInstanceList.Find(delegate (PetInstance a) { return (a.PetInstanceId == petInstanceId); });
                petInstance.PetInstanceAttrList.Add(new PetInstanceAttr(petInstanceId,
                                                                                         wpdPetInstanceAttrs[i].attrId,
                                                                                         wpdPetInstanceAttrs[i].value));
            }

            // MainQuestReward Info.
            WebCommon.WPDMainQuestReward[] mainQuestRewards = m_accountHeroInfo.mainQuestRewards;
            // Quest rewards are added to Character.MainQuest without checking whether a quest was
            // loaded. Reward rows therefore depend on the quest section having set one, or on the
            // Character constructor providing one.
            for (int i = 0; i < mainQuestRewards.Length; i++)
            {
                int gearInstanceId = mainQuestRewards[i].gearInstanceId;
                // Unlike the attribute lookup, this one matches only the instance id, so with two
                // instances sharing id 7 the first one in row order is attached. Rewards that
                // carry no gear instance get null here, and that null is passed on to the reward.
                GearInstance gearInstance = gearInstanceList.Find(delegate (GearInstance a) { return a.GearInstanceId == gearInstanceId; });
                // Each reward keeps its item type, gear, item and pet ids, its count, and the gear
                // instance found above. With this, a gear reward can be shown with its attributes.
                this.Character.MainQuest.MainQuestRewardList.Add(new MainQuestReward(mainQuestRewards[i].mainQuestId,
                                                                                        mainQuestRewards[i].rewardId,
                                                                                        mainQuestRewards[i].itemType,
                                                                                        mainQuestRewards[i].gearId,
                                                                                        mainQuestRewards[i].itemId,
                                                                                        mainQuestRewards[i].count,
                                                                                        mainQuestRewards[i].petId,
                                                                                        mainQuestRewards[i].petInstanceId,
                                                                                        gearInstance));
            }

            // AccountHeroAchieveEntry Info.
            WebCommon.WPDAccountHeroAchieveEntry[] wpdAccountHeroAchieveEntries = m_accountHeroInfo.accountHeroAchieveEntries;

            // Entry lists on every achievement master are emptied before the entries are reloaded,
            // so handling a second reply does not double them. The masters themselves stay, so
            // this section depends on the master table already being loaded.
            for (int i = 0; i < Config.instance.AchieveMasterList.Count; i++)
                Config.instance.AchieveMasterList[i].AccountHeroAchieveEntryList.Clear();

            for (int i = 0; i < wpdAccountHeroAchieveEntries.Length; i++)
            {
                int achieveMasterId = wpdAccountHeroAchieveEntries[i].achieveMasterId;
                // Each entry must name a master already in AchieveMasterList. A null result is
                // used unchecked on the next line.
                AchieveMaster achieveMaster = Config.instance.AchieveMasterList.Find(delegate (AchieveMaster a) { return (a.AchieveMasterId == achieveMasterId); });
                achieveMaster.AccountHeroAchieveEntryList.Add(new AccountHeroAchieveEntry(
                                                                  wpdAccountHeroAchieveEntries[i].achieveEntryId,
                                                                  achieveMasterId,
                                                                  wpdAccountHeroAchieveEntries[i].title,
                                                                  wpdAccountHeroAchieveEntries[i].titleKey,
                                                                  wpdAccountHeroAchieveEntries[i].description,
                                                                  wpdAccountHeroAchieveEntries[i].descriptionKey,
                                                                  wpdAccountHeroAchieveEntries[i].count,
                                                                  wpdAccountHeroAchieveEntries[i].ownDia,
                                                                  wpdAccountHeroAchieveEntries[i].achievePoint,
                                                                  wpdAccountHeroAchieveEntries[i].completed,
                                                                  wpdAccountHeroAchieveEntries[i].type,
                                                                  wpdAccountHeroAchieveEntries[i].value));
            }

            // AccountHeroMonsterBook Info.
            WebCommon.WPDAccountHeroMonsterBook[] wpdAccountHeroMonsterBooks = m_accountHeroInfo.accountHeroMonsterBooks;

            // Every continent's monster book is emptied first, so the book shows only the entries
            // from this reply.
            for (int i = 0; i < Config.instance.ContinentList.Count; i++)
                Config.instance.ContinentList[i].MonsterBookList.Clear();

            for (int i = 0; i < wpdAccountHeroMonsterBooks.Length; i++)
            {
                int continentId = wpdAccountHeroMonsterBooks[i].continentId;
                Continent continent = Config.instance.ContinentList.Find(delegate (Continent a) { return (a.ContinentId == continentId); });
                // Rows for a continent that is not in ContinentList are dropped without error.
                if (continent != null)
                {
                    continent.MonsterBookList.Add(new MonsterBook(wpdAccountHeroMonsterBooks[i].monsterCharacterId,
                                                                                      continentId,
                                                                                      wpdAccountHeroMonsterBooks[i].essenceItemId,
                                                                                      wpdAccountHeroMonsterBooks[i].essenceCount,
                                                                                      wpdAccountHeroMonsterBooks[i].count,
                                                                                      wpdAccountHeroMonsterBooks[i].name,
                                                                                      wpdAccountHeroMonsterBooks[i].nameKey));
                }
            }

            // MonsterBookBuff Info.
            WebCommon.WPDMonsterBookBuff[] wpdMonsterBookBuffs = m_accountHeroInfo.monsterBookBuffs;
            // Buffs attach to monster book entries through their continent. The book section above
            // must therefore run first, or the lookup inside finds nothing.
            for (int i = 0; i < wpdMonsterBookBuffs.Length; i++)
            {
                int continentId = wpdMonsterBookBuffs[i].continentId;
                Continent continent = Config.instance.ContinentList.Find(delegate (Continent a) { return (a.ContinentId == continentId); });
                if (continent != null)
                {
                    int monsterCharacterId = wpdMonsterBookBuffs[i].monsterCharacterId;
                    // Within a known continent, the monster must already have a book entry. The
                    // continent check does not cover this lookup, so a buff for a monster with no
                    // entry gives null and the Add throws.
                    MonsterBook monsterBook = continent.MonsterBookList.Find(delegate (MonsterBook a) { return (a.MonsterCharacterId == monsterCharacterId); });
                    monsterBook.MonsterBookBuffList.Add(new MonsterBookBuff(
                                                            monsterCharacterId,
                                                            wpdMonsterBookBuffs[i].attrId,
                                                            wpdMonsterBookBuffs[i].value));
                }
            }

            // WarehouseSlotItem Info.
            WebCommon.WPDWarehouseSlotItem[] wpdWarehouseSlotItems = m_accountHeroInfo.warehouseSlotItems;
            // Warehouse item rows are added the same way as inventory items: type from the row,
            // one HeroItem, and the row's count.
            for (int i = 0; i < wpdWarehouseSlotItems.Length; i++)
            {
                this.Character.WarehouseList.Add(new InventorySlot()
                {
                    SlotNo = wpdWarehouseSlotItems[i].slotNo,
                    SlotItemType = wpdWarehouseSlotItems[i].slotType,
                    SlotItem = new HeroItem()
                    {
                        ItemId = wpdWarehouseSlotItems[i].cm_ItemId,
                        Owned = wpdWarehouseSlotItems[i].cm_Owned,
                    },
                    Count = wpdWarehouseSlotItems[i].cm_Count
                });
            }

            // WarehouseSlotGear Info.
            WebCommon.WPDWarehouseSlotGear[] wpdWarehouseSlotGears = m_accountHeroInfo.warehouseSlotGears;
            // Warehouse gear rows are added whatever their slot number, with no lower-bound test
            // like the one in the inventory section. Each gets type Gear and count 1.
            for (int i = 0; i < wpdWarehouseSlotGears.Length; i++)
            {
                this.Character.WarehouseList.Add(new InventorySlot()
                {
                    SlotNo = wpdWarehouseSlotGears[i].slotNo,
                    SlotItemType = ItemType.Gear,
                    SlotItem = new HeroGear()
                    {
                        AccountHeroGearId = wpdWarehouseSlotGears[i].accountHeroGearId,
                        GearId = wpdWarehouseSlotGears[i].gearId,
                        Grade = wpdWarehouseSlotGears[i].grade,
                        Owned = wpdWarehouseSlotGears[i].owned,
                        Identified = wpdWarehouseSlotGears[i].identified,
                        EnchantLevel = wpdWarehouseSlotGears[i].enchantLevel,
                        ElementalId = wpdWarehouseSlotGears[i].elemental,
                        ElementalLevel = wpdWarehouseSlotGears[i].elementalLevel,
                        SocketCount = wpdWarehouseSlotGears[i].socketCount,
                        Strength = wpdWarehouseSlotGears[i].strength,
                        Agility = wpdWarehouseSlotGears[i].agility,
                        Stamina = wpdWarehouseSlotGears[i].stamina,
                        Intelligence = wpdWarehouseSlotGears[i].intelligence,
                        MaxHp = wpdWarehouseSlotGears[i].maxHp,
                        MaxMp = wpdWarehouseSlotGears[i].maxMp,
                        PhysicalOffense = wpdWarehouseSlotGears[i].physicalOffense,
                        MagicalOffense = wpdWarehouseSlotGears[i].magicalOffense,
                        PhysicalDefense = wpdWarehouseSlotGears[i].physicalDefense,
                        MagicalDefense = wpdWarehouseSlotGears[i].magicalDefense,
                        Accuracy = wpdWarehouseSlotGears[i].accuracy,
                        Dodge = wpdWarehouseSlotGears[i].dodge,
                        Critical = wpdWarehouseSlotGears[i].critical,
                        Block = wpdWarehouseSlotGears[i].block,
                        AttackSpeed = wpdWarehouseSlotGears[i].attackSpeed,
                        MoveSpeed = wpdWarehouseSlotGears[i].moveSpeed,
                        PhysicalOffenseAmp = wpdWarehouseSlotGears[i].physicalOffenseAmp,
                        MagicalOffenseAmp = wpdWarehouseSlotGears[i].magicalOffenseAmp,
                        PhysicalDefenseAmp = wpdWarehouseSlotGears[i].physicalDefenseAmp,
                        MagicalDefenseAmp = wpdWarehouseSlotGears[i].magicalDefenseAmp,
                        HpAmp = wpdWarehouseSlotGears[i].hpAmp,
                        OptStrength = wpdWarehouseSlotGears[i].opt_strength,
                        OptAgility = wpdWarehouseSlotGears[i].opt_agility,
                        OptIntelligence = wpdWarehouseSlotGears[i].opt_intelligence,
                        OptStamina = wpdWarehouseSlotGears[i].opt_stamina,
                        OptMaxHp = wpdWarehouseSlotGears[i].opt_maxHp,
                        OptMaxMp = wpdWarehouseSlotGears[i].opt_maxMp,
                        OptPhysicalOffense = wpdWarehouseSlotGears[i].opt_physicalOffense,
                        OptMagicalOffense = wpdWarehouseSlotGears[i].opt_magicalOffense,
                        OptPhysicalDefense = wpdWarehouseSlotGears[i].opt_physicalDefense,
                        OptMagicalDefense = wpdWarehouseSlotGears[i].opt_magicalDefense,
                        OptAccuracy = wpdWarehouseSlotGears[i].opt_accuracy,
                        OptDodge = wpdWarehouseSlotGears[i].opt_dodge,
                        OptCritical = wpdWarehouseSlotGears[i].opt_critical,
                        OptBlock = wpdWarehouseSlotGears[i].opt_block,
                        OptAttackSpeed = wpdWarehouseSlotGears[i].opt_attackSpeed,
                        OptMoveSpeed = wpdWarehouseSlotGears[i].opt_moveSpeed,
                        OptPhysicalOffenseAmp = wpdWarehouseSlotGears[i].opt_physicalOffenseAmp,
                        OptMagicalOffenseAmp = wpdWarehouseSlotGears[i].opt_magicalOffenseAmp,
                        OptHpAmp = wpdWarehouseSlotGears[i].opt_hpAmp,
                        OptMpAmp = wpdWarehouseSlotGears[i].opt_mpAmp,
                        OptHpPerSecond = wpdWarehouseSlotGears[i].opt_hpPerSecond,
                        OptMpPerSecond = wpdWarehouseSlotGears[i].opt_mpPerSecond,
                        OptHpPerHit = wpdWarehouseSlotGears[i].opt_hpPerHit,
                        OptMpPerHit = wpdWarehouseSlotGears[i].opt_mpPerHit,
                        OptAddDamage = wpdWarehouseSlotGears[i].opt_addDamage,
                        OptDamageReduction = wpdWarehouseSlotGears[i].opt_damageReduction,
                        OptDamageReflex = wpdWarehouseSlotGears[i].opt_damageReflex,
                        OptAllStat = wpdWarehouseSlotGears[i].opt_allStat,
                        OptPhysicalDefenseAmp = wpdWarehouseSlotGears[i].opt_physicalDefenseAmp,
                        OptMagicalDefenseAmp = wpdWarehouseSlotGears[i].opt_magicalDefenseAmp,
                        BlessStrength = wpdWarehouseSlotGears[i].bless_strength,
                        BlessAgility = wpdWarehouseSlotGears[i].bless_agility,
                        BlessIntelligence = wpdWarehouseSlotGears[i].bless_intelligence,
                        BlessStamina = wpdWarehouseSlotGears[i].bless_stamina,
                        BlessCritical = wpdWarehouseSlotGears[i].bless_critical,
                        SkillDegree = wpdWarehouseSlotGears[i].skillDegree,
                        EquipRequirementIgnored = wpdWarehouseSlotGears[i].equipRequirementIgnored,
                        AttrEnchantLevel = wpdWarehouseSlotGears[i].attrEnchantLevel,
                    },
                    Count = 1
                });
            }

            // The warehouse gets the same slot-number sort as the inventory, with the same
            // unstable order for equal slot numbers.
            this.Character.WarehouseList.Sort(delegate (InventorySlot a, InventorySlot b)
            {
                return a.SlotNo.CompareTo(b.SlotNo);
            });

            // WarehouseGearSocket Info.
            WebCommon.WPDWarehouseSlotGearSocket[] wpdWarehouseSlotGearSockets = m_accountHeroInfo.warehouseSlotGearSockets;
            // Warehouse sockets match gear through the warehouse lookup. Rows with no match are
            // skipped.
            for (int i = 0; i < wpdWarehouseSlotGearSockets.Length; i++)
            {
                string accountHeroGearId = wpdWarehouseSlotGearSockets[i].accountHeroGearId;
                HeroGear heroGear = this.Character.GetWarehouseHeroGear(accountHeroGearId);
                if (heroGear != null)
                {
                    heroGear.HeroGearSocketList.Add(new HeroGearSocket(
                        wpdWarehouseSlotGearSockets[i].socketNo,
                        wpdWarehouseSlotGearSockets[i].itemId));
                }
            }

            // WarehouseGearRune Info.
            WebCommon.WPDWarehouseSlotGearRune[] wpdWarehouseSlotGearRunes = m_accountHeroInfo.warehouseSlotGearRunes;
            // Warehouse runes follow the socket pattern. They are appended per gear in row order
            // and skipped when no warehouse gear has the id.
            for (int i = 0; i < wpdWarehouseSlotGearRunes.Length; i++)
            {
                string accountHeroGearId = wpdWarehouseSlotGearRunes[i].accountHeroGearId;
                HeroGear heroGear = this.Character.GetWarehouseHeroGear(accountHeroGearId);
                if (heroGear != null)
                {
                    heroGear.HeroGearRuneList.Add(
                        new HeroGearRune( 
                            accountHeroGearId,
                            wpdWarehouseSlotGearRunes[i].runeId,
                            wpdWarehouseSlotGearRunes[i].value));
                }
            }

            // AHStoryDungeonDifficulty Info.
            WebCommon.WPDAHStoryDungeonDifficulty[] wpdAHStoryDungeonDifficulties = m_accountHeroInfo.storyDungeonDifficulties;

            // Each row records a story-dungeon result for one difficulty. Story dungeons are kept
            // under their continents, so the dungeon is found by scanning every continent.
            for (int i = 0; i < wpdAHStoryDungeonDifficulties.Length; i++)
            {
                int storyDungeonId = wpdAHStoryDungeonDifficulties[i].storyDungeonId;
                int difficulty = wpdAHStoryDungeonDifficulties[i].difficulty;

                StoryDungeon storyDungeon = null;
                // The inner break leaves only the dungeon loop. The check after it stops the
                // continent loop once a match is found, so the first continent holding the id
                // wins.
                for (int j = 0; j < Config.instance.ContinentList.Count; j++)
                {
                    for (int k = 0; k < Config.instance.ContinentList[j].StoryDungeonList.Count; k++)
                    {
                        if (Config.instance.ContinentList[j].StoryDungeonList[k].StoryDungeonId == storyDungeonId)
                        {
                            storyDungeon = Config.instance.ContinentList[j].StoryDungeonList[k];
                            break;
                        }
                    }

                    // When no continent holds the dungeon id, storyDungeon stays null after both
                    // loops.
                    if (storyDungeon != null)
                        break;
                }

                // The difficulty is matched by number inside the dungeon found above. A dungeon
                // left null, or a difficulty that is not listed, makes one of these dereferences
                // throw.
                StoryDungeonDifficulty storyDungeonDifficulty = storyDungeon.StoryDungeonDifficultyList.Find(delegate (StoryDungeonDifficulty a) { return a.Difficulty == difficulty; });
                // The clear grade and best time are set through setter methods on the shared
                // dungeon data, not on the Character. Difficulties with no row keep their earlier
                // values.
                storyDungeonDifficulty.SetDungeonClearGradeId(wpdAHStoryDungeonDifficulties[i].storyDungeonClearGradeId);
                storyDungeonDifficulty.SetBestPlayTime(wpdAHStoryDungeonDifficulties[i].bestPlayTime);
            }

            // AHExpDungeonDifficulty Info.
            WebCommon.WPDAHExpDungeonDifficulty[] wpdAHExpDungeonDifficulties = m_accountHeroInfo.expDungeonDifficulties;

            // Experience dungeons are a flat list on Config and their difficulties are keyed by
            // the tradition value rather than a difficulty number.
            for (int i = 0; i < wpdAHExpDungeonDifficulties.Length; i++)
            {
                int expDungeonId = wpdAHExpDungeonDifficulties[i].expDungeonId;
                int tradition = wpdAHExpDungeonDifficulties[i].tradition;

                ExpDungeon expDungeon = Config.instance.ExpDungeonList.Find(delegate (ExpDungeon a) { return a.ExpDungeonId == expDungeonId; });
                // Both lookups must succeed before the best time is set. Neither result is checked
                // for null.
                ExpDungeonDifficulty expDungeonDifficulty = expDungeon.ExpDungeonDifficultyList.Find(delegate (ExpDungeonDifficulty a) { return a.Tradition == tradition; });
                expDungeonDifficulty.SetBestPlayTime(wpdAHExpDungeonDifficulties[i].bestPlayTime);
            }

            // Store Info.
            Config.instance.StoreList = new List<Store>();
            WebCommon.WPDStore[] wpdStores = m_accountHeroInfo.stores;
            for (int i = 0; i < wpdStores.Length; i++)
            {
                Config.instance.StoreList.Add(new Store(wpdStores[i].storeId,
                                                             wpdStores[i].name,
                                                             wpdStores[i].nameKey));
            }

            // StoreCategory Info.
            WebCommon.WPDStoreCategory[] wpdStoreCategories = m_accountHeroInfo.storeCategories;
            for (int i = 0; i < wpdStoreCategories.Length; i++)
            {
                int storeId = wpdStoreCategories[i].storeId;
                // A category row must name a store from the section just above. A missing store
                // gives null and the Add throws.
                Store store = Config.instance.StoreList.Find(delegate (Store a) { return a.StoreId == storeId; });

                store.StoreCategoryList.Add(new StoreCategory(storeId,
                                                                      wpdStoreCategories[i].categoryId,
                                                                      wpdStoreCategories[i].name,
                                                                      wpdStoreCategories[i].nameKey,
                                                                      wpdStoreCategories[i].descriptionKey,
                                                                      wpdStoreCategories[i].contentKey,
                                                                      wpdStoreCategories[i].paymentMoneyType,
                                                                      wpdStoreCategories[i].sortNo));
            }

            // Categories are sorted inside each store by SortNo, ascending. This runs before
            // products are added; products are then found by category id, which the sort does not
            // affect.
            for (int i = 0; i < Config.instance.StoreList.Count; i++)
            {
                Config.instance.StoreList[i].StoreCategoryList.Sort(delegate (StoreCategory a, StoreCategory b)
                {
                    // The comparer returns 1, -1 or 0 directly instead of subtracting, so large
                    // SortNo values cannot overflow. For example, a category with SortNo 3
                    // compared with one of SortNo 1 returns 1, and the SortNo 1 category is placed
                    // first.
                    if (a.SortNo > b.SortNo)
                        return 1;
                    else if (a.SortNo < b.SortNo)
                        return -1;
                    else
                        return 0;
                });
            }

            // Product Info.
            WebCommon.WPDProduct[] wpdProducts = m_accountHeroInfo.products;

            // Each product is placed two levels down, first by store id and then by category id
            // within that store, so both parents must exist.
            for (int i = 0; i < wpdProducts.Length; i++)
            {
                int storeId = wpdProducts[i].storeId;
                Store store = Config.instance.StoreList.Find(delegate (Store a) { return a.StoreId == storeId; });

                int categoryId = wpdProducts[i].categoryId;
                // The category lookup is scoped to the store just found, so two stores may use the
                // same category id without mixing products.
                StoreCategory storeCategory = store.StoreCategoryList.Find(delegate (StoreCategory a) { return a.CategoryId == categoryId; });

                storeCategory.ProductList.Add(new Product(wpdProducts[i].productId,
                                                                 storeId,
                                                                 categoryId,
                                                                 wpdProducts[i].itemId,
                                                                 wpdProducts[i].isItemOwned,
                                                                 wpdProducts[i].originalPrice,
                                                                 wpdProducts[i].price,
                                                                 wpdProducts[i].discountRate,
                                                                 wpdProducts[i].sortNo,
                                                                 wpdProducts[i].startTime,
                                                                 wpdProducts[i].endTime,
                                                                 wpdProducts[i].tagType));
            }

            // PickPetAvailableProduct Info.
            Config.instance.PickPetAvailableProductList = new List<PickPetAvailableProduct>();
            // Pet-pick products are stored flat on Config. The list is replaced just above, and
            // rows are kept in server order.
            WebCommon.WPDPickPetAvailableProduct[] wpdPickPetAvailableProducts = m_accountHeroInfo.pickPetAvailableProducts;

            for (int i = 0; i < wpdPickPetAvailableProducts.Length; i++)
            {
                Config.instance.PickPetAvailableProductList.Add(new PickPetAvailableProduct(
                    wpdPickPetAvailableProducts[i].storeId,
                    wpdPickPetAvailableProducts[i].categoryId,
                    wpdPickPetAvailableProducts[i].productNo,
                    wpdPickPetAvailableProducts[i].petId,
                    wpdPickPetAvailableProducts[i].sortNo,
                    wpdPickPetAvailableProducts[i].petInstanceId));
            }

            // LimitedProductMaster Info.
            WebCommon.WPDLimitedProductMaster[] wpdLimitedProductMasters = m_accountHeroInfo.limitedProductMasters;

            // Limited-sale masters hang off their store. They are appended, and this relies on the
            // store having been created in the store section.
            for (int i = 0; i < wpdLimitedProductMasters.Length; i++)
            {
                int storeId = wpdLimitedProductMasters[i].storeId;
                Store store = Config.instance.StoreList.Find(delegate (Store a) { return a.StoreId == storeId; });

                store.LimitedProductMasterList.Add(new LimitedProductMaster(
                    wpdLimitedProductMasters[i].masterId,
                    storeId,
                    wpdLimitedProductMasters[i].name,
                    wpdLimitedProductMasters[i].bannerImage,
                    wpdLimitedProductMasters[i].paymentMoneyType,
                    wpdLimitedProductMasters[i].startTime,
                    wpdLimitedProductMasters[i].endTime));
            }

            // LimitedProduct Info.
            WebCommon.WPDLimitedProduct[] wpdLimitedProducts = m_accountHeroInfo.limitedProducts;

            for (int i = 0; i < wpdLimitedProducts.Length; i++)
            {
                int storeId = wpdLimitedProducts[i].storeId;
                Store store = Config.instance.StoreList.Find(delegate (Store a) { return a.StoreId == storeId; });

                int masterId = wpdLimitedProducts[i].masterId;
                // A limited product is found by store and then by master id within that store, so
                // a master id that is valid only in another store is not matched.
                LimitedProductMaster limitedProductMaster = store.LimitedProductMasterList.Find(delegate (LimitedProductMaster a) { return a.MasterId == masterId; });

                limitedProductMaster.LimitedProductList.Add(new LimitedProduct(wpdLimitedProducts[i].productId,
                                                                                      wpdLimitedProducts[i].masterId,
                                                                                      wpdLimitedProducts[i].itemId,
                                                                                      wpdLimitedProducts[i].itemCount,
                                                                                      wpdLimitedProducts[i].isItemOwned,
                                                                                      wpdLimitedProducts[i].totalCount,
                                                                                      wpdLimitedProducts[i].limitCount,
                                                                                      wpdLimitedProducts[i].originalPrice,
                                                                                      wpdLimitedProducts[i].price,
                                                                                      wpdLimitedProducts[i].discountRate,
                                                                                      wpdLimitedProducts[i].sortNo,
                                                                                      wpdLimitedProducts[i].remainCount,
                                                                                      wpdLimitedProducts[i].count));
            }

            // DailyExchangeProduct Info.
            Config.instance.DailyExchangeProductList = new List<DailyExchangeProduct>();
            // Daily exchange products are replaced as a set. Their targets, which follow, are
            // matched to them by product id.
            WebCommon.WPDDailyExchangeProduct[] wpdDailyExchangeProducts = m_accountHeroInfo.dailyExchangeProducts;

            for (int i = 0; i < wpdDailyExchangeProducts.Length; i++)
            {
                Config.instance.DailyExchangeProductList.Add(new DailyExchangeProduct(
                    wpdDailyExchangeProducts[i].productId,
                    wpdDailyExchangeProducts[i].storeId,
                    wpdDailyExchangeProducts[i].categoryId,
                    wpdDailyExchangeProducts[i].sourceMoneyType,
                    wpdDailyExchangeProducts[i].sourceMoneyAmount,
                    wpdDailyExchangeProducts[i].limitCount,
                    wpdDailyExchangeProducts[i].exchangedCount));
            }

            // DailyExchangeProductTarget Info.
            WebCommon.WPDDailyExchangeProductTarget[] wpdDailyExchangeProductTargets = m_accountHeroInfo.dailyExchangeProductTargets;

            for (int i = 0; i < wpdDailyExchangeProductTargets.Length; i++)
            {
                int productId = wpdDailyExchangeProductTargets[i].productId;
                // The first product with the id receives the target. A target for an unknown
                // product gives null and the Add throws.
                DailyExchangeProduct dailyExchangeProduct = Config.instance.DailyExchangeProductList.Find(a => a.ProductId == productId);

                dailyExchangeProduct.DailyExchangeProductTargetList.Add(new DailyExchangeProductTarget(
                    productId,
                    wpdDailyExchangeProductTargets[i].tradition,
                    wpdDailyExchangeProductTargets[i].exp,
                    wpdDailyExchangeProductTargets[i].ownGold,
                    wpdDailyExchangeProductTargets[i].starEssense,
                    wpdDailyExchangeProductTargets[i].heart));
            }

            // MagicPowderExchangeProduct Info.
            Config.instance.MagicPowderExchangeProductList = new List<MagicPowderExchangeProduct>();
            // Magic-powder exchange products are replaced as a flat list. Each row carries its own
            // limit and exchanged counts, and no target or child rows follow.
            WebCommon.WPDMagicPowderExchangeProduct[] wpdMagicPowderExchangeProducts = m_accountHeroInfo.magicPowderExchangeProducts;

            for (int i = 0; i < wpdMagicPowderExchangeProducts.Length; i++)
            {
                Config.instance.MagicPowderExchangeProductList.Add(new MagicPowderExchangeProduct(
                    wpdMagicPowderExchangeProducts[i].productId,
                    wpdMagicPowderExchangeProducts[i].storeId,
                    wpdMagicPowderExchangeProducts[i].categoryId,
                    wpdMagicPowderExchangeProducts[i].division,
                    wpdMagicPowderExchangeProducts[i].price,
                    wpdMagicPowderExchangeProducts[i].type,
                    wpdMagicPowderExchangeProducts[i].gearId,
                    wpdMagicPowderExchangeProducts[i].itemId,
                    wpdMagicPowderExchangeProducts[i].itemCount,
                    wpdMagicPowderExchangeProducts[i].limitCount,
                    wpdMagicPowderExchangeProducts[i].sortNo,
                    wpdMagicPowderExchangeProducts[i].exchangedCount));
            }

            // PickAvailableProduct Info.
            Config.instance.PickAvailableProductList = new List<PickAvailableProduct>();
            // Pick products are replaced as a flat list. Each carries a type, and gear-type
            // entries get a HeroGear attached in the next section.
            WebCommon.WPDPickAvailableProduct[] wpdPickAvailableProducts = m_accountHeroInfo.pickAvailableProducts;

            for (int i = 0; i < wpdPickAvailableProducts.Length; i++)
            {
                Config.instance.PickAvailableProductList.Add(new PickAvailableProduct(
                    wpdPickAvailableProducts[i].storeId,
                    wpdPickAvailableProducts[i].categoryId,
                    wpdPickAvailableProducts[i].itemId,
                    wpdPickAvailableProducts[i].sortNo,
                    wpdPickAvailableProducts[i].productNo,
                    wpdPickAvailableProducts[i].type,
                    wpdPickAvailableProducts[i].gearId,
                    wpdPickAvailableProducts[i].gearGrade));
            }

            // PickAvailableProductGear Info.
            WebCommon.WPDPickAvailableProductGear[] wpdPickAvailableProductGears = m_accountHeroInfo.pickAvailableProductGears;

            for (int i = 0; i < wpdPickAvailableProductGears.Length; i++)
            {
                int productNo = wpdPickAvailableProductGears[i].productNo;
                // The match needs the product number and the Gear type. An item-type product with
                // the same number is never chosen, and no match makes the assignment below throw.
                PickAvailableProduct pickAvailableProduct = Config.instance.PickAvailableProductList.Find(a => (a.ProductNo == productNo) && (a.Type == ItemType.Gear));

                // The gear is built from the row with an empty account-gear id. If two rows share
                // a product number, the later row's gear replaces the earlier one because this is
                // an assignment, not an Add.
                pickAvailableProduct.HeroGear = new HeroGear() {
                    
                    AccountHeroGearId = string.Empty,
                    GearId = wpdPickAvailableProductGears[i].gearId,
                    Grade = wpdPickAvailableProductGears[i].grade,
                    Owned = wpdPickAvailableProductGears[i].owned,
                    Identified = wpdPickAvailableProductGears[i].identified,
                    EnchantLevel = wpdPickAvailableProductGears[i].enchantLevel,
                    ElementalId = wpdPickAvailableProductGears[i].elemental,
                    ElementalLevel = wpdPickAvailableProductGears[i].elementalLevel,
                    SocketCount = wpdPickAvailableProductGears[i].socketCount,
                    Strength = wpdPickAvailableProductGears[i].strength,
                    Agility = wpdPickAvailableProductGears[i].agility,
                    Stamina = wpdPickAvailableProductGears[i].stamina,
                    Intelligence = wpdPickAvailableProductGears[i].intelligence,
                    MaxHp = wpdPickAvailableProductGears[i].maxHp,
                    MaxMp = wpdPickAvailableProductGears[i].maxMp,
                    PhysicalOffense = wpdPickAvailableProductGears[i].physicalOffense,
                    MagicalOffense = wpdPickAvailableProductGears[i].magicalOffense,
                    PhysicalDefense = wpdPickAvailableProductGears[i].physicalDefense,
                    MagicalDefense = wpdPickAvailableProductGears[i].magicalDefense,
                    Accuracy = wpdPickAvailableProductGears[i].accuracy,
                    Dodge = wpdPickAvailableProductGears[i].dodge,
                    Critical = wpdPickAvailableProductGears[i].critical,
                    Block = wpdPickAvailableProductGears[i].block,
                    AttackSpeed = wpdPickAvailableProductGears[i].attackSpeed,
                    MoveSpeed = wpdPickAvailableProductGears[i].moveSpeed,
                    EquipRequirementIgnored = wpdPickAvailableProductGears[i].equipRequirementIgnored,
                    PhysicalOffenseAmp = wpdPickAvailableProductGears[i].physicalOffenseAmp,
                    MagicalOffenseAmp = wpdPickAvailableProductGears[i].magicalOffenseAmp,
                    PhysicalDefenseAmp = wpdPickAvailableProductGears[i].physicalDefenseAmp,
                    MagicalDefenseAmp = wpdPickAvailableProductGears[i].magicalDefenseAmp,
                    HpAmp = wpdPickAvailableProductGears[i].hpAmp,
                    OptStrength = wpdPickAvailableProductGears[i].opt_strength,
                    OptAgility = wpdPickAvailableProductGears[i].opt_agility,
                    OptIntelligence = wpdPickAvailableProductGears[i].opt_intelligence,
                    OptStamina = wpdPickAvailableProductGears[i].opt_stamina,
                    OptMaxHp = wpdPickAvailableProductGears[i].opt_maxHp,
                    OptMaxMp = wpdPickAvailableProductGears[i].opt_maxMp,
                    OptPhysicalOffense = wpdPickAvailableProductGears[i].opt_physicalOffense,
                    OptMagicalOffense = wpdPickAvailableProductGears[i].opt_magicalOffense,
                    OptPhysicalDefense = wpdPickAvailableProductGears[i].opt_physicalDefense,
                    OptMagicalDefense = wpdPickAvailableProductGears[i].opt_magicalDefense,
                    OptAccuracy = wpdPickAvailableProductGears[i].opt_accuracy,
                    OptDodge = wpdPickAvailableProductGears[i].opt_dodge,
                    OptCritical = wpdPickAvailableProductGears[i].opt_critical,
                    OptBlock = wpdPickAvailableProductGears[i].opt_block,
                    OptAttackSpeed = wpdPickAvailableProductGears[i].opt_attackSpeed,
                    OptMoveSpeed = wpdPickAvailableProductGears[i].opt_moveSpeed,
                    OptPhysicalOffenseAmp = wpdPickAvailableProductGears[i].opt_physicalOffenseAmp,
                    OptMagicalOffenseAmp = wpdPickAvailableProductGears[i].opt_magicalOffenseAmp,
                    OptHpAmp = wpdPickAvailableProductGears[i].opt_hpAmp,
                    OptMpAmp = wpdPickAvailableProductGears[i].opt_mpAmp,
                    OptHpPerSecond = wpdPickAvailableProductGears[i].opt_hpPerSecond,
                    OptMpPerSecond = wpdPickAvailableProductGears[i].opt_mpPerSecond,
                    OptHpPerHit = wpdPickAvailableProductGears[i].opt_hpPerHit,
                    OptMpPerHit = wpdPickAvailableProductGears[i].opt_mpPerHit,
                    OptAddDamage = wpdPickAvailableProductGears[i].opt_addDamage,
                    OptDamageReduction = wpdPickAvailableProductGears[i].opt_damageReduction,
                    OptDamageReflex = wpdPickAvailableProductGears[i].opt_damageReflex,
                    OptAllStat = wpdPickAvailableProductGears[i].opt_allStat,
                    OptPhysicalDefenseAmp = wpdPickAvailableProductGears[i].opt_physicalDefenseAmp,
                    OptMagicalDefenseAmp = wpdPickAvailableProductGears[i].opt_magicalDefenseAmp, 
                    BlessStrength = wpdPickAvailableProductGears[i].bless_strength,
                    BlessAgility = wpdPickAvailableProductGears[i].bless_agility,
                    BlessIntelligence = wpdPickAvailableProductGears[i].bless_intelligence,
                    BlessStamina = wpdPickAvailableProductGears[i].bless_stamina,
                    BlessCritical = wpdPickAvailableProductGears[i].bless_critical,
                    AttrEnchantLevel = wpdPickAvailableProductGears[i].attrEnchantLevel
                };
            }

            // PickPointExchangeProduct Info.
            Config.instance.PickPointExchangeProductList = new List<PickPointExchangeProduct>();
            // Pick-point exchange products are replaced as a flat list, the same way as the
            // magic-powder exchange list.
            WebCommon.WPDPickPointExchangeProduct[] wpdPickPointExchangeProducts = m_accountHeroInfo.pickPointExchangeProducts;

            for (int i = 0; i < wpdPickPointExchangeProducts.Length; i++)
            {
                Config.instance.PickPointExchangeProductList.Add(new PickPointExchangeProduct(
                    wpdPickPointExchangeProducts[i].productId,
                    wpdPickPointExchangeProducts[i].storeId,
                    wpdPickPointExchangeProducts[i].categoryId,
                    wpdPickPointExchangeProducts[i].division,
                    wpdPickPointExchangeProducts[i].pickPoint,
                    wpdPickPointExchangeProducts[i].type,
                    wpdPickPointExchangeProducts[i].gearId,
                    wpdPickPointExchangeProducts[i].itemId,
                    wpdPickPointExchangeProducts[i].itemCount,
                    wpdPickPointExchangeProducts[i].limitCount,
                    wpdPickPointExchangeProducts[i].sortNo,
                    wpdPickPointExchangeProducts[i].exchangedCount));
            }

            // PickWarehouseSlotItem Info.
            WebCommon.WPDPickProductWarehouseSlotItem[] wpdPickProductWarehouseSlotItems = m_accountHeroInfo.pickProductWarehouseSlotItems;

            // The pick-product warehouse is filled into Character.PickProductList, starting with
            // item rows. It uses the same slot shape as the main inventory.
            for (int i = 0; i < wpdPickProductWarehouseSlotItems.Length; i++)
            {
                this.Character.PickProductList.Add(new InventorySlot()
                {
                    SlotNo = wpdPickProductWarehouseSlotItems[i].slotNo,
                    SlotItemType = wpdPickProductWarehouseSlotItems[i].slotType,
                    SlotItem = new HeroItem()
                    {
                        ItemId = wpdPickProductWarehouseSlotItems[i].cm_ItemId,
                        Owned = wpdPickProductWarehouseSlotItems[i].cm_Owned,
                    },
                    Count = wpdPickProductWarehouseSlotItems[i].cm_Count
                });
            }

            // PickWarehouseSlotGear Info.
            WebCommon.WPDPickProductWarehouseSlotGear[] wpdPickProductWarehouseSlotGears = m_accountHeroInfo.pickProductWarehouseSlotGears;
            // Gear rows for this warehouse are merged into the same list as its items.
            for (int i = 0; i < wpdPickProductWarehouseSlotGears.Length; i++)
            {
                int slotNo = wpdPickProductWarehouseSlotGears[i].slotNo;

                // As in the inventory, a gear row with a slot number below 0 is not added.
                if (slotNo > -1)
                {
                    this.Character.PickProductList.Add(new InventorySlot()
                    {
                        SlotNo = slotNo,
                        SlotItemType = ItemType.Gear,
                        SlotItem = new HeroGear()
                        {
                            AccountHeroGearId = wpdPickProductWarehouseSlotGears[i].accountHeroGearId,
                            GearId = wpdPickProductWarehouseSlotGears[i].gearId,
                            Grade = wpdPickProductWarehouseSlotGears[i].grade,
                            Owned = wpdPickProductWarehouseSlotGears[i].owned,
                            Identified = wpdPickProductWarehouseSlotGears[i].identified,
                            EnchantLevel = wpdPickProductWarehouseSlotGears[i].enchantLevel,
                            ElementalId = wpdPickProductWarehouseSlotGears[i].elemental,
                            ElementalLevel = wpdPickProductWarehouseSlotGears[i].elementalLevel,
                            SocketCount = wpdPickProductWarehouseSlotGears[i].socketCount,
                            Strength = wpdPickProductWarehouseSlotGears[i].strength,
                            Agility = wpdPickProductWarehouseSlotGears[i].agility,
                            Stamina = wpdPickProductWarehouseSlotGears[i].stamina,
                            Intelligence = wpdPickProductWarehouseSlotGears[i].intelligence,
                            MaxHp = wpdPickProductWarehouseSlotGears[i].maxHp,
                            MaxMp = wpdPickProductWarehouseSlotGears[i].maxMp,
                            PhysicalOffense = wpdPickProductWarehouseSlotGears[i].physicalOffense,
                            MagicalOffense = wpdPickProductWarehouseSlotGears[i].magicalOffense,
                            PhysicalDefense = wpdPickProductWarehouseSlotGears[i].physicalDefense,
                            MagicalDefense = wpdPickProductWarehouseSlotGears[i].magicalDefense,
                            Accuracy = wpdPickProductWarehouseSlotGears[i].accuracy,
                            Dodge = wpdPickProductWarehouseSlotGears[i].dodge,
                            Critical = wpdPickProductWarehouseSlotGears[i].critical,
                            Block = wpdPickProductWarehouseSlotGears[i].block,
                            AttackSpeed = wpdPickProductWarehouseSlotGears[i].attackSpeed,
                            MoveSpeed = wpdPickProductWarehouseSlotGears[i].moveSpeed,
                            PhysicalOffenseAmp = wpdPickProductWarehouseSlotGears[i].physicalOffenseAmp,
                            MagicalOffenseAmp = wpdPickProductWarehouseSlotGears[i].magicalOffenseAmp,
                            PhysicalDefenseAmp = wpdPickProductWarehouseSlotGears[i].physicalDefenseAmp,
                            MagicalDefenseAmp = wpdPickProductWarehouseSlotGears[i].magicalDefenseAmp,
                            HpAmp = wpdPickProductWarehouseSlotGears[i].hpAmp,
                            OptStrength = wpdPickProductWarehouseSlotGears[i].opt_strength,
                            OptAgility = wpdPickProductWarehouseSlotGears[i].opt_agility,
                            OptIntelligence = wpdPickProductWarehouseSlotGears[i].opt_intelligence,
                            OptStamina = wpdPickProductWarehouseSlotGears[i].opt_stamina,
                            OptMaxHp = wpdPickProductWarehouseSlotGears[i].opt_maxHp,
                            OptMaxMp = wpdPickProductWarehouseSlotGears[i].opt_maxMp,
                            OptPhysicalOffense = wpdPickProductWarehouseSlotGears[i].opt_physicalOffense,
                            OptMagicalOffense = wpdPickProductWarehouseSlotGears[i].opt_magicalOffense,
                            OptPhysicalDefense = wpdPickProductWarehouseSlotGears[i].opt_physicalDefense,
                            OptMagicalDefense = wpdPickProductWarehouseSlotGears[i].opt_magicalDefense,
                            OptAccuracy = wpdPickProductWarehouseSlotGears[i].opt_accuracy,
                            OptDodge = wpdPickProductWarehouseSlotGears[i].opt_dodge,
                            OptCritical = wpdPickProductWarehouseSlotGears[i].opt_critical,
                            OptBlock = wpdPickProductWarehouseSlotGears[i].opt_block,
                            OptAttackSpeed = wpdPickProductWarehouseSlotGears[i].opt_attackSpeed,
                            OptMoveSpeed = wpdPickProductWarehouseSlotGears[i].opt_moveSpeed,
                            OptPhysicalOffenseAmp = wpdPickProductWarehouseSlotGears[i].opt_physicalOffenseAmp,
                            OptMagicalOffenseAmp = wpdPickProductWarehouseSlotGears[i].opt_magicalOffenseAmp,
                            OptHpAmp = wpdPickProductWarehouseSlotGears[i].opt_hpAmp,
                            OptMpAmp = wpdPickProductWarehouseSlotGears[i].opt_mpAmp,
                            OptHpPerSecond = wpdPickProductWarehouseSlotGears[i].opt_hpPerSecond,
                            OptMpPerSecond = wpdPickProductWarehouseSlotGears[i].opt_mpPerSecond,
                            OptHpPerHit = wpdPickProductWarehouseSlotGears[i].opt_hpPerHit,
                            OptMpPerHit = wpdPickProductWarehouseSlotGears[i].opt_mpPerHit,
                            OptAddDamage = wpdPickProductWarehouseSlotGears[i].opt_addDamage,
                            OptDamageReduction = wpdPickProductWarehouseSlotGears[i].opt_damageReduction,
                            OptDamageReflex = wpdPickProductWarehouseSlotGears[i].opt_damageReflex,
                            OptAllStat = wpdPickProductWarehouseSlotGears[i].opt_allStat,
                            OptPhysicalDefenseAmp = wpdPickProductWarehouseSlotGears[i].opt_physicalDefenseAmp,
                            OptMagicalDefenseAmp = wpdPickProductWarehouseSlotGears[i].opt_magicalDefenseAmp,
                            BlessStrength = wpdPickProductWarehouseSlotGears[i].bless_strength,
                            BlessAgility = wpdPickProductWarehouseSlotGears[i].bless_agility,
                            BlessIntelligence = wpdPickProductWarehouseSlotGears[i].bless_intelligence,
                            BlessStamina = wpdPickProductWarehouseSlotGears[i].bless_stamina,
                            BlessCritical = wpdPickProductWarehouseSlotGears[i].bless_critical,
                            EquipRequirementIgnored = wpdPickProductWarehouseSlotGears[i].equipRequirementIgnored,
                            AttrEnchantLevel = wpdPickProductWarehouseSlotGears[i].attrEnchantLevel,
                        },
                        Count = 1,
                    });
                }
            }

            // The pick list gets the same ascending slot-number sort, which puts its item and gear
            // rows into one order.
            this.Character.PickProductList.Sort(delegate (InventorySlot a, InventorySlot b)
            {
                return a.SlotNo.CompareTo(b.SlotNo);
            });

            // AHAnkouTombDifficulty Info.
            WebCommon.WPDAHAnkouTombDifficulty[] wpdAHAnkouTombDifficulties = m_accountHeroInfo.ankouTombDifficulties;

            // Each row records the best point value for one Ankou tomb difficulty, keyed by
            // tradition.
            for (int i = 0; i < wpdAHAnkouTombDifficulties.Length; i++)
            {
                int tradition = wpdAHAnkouTombDifficulties[i].tradition;

                // The difficulty must exist on the shared tomb data, and it is used without a null
                // check.
                AnkouTombDifficulty ankouTombDifficulty = Config.instance.AnkouTomb.AnkouTombDifficultyList.Find(delegate (AnkouTombDifficulty a) { return (a.Tradition == tradition); });

                ankouTombDifficulty.SetBestPoint(wpdAHAnkouTombDifficulties[i].point);
            }

            // AHBossAnnihilationDifficulty Info.
            WebCommon.WPDAHBossAnnihilationDifficulty[] wpdAHBossAnnihilationDifficulties = m_accountHeroInfo.bossAnnihilationDifficulties;

            for (int i = 0; i < wpdAHBossAnnihilationDifficulties.Length; i++)
            {
                int tradition = wpdAHBossAnnihilationDifficulties[i].tradition;

                BossAnnihilationDifficulty bossAnnihilationDifficulty = Config.instance.BossAnnihilation.BossAnnihilationDifficultyList.Find(delegate (BossAnnihilationDifficulty a) { return (a.Tradition == tradition); });

                bossAnnihilationDifficulty.SetBestDamage(wpdAHBossAnnihilationDifficulties[i].damage);
            }

            // AHTradeShipDifficulty Info.
            WebCommon.WPDAHTradeShipDifficulty[] wpdAHTradeShipDifficulties = m_accountHeroInfo.tradeShipDifficulties;

            // Trade-ship results follow the same tradition-keyed pattern as the tomb and boss
            // sections, but store a point value.
            for (int i = 0; i < wpdAHTradeShipDifficulties.Length; i++)
            {
                int tradition = wpdAHTradeShipDifficulties[i].tradition;

                TradeShipDifficulty tradeShipDifficulty = Config.instance.TradeShip.TradeShipDifficultyList.Find(delegate (TradeShipDifficulty a) { return (a.Tradition == tradition); });
                tradeShipDifficulty.SetBestPoint(wpdAHTradeShipDifficulties[i].point);
            }

            // TaskEntry Info.
            Config.instance.TaskEntryList = new List<TaskEntry>();
            // The task table is replaced before any rewards load. It must be in place before the
            // menu-activation section at the end, which sets open dates on these entries.
            WebCommon.WPDTaskEntry[] wpdTaskEntries = m_accountHeroInfo.taskEntries;

            for (int i = 0; i < wpdTaskEntries.Length; i++)
            {
                Config.instance.TaskEntryList.Add(new TaskEntry(
                    wpdTaskEntries[i].entryId,
                    wpdTaskEntries[i].name,
                    wpdTaskEntries[i].nameKey,
                    wpdTaskEntries[i].isLastTask,
                    wpdTaskEntries[i].lastTaskRewardType,
                    wpdTaskEntries[i].rewardDiv1,
                    wpdTaskEntries[i].rewardDiv2,
                    wpdTaskEntries[i].rewardDiv3,
                    wpdTaskEntries[i].receivedEntryId,
                    wpdTaskEntries[i].date,
                    wpdTaskEntries[i].activationNo));
            }

            // TaskTraditionReward Info.
            WebCommon.WPDTaskTraditionReward[] wpdTaskTraditionRewards = m_accountHeroInfo.taskTraditionRewards;

            // Tradition rewards are attached by entry id. A row for an unknown entry is skipped by
            // the null check below.
            for (int i = 0; i < wpdTaskTraditionRewards.Length; i++)
            {
                int entryId = wpdTaskTraditionRewards[i].entryId;
                TaskEntry taskEntry = Config.instance.TaskEntryList.Find(delegate (TaskEntry a) { return a.EntryId == entryId; });

                // This check and the one in the chapter-reward section are the only task lookups
                // guarded against a missing entry.
                if (taskEntry != null)
                {
                    taskEntry.TaskTraditionRewardList.Add(new TaskTraditionReward(
                        entryId,
                        wpdTaskTraditionRewards[i].tradition,
                        wpdTaskTraditionRewards[i].exp,
                        wpdTaskTraditionRewards[i].ownGold,
                        wpdTaskTraditionRewards[i].famePoint,
                        wpdTaskTraditionRewards[i].achievePoint,
                        wpdTaskTraditionRewards[i].totalGoldPerCount,
                        wpdTaskTraditionRewards[i].unOwnDiaPerCount,
                        wpdTaskTraditionRewards[i].ownDia,
                        wpdTaskTraditionRewards[i].beadPowder,
                        wpdTaskTraditionRewards[i].magicPowder,
                        wpdTaskTraditionRewards[i].starEssence));
                }
            }

            // TaskMainChapterReward Info.
            WebCommon.WPDTaskMainChapterReward[] wpdTaskMainChapterRewards = m_accountHeroInfo.taskMainChapterRewards;

            for (int i = 0; i < wpdTaskMainChapterRewards.Length; i++)
            {
                int entryId = wpdTaskMainChapterRewards[i].entryId;
                TaskEntry taskEntry = Config.instance.TaskEntryList.Find(delegate (TaskEntry a) { return a.EntryId == entryId; });

                if (taskEntry != null)
                {
                    taskEntry.TaskMainChapterRewardList.Add(new TaskMainChapterReward(
                        entryId,
                        wpdTaskMainChapterRewards[i].mainChapterId,
                        wpdTaskMainChapterRewards[i].exp,
                        wpdTaskMainChapterRewards[i].ownGold,
                        wpdTaskMainChapterRewards[i].ownDia,
                        wpdTaskMainChapterRewards[i].totalGoldPerCount,
                        wpdTaskMainChapterRewards[i].unOwnDiaPerCount));
                }
            }

            // TaskRewardItem Info.
            WebCommon.WPDTaskRewardItem[] wpdTaskRewardItems = m_accountHeroInfo.taskRewardItems;

            for (int i = 0; i < wpdTaskRewardItems.Length; i++)
            {
                int entryId = wpdTaskRewardItems[i].entryId;
                // Reward items are not guarded: an item row whose entry id has no TaskEntry makes
                // Find return null and the Add throws.
                TaskEntry taskEntry = Config.instance.TaskEntryList.Find(delegate (TaskEntry a) { return a.EntryId == entryId; });

                taskEntry.TaskRewardItemList.Add(new TaskRewardItem(
                    entryId,
                    wpdTaskRewardItems[i].itemId,
                    wpdTaskRewardItems[i].count));
            }

            // DailyActiveEntry Info.
            Config.instance.DailyActiveEntryList = new List<DailyActiveEntry>();
            // Daily active entries are replaced as a flat list. Each row carries its current and
            // required object counts.
            WebCommon.WPDDailyActiveEntry[] wpdDailyActiveEntries = m_accountHeroInfo.dailyActiveEntries;

            for (int i = 0; i < wpdDailyActiveEntries.Length; i++)
            {
                Config.instance.DailyActiveEntryList.Add(new DailyActiveEntry(
                    wpdDailyActiveEntries[i].entryId,
                    wpdDailyActiveEntries[i].name,
                    wpdDailyActiveEntries[i].nameKey,
                    wpdDailyActiveEntries[i].objectType,
                    wpdDailyActiveEntries[i].objectValue,
                    wpdDailyActiveEntries[i].activePoint,
                    wpdDailyActiveEntries[i].currentObjectCount,
                    wpdDailyActiveEntries[i].objectCount));
            }

            // DailyActiveReward Info.
            Config.instance.DailyActiveRewardList = new List<DailyActiveReward>();
            // Daily active rewards are replaced first so the item section below can find them by
            // reward number.
            WebCommon.WPDDailyActiveReward[] wpdDailyActiveRewards = m_accountHeroInfo.dailyActiveRewards;

            for (int i = 0; i < wpdDailyActiveRewards.Length; i++)
            {
                Config.instance.DailyActiveRewardList.Add(new DailyActiveReward(
                    wpdDailyActiveRewards[i].rewardNo,
                    wpdDailyActiveRewards[i].activePoint,
                    wpdDailyActiveRewards[i].ownGold,
                    wpdDailyActiveRewards[i].magicPowder,
                    wpdDailyActiveRewards[i].receivedRewardNo,
                    wpdDailyActiveRewards[i].vipPoint,
                    wpdDailyActiveRewards[i].date));
            }

            // DailyActiveRewardItem Info.
            WebCommon.WPDDailyActiveRewardItem[] wpdDailyActiveRewardItems = m_accountHeroInfo.dailyActiveRewardItems;

            for (int i = 0; i < wpdDailyActiveRewardItems.Length; i++)
            {
                int rewardNo = wpdDailyActiveRewardItems[i].rewardNo;
                // The reward must exist; a row for an unknown reward number gives null and the Add
                // throws.
                DailyActiveReward dailyActiveReward = Config.instance.DailyActiveRewardList.Find(delegate (DailyActiveReward a) { return a.RewardNo == rewardNo; });

                dailyActiveReward.DailyActiveRewardItemList.Add(new DailyActiveRewardItem(
                    wpdDailyActiveRewardItems[i].rewardNo,
                    wpdDailyActiveRewardItems[i].itemId,
                    wpdDailyActiveRewardItems[i].count));
            }

            // HeroLevelReward Info.
            Config.instance.HeroLevelRewardList = new List<HeroLevelReward>();
            // Level rewards are replaced as a set and then filled with their items by reward
            // number.
            WebCommon.WPDHeroLevelReward[] wpdHeroLevelRewards = m_accountHeroInfo.heroLevelRewards;

            for (int i = 0; i < wpdHeroLevelRewards.Length; i++)
            {
                Config.instance.HeroLevelRewardList.Add(new HeroLevelReward(
                    wpdHeroLevelRewards[i].rewardNo,
                    wpdHeroLevelRewards[i].heroLevel,
                    wpdHeroLevelRewards[i].ownGold,
                    wpdHeroLevelRewards[i].magicPowder,
                    wpdHeroLevelRewards[i].receivedRewardNo));
            }

            // HeroLevelRewardItem Info.
            WebCommon.WPDHeroLevelRewardItem[] wpdHeroLevelRewardItems = m_accountHeroInfo.heroLevelRewardItems;

            for (int i = 0; i < wpdHeroLevelRewardItems.Length; i++)
            {
                int rewardNo = wpdHeroLevelRewardItems[i].rewardNo;
                HeroLevelReward heroLevelReward = Config.instance.HeroLevelRewardList.Find(delegate (HeroLevelReward a) { return a.RewardNo == rewardNo; });

                heroLevelReward.HeroLevelRewardItemList.Add(new HeroLevelRewardItem(
                    rewardNo,
                    wpdHeroLevelRewardItems[i].itemId,
                    wpdHeroLevelRewardItems[i].count));
            }

            // ContinuationLoginRewardItem Info.
            Config.instance.ContinuationLoginRewardItemList = new List<ContinuationLoginRewardItem>();
            // Continuous-login reward items form one flat list. Each row holds its own login count
            // and the reward number already received.
            WebCommon.WPDContinuationLoginRewardItem[] wpdContinuationLoginRewardItems = m_accountHeroInfo.continuationLoginRewardItems;

            for (int i = 0; i < wpdContinuationLoginRewardItems.Length; i++)
            {
                Config.instance.ContinuationLoginRewardItemList.Add(new ContinuationLoginRewardItem(
                    wpdContinuationLoginRewardItems[i].loginCount,
                    wpdContinuationLoginRewardItems[i].rewardNo,
                    wpdContinuationLoginRewardItems[i].itemId,
                    wpdContinuationLoginRewardItems[i].count,
                    wpdContinuationLoginRewardItems[i].receivedRewardNo,
                    wpdContinuationLoginRewardItems[i].date));
            }

            // AccumulateLoginReward Info.
            Config.instance.AccumulateLoginRewardList = new List<AccumulateLoginReward>();
            // Accumulated-login rewards are keyed by login count. Their items are matched on that
            // count, not on a reward number.
            WebCommon.WPDAccumulateLoginReward[] wpdAccumulateLoginRewards = m_accountHeroInfo.accumulateLoginRewards;

            for (int i = 0; i < wpdAccumulateLoginRewards.Length; i++)
            {
                Config.instance.AccumulateLoginRewardList.Add(new AccumulateLoginReward(
                    wpdAccumulateLoginRewards[i].loginCount,
                    wpdAccumulateLoginRewards[i].magicPowder,
                    wpdAccumulateLoginRewards[i].receivedLoginCount));
            }

            // AccumulateLoginRewardItem Info.
            WebCommon.WPDAccumulateLoginRewardItem[] wpdAccumulateLoginRewardItems = m_accountHeroInfo.accumulateLoginRewardItems;

            for (int i = 0; i < wpdAccumulateLoginRewardItems.Length; i++)
            {
                int loginCount = wpdAccumulateLoginRewardItems[i].loginCount;

                // For example, an item row with login count 7 goes to the reward whose LoginCount
                // is 7. A count with no reward gives null and the Add throws.
                AccumulateLoginReward accumulateLoginReward = Config.instance.AccumulateLoginRewardList.Find(delegate (AccumulateLoginReward a) { return a.LoginCount == loginCount; });

                accumulateLoginReward.AccumulateLoginRewardItemList.Add(new AccumulateLoginRewardItem(
                    loginCount,
                    wpdAccumulateLoginRewardItems[i].rewardNo,
                    wpdAccumulateLoginRewardItems[i].type,
                    wpdAccumulateLoginRewardItems[i].heroId,
                    wpdAccumulateLoginRewardItems[i].gearId,
                    wpdAccumulateLoginRewardItems[i].gearGrade,
                    wpdAccumulateLoginRewardItems[i].itemId,
                    wpdAccumulateLoginRewardItems[i].itemCount));
            }

            // DailyAccessReward Info.
            Config.instance.DailyAccessRewardList = new List<DailyAccessReward>();
            // Daily access rewards are replaced as a flat list, with no child rows.
            WebCommon.WPDDailyAccessReward[] wpdDailyAccessRewards = m_accountHeroInfo.dailyAccessRewards;

            for (int i = 0; i < wpdDailyAccessRewards.Length; i++)
            {
                Config.instance.DailyAccessRewardList.Add(new DailyAccessReward(
                    wpdDailyAccessRewards[i].rewardNo,
                    wpdDailyAccessRewards[i].accessTime,
                    wpdDailyAccessRewards[i].itemId,
                    wpdDailyAccessRewards[i].count,
                    wpdDailyAccessRewards[i].receivedRewardNo,
                    wpdDailyAccessRewards[i].date));
            }

            // Reset Constellation Step EntryList.
            for (int i = 0; i < Config.instance.ConstellationList.Count; i++)
                Config.instance.ConstellationList[i].Reset();

            // ConstellationStepEntry Info.
            WebCommon.WPDAHConstellationStepEntry[] wpdAHConstellationStepEntries = m_accountHeroInfo.constellationStepEntries;
            // Every constellation is Reset just before this loop, so only the step entries in this
            // reply mark anything as activated.
            for (int i = 0; i < wpdAHConstellationStepEntries.Length; ++i)
            {
                int constellationId = wpdAHConstellationStepEntries[i].constellationId;
                int step = wpdAHConstellationStepEntries[i].step;
                int cycle = wpdAHConstellationStepEntries[i].cycle;
                int entryId = wpdAHConstellationStepEntries[i].entryId;

                // Four lookups in a row go from constellation to step to cycle to entry. Each
                // level must exist in the shared tables, or the next lookup dereferences null.
                Constellation constellation = Config.instance.ConstellationList.Find(x => x.ConstellationId == constellationId);
                ConstellationStep step_ = constellation.ConstellationStepList.Find(x => x.Step == step);
                ConstellationCycle cycle_ = step_.ConstellationCycleList.Find(a => a.Cycle == cycle);
                ConstellationStepEntry constellationStepEntry = cycle_.ConstellationStepEntryList.Find(x => x.EntryId == entryId);
                
                // A step is marked active as soon as it has any row, even if that row's entry is
                // not yet activated.
                step_.IsActivated = true;
                constellationStepEntry.Activated = wpdAHConstellationStepEntries[i].activated;
                constellationStepEntry.CurrentFailPoint = wpdAHConstellationStepEntries[i].failPoint;

                // An activated entry sets the cycle's maximum entry to its own id, for example
                // cycle 2 and entry 4 gives InitMaxCycleEntry(2, 4). An inactive row with entry id
                // 1 gives (cycle, 0). Any other inactive row changes nothing beyond its flags.
                if (constellationStepEntry.Activated)
                    step_.InitMaxCycleEntry(cycle, entryId);
                else if (entryId == 1)
                    step_.InitMaxCycleEntry(cycle, 0);
            }

            // PetInventorySlot Info.
            WebCommon.WPDPetInventorySlot[] wpdPetInventorySlots = m_accountHeroInfo.petInventorySlots;

            // Each pet row becomes a new HeroPet with its option stats, wrapped in a
            // PetInventorySlot under the row's slot number.
            for (int i = 0; i < wpdPetInventorySlots.Length; i++)
            {
                HeroPet heroPet = new HeroPet(
                    wpdPetInventorySlots[i].accountHeroId,
                    wpdPetInventorySlots[i].accountHeroPetId,
                    wpdPetInventorySlots[i].petId,
                    wpdPetInventorySlots[i].level,
                    wpdPetInventorySlots[i].owned,
                    wpdPetInventorySlots[i].opt_dodge,
                    wpdPetInventorySlots[i].opt_damageReflex,
                    wpdPetInventorySlots[i].opt_hpAmp,
                    wpdPetInventorySlots[i].opt_hpPerHit,
                    wpdPetInventorySlots[i].opt_addDamage,
                    wpdPetInventorySlots[i].opt_damageReduction,
                    wpdPetInventorySlots[i].opt_maxHp, 
                    wpdPetInventorySlots[i].opt_accuracy,
                    wpdPetInventorySlots[i].opt_physicalOffenseAmp,
                    wpdPetInventorySlots[i].opt_magicalOffenseAmp,
                    wpdPetInventorySlots[i].opt_physicalDefenseAmp,
                    wpdPetInventorySlots[i].opt_magicalDefenseAmp);

                this.Character.PetInventorySlotList.Add(new PetInventorySlot(wpdPetInventorySlots[i].slotNo, heroPet));
            }

            // EquippedPet Info.
            WebCommon.WPDEquippedPet[] wpdEquippedPets = m_accountHeroInfo.equippedPets;

            // Equipped pets are built the same way but keyed by equip slot id. A pet listed in two
            // sections becomes two separate HeroPet objects.
            for (int i = 0; i < wpdEquippedPets.Length; i++)
            {
                HeroPet heroPet = new HeroPet(
                    wpdEquippedPets[i].accountHeroId,
                    wpdEquippedPets[i].accountHeroPetId,
                    wpdEquippedPets[i].petId,
                    wpdEquippedPets[i].level,
                    wpdEquippedPets[i].owned,
                    wpdEquippedPets[i].opt_dodge,
                    wpdEquippedPets[i].opt_damageReflex,
                    wpdEquippedPets[i].opt_hpAmp,
                    wpdEquippedPets[i].opt_hpPerHit,
                    wpdEquippedPets[i].opt_addDamage,
                    wpdEquippedPets[i].opt_damageReduction,
                    wpdEquippedPets[i].opt_maxHp,
                    wpdEquippedPets[i].opt_accuracy,
                    wpdEquippedPets[i].opt_physicalOffenseAmp,
                    wpdEquippedPets[i].opt_magicalOffenseAmp,
                    wpdEquippedPets[i].opt_physicalDefenseAmp,
                    wpdEquippedPets[i].opt_magicalDefenseAmp);

                this.Character.EquippedPetList.Add(new EquippedPet(wpdEquippedPets[i].slotId, heroPet));
            }

            // Pick Pet Warehouse Pet Info.
            WebCommon.WPDPickPetWarehouseSlot[] wpdPickPetWarehouseSlots = m_accountHeroInfo.pickPetWarehouseSlots;
            // Pets in the pick-pet warehouse reuse the PetInventorySlot type, but they go into
            // their own list on the Character.
            for (int i = 0; i < wpdPickPetWarehouseSlots.Length; ++i)
            {
                HeroPet heroPet = new HeroPet(wpdPickPetWarehouseSlots[i].accountHeroId,
                                                     wpdPickPetWarehouseSlots[i].accountHeroPetId,
                                                     wpdPickPetWarehouseSlots[i].petId,
                                                     wpdPickPetWarehouseSlots[i].level,
                                                     wpdPickPetWarehouseSlots[i].owned,
                                                     wpdPickPetWarehouseSlots[i].opt_dodge,
                                                     wpdPickPetWarehouseSlots[i].opt_damageReflex,
                                                     wpdPickPetWarehouseSlots[i].opt_hpAmp,
                                                     wpdPickPetWarehouseSlots[i].opt_hpPerHit,
                                                     wpdPickPetWarehouseSlots[i].opt_addDamage,
                                                     wpdPickPetWarehouseSlots[i].opt_damageReduction,
                                                     wpdPickPetWarehouseSlots[i].opt_maxHp,
                                                     wpdPickPetWarehouseSlots[i].opt_accuracy,
                                                     wpdPickPetWarehouseSlots[i].opt_physicalOffenseAmp,
                                                     wpdPickPetWarehouseSlots[i].opt_magicalOffenseAmp,
                                                     wpdPickPetWarehouseSlots[i].opt_physicalDefenseAmp,
                                                     wpdPickPetWarehouseSlots[i].opt_magicalDefenseAmp);
                this.Character.PickPetWarehouseSlotList.Add(new PetInventorySlot(wpdPickPetWarehouseSlots[i].slotNo, heroPet));
            }

            // BeadInventorySlot Info.
            WebCommon.WPDBeadInventorySlot[] wpdBeadInventorySlots = m_accountHeroInfo.beadInventorySlots;

            // Each bead row becomes a HeroBead with its experience, level, bead and rank ids,
            // placed in a slot by number.
            for (int i = 0; i < wpdBeadInventorySlots.Length; i++)
            {
                this.Character.BeadInventoryList.Add(new BeadInventorySlot(
                    wpdBeadInventorySlots[i].slotNo,
                    new HeroBead(wpdBeadInventorySlots[i].accountHeroBeadId,
                                                                                         wpdBeadInventorySlots[i].exp,
                                                                                         wpdBeadInventorySlots[i].level,
                                                                                         wpdBeadInventorySlots[i].beadId,
                                                                                         wpdBeadInventorySlots[i].beadRankId)));
            }

            // BeadSocket Info.
            WebCommon.WPDBeadSocket[] wpdBeadSockets = m_accountHeroInfo.beadSockets;

            // Socketed beads use the same HeroBead shape, keyed by socket id instead of slot
            // number.
            for (int i = 0; i < wpdBeadSockets.Length; i++)
            {
                this.Character.BeadSocketList.Add(new BeadSocket(
                    wpdBeadSockets[i].socketId,
                    new HeroBead(wpdBeadSockets[i].accountHeroBeadId,
                                                                                    wpdBeadSockets[i].exp,
                                                                                    wpdBeadSockets[i].level,
                                                                                    wpdBeadSockets[i].beadId,
                                                                                    wpdBeadSockets[i].beadRankId)));
            }

            // AccountHeroMenuActivation Info.
            WebCommon.WPDAccountHeroMenuActivation[] wpdAccountHeroMenuActivations = m_accountHeroInfo.accountHeroMenuActivations;
            // Each activation row sets an open date on every task entry that shares its activation
            // number. This section must run after the task table has been rebuilt above.
            for (int i = 0; i < wpdAccountHeroMenuActivations.Length; ++i)
            {
                int nActivationNo = wpdAccountHeroMenuActivations[i].activationNo;
                // FindAll returns an empty list when nothing matches. The time is still parsed in
                // that case, but no entry gets a date.
                List<TaskEntry> taskEntryList = Config.instance.TaskEntryList.FindAll(delegate (TaskEntry a) { return a.ActivationNo == nActivationNo; });

                // The time must match "yyyy-MM-dd HH:mm:ss zzz" exactly, including the offset, or
                // ParseExact throws FormatException. The invariant culture's format info is used, so
                // the device's calendar and separators do not change it.
                DateTimeOffset timeSpan = DateTimeOffset.ParseExact(wpdAccountHeroMenuActivations[i].openTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture);
                // DateTime drops the offset and keeps the clock time as written. For example,
                // 09:00 with offset +09:00 becomes 09:00 with an unspecified kind, not a UTC time.
                DateTime dt = timeSpan.DateTime;
                for (int j = 0; j < taskEntryList.Count; ++j)
                    taskEntryList[j].OpenDate = dt;
            }

            // AccountHeroVipLevelReward Info.
            WebCommon.WPDAccountHeroVipLevelReward[] wpdAccountHeroVipLevelRewards = m_accountHeroInfo.accountHeroVipLevelRewards;
            // Listed VIP levels are marked as no longer rewardable. Levels that are not listed are
            // not reset here, so they keep their current Rewardable value.
            for (int i = 0; i < wpdAccountHeroVipLevelRewards.Length; ++i)
            {
                int nVipLevel = wpdAccountHeroVipLevelRewards[i].vipLevel;
                VIPLevel vipLv = Config.instance.VIPLevelList.Find(delegate (VIPLevel a) { return a.VipLevel == nVipLevel; });

                // VIP levels missing from Config.instance.VIPLevelList are skipped, so an unknown
                // level in the reply does not stop the method.
                if (vipLv != null)
                    vipLv.Rewardable = false;
            }
        }
    }
}
