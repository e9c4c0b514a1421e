/*
 * Wraps a PDAccountHero packet into a client-side hero model that uses Unity types and resolved
 * title strings. The constructor and Update copy the packet fields into properties. The targeted
 * Update* methods then change single values, writing both the property and the kept packet, so
 * ToPDAccountHero returns the packet with those changes. Titles are looked up in
 * Config.instance.Dic, and level data and the chaotic step come from other Config.instance lists.
 */
using ClientCommon.PacketData;
using UnityEngine;

public class AccountHero
{
    /// <summary>
    /// This is the packet last passed to the constructor or Update, and the Update* methods assign
    /// their fields directly on this same object.
    /// </summary>
    PDAccountHero MyAccountHero;

    public int AccountHeroId { get; private set; }           
    public int AchieveId { get; private set; }               
    string AchieveTitleKey { get; set; }                     
    public string AchieveTitle { get; private set; }         
    public float AttackSpeed { get; set; }                   
    public PDAccountHeroGear[] EquippedGears { get; set; }   
    public int FaceId { get; private set; }                  
    public int FameId { get; private set; }                  
    string FameTitleKey { get; set; }                        
    public string FameTitle { get; private set; }            
    public int HeroId { get; private set; }                  
    public int Level { get; set; }                           
    public float MoveSpeed { get; set; }                     
    public string Name { get; private set; }                 
    public Vector3 Position { get; set; }                    
    public float RotationY { get; set; }                     
    public int Tradition { get; private set; }               
    public int Hp { get; set; }                              
    public int MaxHp { get; set; }                           
    public int HpBar { get; set; }                           
    public int Mp { get; set; }                              
    public int MaxMp { get; set; }                           

    public int PartyDungeonEnterNo { get; private set; }     
    public bool PartyDungeonReady { get; private set; }      
    public int PartyBattlePower { get; private set; }        

    public int ParticipatePetId { get; set; }                
    public bool IsRiding { get; private set; }               
    /// <summary>
    /// Id of the gear currently in the vehicle slot, or 0 when there is none; UpdateHeroItem uses
    /// it to decide whether MoveSpeed already carries a vehicle bonus.
    /// </summary>
    private int m_nVehicleId;                                
    public int MountId { get; set; }                         

    public bool IsFlying { get; private set; }               
    public int TakingOffAndLanding { get; set; }             
    public string GuildId { get; set; }                      
    public string GuildName { get; set; }                    
    public bool IsGM { get; private set; }                   
    public ChaoticStep ChaoticStep { get; set; }             
    public int CostumeId { get; set; }                       
    public bool CostumeVisible { get; set; }                 

    /// <summary>
    /// Combines tradition and level into one number, so tradition 2 at level 35 gives 235.
    /// </summary>
    public int TotalLevel { get { return Tradition * 100 + Level; } }
    public int MountTier { get; set; }

    public float StanMoveSpeed
    {
        get
        {
            // Reads the speed from the character level table row that matches this hero's id,
            // level and tradition, unlike MoveSpeed, which comes from the packet and from vehicle
            // changes.
            return  Config.instance.CharacterLevelList.Find(a => a.CharacterId == HeroId && a.Level == Level && a.Trandition == Tradition).MoveSpeed;
        }
    }

    public float TotalMoveSpeed
    {
        get
        {
            return MoveSpeed;
        }
    }

    public string ColoredName
    {
        get
        {
            // Wraps the name in a rich-text color tag built from the chaotic step's color code.
            return string.Format("<color={0}>{1}</color>", ChaoticStep.ColorCode, Name);
        }
    }

