using System;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;
using WebCommon;
using Xunit;

public class ConfigTests
{
    // A package as the game server sends it: every table present (empty unless a test fills it),
    // every content the parse requires present with placeholder values, the optional ones absent.
    static readonly string[] OptionalContents =
    {
        "cursedDock", "teamBattlefield", "jobBattlefield", "guildBattlefield", "levelUpMasterEvent",
        "bossSlayerEvent", "chargeMasterEvent", "consumeMasterEvent", "superCashbackEvent",
        "firstChargeEvent", "levelUpPackageEvent", "levelUpPackageEvent2", "levelUpPackageEvent3",
        "dungeonKingEvent",
    };

    static object Blank(Type type)
    {
        object o = Activator.CreateInstance(type);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(string)) f.SetValue(o, "KEY");
            else if (f.FieldType.IsArray) f.SetValue(o, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            else if (f.FieldType.IsClass && Array.IndexOf(OptionalContents, f.Name) < 0) f.SetValue(o, Blank(f.FieldType));
        }
        return o;
    }

    static WPDGameDatas SmallPackage()
    {
        WPDGameDatas data = (WPDGameDatas)Blank(typeof(WPDGameDatas));
        data.gameConfig.serverTime = "2024-05-01 10:00:00 +09:00";
        return data;
    }

    static void Parse(WPDGameDatas data)
    {
        // The package travels as the server sends it: base64 of its LitJson text.
        string sent = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonMapper.ToJson(data)));
        WPDGameDatas received = new WPDGameDatas();
        received.DeserializeFromBase64String(sent);

        Config.instance.Dic["KEY"] = "placeholder";
        Config.instance.Dic["ATTR_1"] = "Strength";
        Config.instance.Dic["GRADE_2"] = "Rare";
        // The intro scene's controller, as Intro.Awake builds it (its object kept inactive, so
        // that the scene's own start does not run).
        EngineHost.Reset();
        GameObject scene = new GameObject("Intro");
        scene.SetActive(false);
        IntroController intro = new IntroController(scene.AddComponent<Intro>(), 1);
        MethodInfo parse = typeof(IntroController).GetMethod("ParseGameData", BindingFlags.NonPublic | BindingFlags.Instance);
        try { parse.Invoke(intro, new object[] { received }); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    [Fact]
    public void GameDataPackageFillsConfigTables()
    {
        WPDGameDatas data = SmallPackage();
        data.attrs = new[] { new WPDAttr { attrId = 1, name = "str", nameKey = "ATTR_1", weightingFactor = 3 } };
        WPDGrade grade = (WPDGrade)Blank(typeof(WPDGrade));
        grade.grade = 2;
        grade.nameKey = "GRADE_2";
        data.grades = new[] { grade };
        WPDContinent continent = (WPDContinent)Blank(typeof(WPDContinent));
        continent.continentId = 2;
        data.continents = new[] { continent };
        WPDRegion region = (WPDRegion)Blank(typeof(WPDRegion));
        region.regionId = 7;
        region.continentId = 2;
        data.regions = new[] { region };
        WPDMonster monster = (WPDMonster)Blank(typeof(WPDMonster));
        monster.monsterId = 11;
        monster.monsterSkillId = 5;
        data.monsters = new[] { monster };
        WPDMonsterSkill skill = (WPDMonsterSkill)Blank(typeof(WPDMonsterSkill));
        skill.monsterSkillId = 5;
        skill.coolTime = 4;
        data.monsterSkills = new[] { skill };
        data.tradeShip.enterCount = 3;

        Parse(data);

        Config config = Config.instance;
        // The screens' lookups read the names from the client texts by the rows' name keys.
        Assert.Equal("Strength", config.GetAttrName(1));
        Assert.Equal("Rare", config.GetGradeName(2));
        Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), config.GameConfig.ServerTime);
        Assert.Equal(7, config.ContinentList.Find(a => a.ContinentId == 2).RegionList[0].RegionId);
        Assert.Equal(5, config.MonsterList[0].MonsterSkillList[0].MonsterSkillId);
        Assert.Equal(3, config.TradeShip.EnterCount);
        Assert.Null(config.TeamBattlefield);
    }

    [Fact]
    public void GearSkillDegreeStepRaisesWeaponOffense()
    {
        WPDGameDatas data = SmallPackage();
        WPDGearType gearType = (WPDGearType)Blank(typeof(WPDGearType));
        gearType.gearType = 3;
        gearType.category = 6;
        data.gearTypes = new[] { gearType };
        WPDGear gear = (WPDGear)Blank(typeof(WPDGear));
        gear.gearId = 100;
        gear.gearType = 3;
        data.gears = new[] { gear };
        data.gearGrades = new[] { new WPDGearGrade { gearId = 100, grade = 2, maxSkillDegree = 10 } };
        data.gearSkillDegreeSteps = new[] { new WPDGearSkillDegreeStep { gearId = 100, grade = 2, step = 1, requiredSkillDegree = 5, offenseFactor = 1.5f } };

        Parse(data);

        HeroGear heroGear = new HeroGear { GearId = 100, Grade = 2, PhysicalOffense = 100, SkillDegree = 4 };
        Assert.Equal(100, heroGear.PhysicalOffense);
        heroGear.SkillDegree = 5;
        Assert.Equal(150, heroGear.PhysicalOffense);
    }

    [Fact]
    public void ItemUsesCountPerServerDay()
    {
        WPDGameDatas data = SmallPackage();
        data.itemTypes = new[] { new WPDItemType { itemType = ItemType.ATONE_POTION, nameKey = "KEY", dailyUseMaxCount = 3 } };

        Parse(data);

        // The potion's reply carries the server's date: uses add up within a day and start again
        // on the next; the screens offer what is left of today's limit.
        Config config = Config.instance;
        Assert.Equal(2, config.AddItemTypeUseCount(new DateTime(2024, 5, 1), ItemType.ATONE_POTION, 2));
        Assert.Equal(1, config.GetItemTypeRemainCount(ItemType.ATONE_POTION));
        Assert.Equal(1, config.AddItemTypeUseCount(new DateTime(2024, 5, 2), ItemType.ATONE_POTION, 1));
        Assert.Equal(3, config.GetItemTypeRemainCount(ItemType.ATONE_POTION));
    }

    [Fact]
    public void AmplifyingAttributesShowAsPercent()
    {
        // Amplifying attributes are kept in ten-thousandths, as the pet screens divide them.
        Assert.Equal("15%", Config.instance.FormatAttributeValue((int)Attribute.PhysicalOffenseAmp, 1500));
        Assert.Equal("1500", Config.instance.FormatAttributeValue((int)Attribute.PhysicalOffense, 1500));
    }
}
