/*
 * Mutable snapshot of statue data copied from a PDGuildBattlefieldStatue packet. The constructor
 * and Update run the same assignments, so a later packet refreshes an existing object in place
 * rather than creating a new one.
 */
using System;

using ClientCommon;

public class GuildBattlefieldStatue
{
    public int AccountHeroId { get; set; }
    public int BattlePower { get; set; }
    public PacketData.PDGuildBattlefieldStatueEquippedGear[] EquippedGears { get; set; }
    public int HeroId { get; set; }
    public Guid Id { get; set; }
    public int Level { get; set; }
    public string Name { get; set; }
    public int CostumeId { get; set; }
    public bool CostumeVisible { get; set; }
    public int MountTier { get; set; }

    public GuildBattlefieldStatue(ClientCommon.PacketData.PDGuildBattlefieldStatue guildBattlefieldStatue)
    {
        AccountHeroId = guildBattlefieldStatue.accountHeroId;
        BattlePower = guildBattlefieldStatue.battlePower;
        EquippedGears = guildBattlefieldStatue.equippedGears;
        HeroId = guildBattlefieldStatue.heroId;
        Id = guildBattlefieldStatue.id;
        // Level folds tradition into the hundreds: level 45 with tradition 2 is stored as 245.
        // Update uses the same formula, so the two must change together.
        Level = guildBattlefieldStatue.level + guildBattlefieldStatue.tradition * 100;
        Name = guildBattlefieldStatue.name;
        CostumeId = guildBattlefieldStatue.costumeId;
        CostumeVisible = guildBattlefieldStatue.costumeVisible;
        MountTier = guildBattlefieldStatue.mountTier;
    }

    /// <summary>
    /// Overwrites every property, including Id, from the packet, so nothing from the previous state
    /// is kept.
    /// </summary>
    public void Update(ClientCommon.PacketData.PDGuildBattlefieldStatue guildBattlefieldStatue)
    {
        AccountHeroId = guildBattlefieldStatue.accountHeroId;
        BattlePower = guildBattlefieldStatue.battlePower;
        EquippedGears = guildBattlefieldStatue.equippedGears;
        HeroId = guildBattlefieldStatue.heroId;
        Id = guildBattlefieldStatue.id;
        Level = guildBattlefieldStatue.level + guildBattlefieldStatue.tradition * 100;
        Name = guildBattlefieldStatue.name;
        CostumeId = guildBattlefieldStatue.costumeId;
        CostumeVisible = guildBattlefieldStatue.costumeVisible;
        MountTier = guildBattlefieldStatue.mountTier;
    }
}