    public AccountHero(PDAccountHero accountHero)
    {
        MyAccountHero = accountHero;

        AccountHeroId = accountHero.accountHeroId;
        AchieveId = accountHero.achieveId;
        AchieveTitleKey = accountHero.achieveTitleKey;
        // The title stays empty when the packet carries no key, so no dictionary lookup is made
        // for a null or empty key.
        AchieveTitle = string.Empty;
        if(!string.IsNullOrEmpty(AchieveTitleKey))
        {
            AchieveTitle = Config.instance.Dic[AchieveTitleKey];
        }
        AttackSpeed = accountHero.attackSpeed;
        EquippedGears = accountHero.equippedGears;
        FaceId = accountHero.faceId;
        FameId = accountHero.fameId;
        FameTitleKey = accountHero.fameTitleKey;
        FameTitle = string.Empty;
        if(!string.IsNullOrEmpty(FameTitleKey))
        {
            FameTitle = Config.instance.Dic[FameTitleKey];
        } 
        HeroId = accountHero.heroId;
        Level = accountHero.level;
        MoveSpeed = accountHero.moveSpeed;
        Name = accountHero.name;
        Position = new Vector3(accountHero.position.x, accountHero.position.y, accountHero.position.z);
        RotationY = accountHero.rotationY;
        Tradition = accountHero.tradition;
        Hp = accountHero.hp;
        MaxHp = accountHero.realMaxHP;
        HpBar = accountHero.hp;
        Mp = accountHero.mp;
        MaxMp = accountHero.realMaxMP;
        IsFlying = accountHero.isFlying;
        ParticipatePetId = accountHero.participatePetId;
        IsRiding = accountHero.isRiding;
        TakingOffAndLanding = accountHero.takingOffAndLanding;
        // The chaotic step is derived from the packet's pk points through Config and is not stored
        // directly.
        ChaoticStep = Config.instance.GetChaoticStep(accountHero.pkPoint);
        GuildId = accountHero.guildId.ToString();
        GuildName = accountHero.guildName;
        IsGM = accountHero.isGM;
        CostumeId = accountHero.costumeId;
        CostumeVisible = accountHero.costumeVisible;
        MountTier = accountHero.mountTier;
    }

    /// <summary>
    /// Re-reads the same fields as the constructor from a new packet and adopts that packet as the
    /// target of later updates. ChaoticStep is not recomputed here and keeps its value until
    /// UpdatePkPoint or its setter changes it.
    /// </summary>
    public void Update(PDAccountHero accountHero)
    {
        MyAccountHero = accountHero;

        AccountHeroId = accountHero.accountHeroId;
        AchieveId = accountHero.achieveId;
        AchieveTitleKey = accountHero.achieveTitleKey;
        AchieveTitle = string.Empty;
        if (!string.IsNullOrEmpty(AchieveTitleKey))
        {
            AchieveTitle = Config.instance.Dic[AchieveTitleKey];
        }
        AttackSpeed = accountHero.attackSpeed;
        EquippedGears = accountHero.equippedGears;
        FaceId = accountHero.faceId;
        FameId = accountHero.fameId;
        FameTitleKey = accountHero.fameTitleKey;
        FameTitle = string.Empty;
        if (!string.IsNullOrEmpty(FameTitleKey))
        {
            FameTitle = Config.instance.Dic[FameTitleKey];
        }
        HeroId = accountHero.heroId;
        Level = accountHero.level;
        MoveSpeed = accountHero.moveSpeed;
        Name = accountHero.name;
        Position = new Vector3(accountHero.position.x, accountHero.position.y, accountHero.position.z);
        RotationY = accountHero.rotationY;
        Tradition = accountHero.tradition;
        Hp = accountHero.hp;
        MaxHp = accountHero.realMaxHP;
        HpBar = accountHero.hp;
        Mp = accountHero.mp;
        MaxMp = accountHero.realMaxMP;
        IsFlying = accountHero.isFlying;
        
        ParticipatePetId = accountHero.participatePetId;
        IsRiding = accountHero.isRiding;
        TakingOffAndLanding = accountHero.takingOffAndLanding;
        GuildId = accountHero.guildId.ToString();
        GuildName = accountHero.guildName;
        IsGM = accountHero.isGM;
        CostumeId = accountHero.costumeId;
        CostumeVisible = accountHero.costumeVisible;
        MountTier = accountHero.mountTier;
    }

    /// <summary>
    /// Looks up the achievement row by both id and this hero's HeroId, so the same achievement id
    /// resolves per character; the title comes from that row, not from Dic.
    /// </summary>
    public void UpdateAchieve(int nAchiveId)
    {
        Achieve achieve = Config.instance.AchieveList.Find(a => a.AchieveId == nAchiveId && a.CharacterId == HeroId);

        AchieveId = nAchiveId;
        AchieveTitleKey = achieve.TitleKey;
        AchieveTitle = achieve.Title;

        MyAccountHero.achieveId = nAchiveId;
    }

    /// <summary>
    /// Stores the raw pk points in the packet and recomputes ChaoticStep, which ColoredName uses
    /// for its color.
    /// </summary>
    public void UpdatePkPoint(int nPkPoint)
    {
        MyAccountHero.pkPoint = nPkPoint;
        ChaoticStep = Config.instance.GetChaoticStep(nPkPoint);
    }

    public void UpdateFame(int nFameId)
    {
        Fame fame = Config.instance.FameList.Find(a => a.FameId == nFameId);

        FameId = nFameId;
        FameTitleKey = fame.TitleKey;
        FameTitle = fame.Title;

        MyAccountHero.fameId = nFameId;
    }

    /// <summary>
    /// Sets tradition and level together, which changes both TotalLevel and the row that
    /// StanMoveSpeed looks up.
    /// </summary>
    public void UpdateTradition(int nTradition, int nLevel)
    {
        Tradition = nTradition;
        Level = nLevel;

        MyAccountHero.tradition = nTradition;
        MyAccountHero.level = nLevel;
    }

    public void UpdateHeroHP(int nHP)
    {
        Hp = nHP;

        MyAccountHero.hp = nHP;
    }

    /// <summary>
    /// Writes the packet's maxHP field, while the constructor and Update read realMaxHP into MaxHp.
    /// </summary>
    public void UpdateHeroMaxHP(int nMaxHP)
    {
        MaxHp = nMaxHP;

        MyAccountHero.maxHP = nMaxHP;
    }

    public void UpdateLevel(int nLevel)
    {
        Level = nLevel;

        MyAccountHero.level = nLevel;
    }

    public void SetPartyDungeonState(int nPartyDungeonEnterNo, bool bPartyDungeonReady, int nPartyDungeonBattlePower)
    {
        PartyDungeonEnterNo = nPartyDungeonEnterNo;
        PartyDungeonReady = bPartyDungeonReady;
        PartyBattlePower = nPartyDungeonBattlePower;
    }

    /// <summary>
    /// Toggles the ready flag instead of setting it, so two calls return it to its earlier value.
    /// </summary>
    public void SetPartyDungeonReady()
    {
        PartyDungeonReady = !PartyDungeonReady;
    }

    /// <summary>
    /// Only the vehicle inventory slot has any effect. Equipping a vehicle while none is recorded
    /// adds that gear's MinValue to MoveSpeed, and removing one subtracts the recorded gear's
    /// MinValue. Replacing one vehicle with another only records the new id. For example, MoveSpeed
    /// 5 with a MinValue 2 vehicle becomes 7, and unequipping returns it to 5.
    /// </summary>
    public void UpdateHeroItem(int nGearId, int nSlotId)
    {
        if (nSlotId == (int)PDInventoryPosType.vehicle)
        {
            if (nGearId == 0)
            {
                if (m_nVehicleId != 0)
                {
                    MoveSpeed -= Config.instance.GearAttrList.Find(a => a.GearId == m_nVehicleId).MinValue;
                }
            }
            else
            {
                if (m_nVehicleId == 0)
                {
                    MoveSpeed += Config.instance.GearAttrList.Find(a => a.GearId == nGearId).MinValue;
                }
            }

            // The id is recorded even when no speed change was made, so the next call compares
            // against the latest vehicle.
            m_nVehicleId = nGearId;
        }
    }

    /// <summary>
    /// Both overloads keep Position and the packet position in step; this one stores the given
    /// PDVector3 in the packet.
    /// </summary>
    public void UpdatePosition(PDVector3 vector3)
    {
        MyAccountHero.position = vector3;
        Position = new Vector3(vector3.x, vector3.y, vector3.z);
    }

    public void UpdatePosition(Vector3 vector3)
    {
        MyAccountHero.position = new PDVector3(vector3.x, vector3.y, vector3.z);
        Position = vector3;
    }

    public PDAccountHero ToPDAccountHero()
    {
        return MyAccountHero;
    }


    //유닛 생성할 수 있는 지 체크
    public bool CanCreateUser(Vector3 position)
    {
        // Compares the squared distance with 65 squared (4225) to avoid a square root. A point 60
        // units away (3600) passes, while one exactly 65 away fails because the test is strict.
        if (Vector3.SqrMagnitude(position - Position) < Mathf.Pow(65.0f, 2))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The flying and riding setters write the flag into both the property and the packet.
    /// </summary>
    public void UpdateFlying(bool isFlying)
    {
        MyAccountHero.isFlying = isFlying;
        IsFlying = isFlying;
    }

    public void UpdateRiding(bool isRiding)
    {
        MyAccountHero.isRiding = isRiding;
        IsRiding = isRiding;
    }
}
