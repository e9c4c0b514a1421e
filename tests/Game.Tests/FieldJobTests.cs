using System;
using System.Linq;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class FieldJobTests
{
    [Fact]
    public void InARegionTheHeroAttacksAMonsterWithASkillRefusedInItsCoolTimeByAutoBattleAndWithTheAttackButtonUntilItsHitAndKillAreHandled()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            // Into Region_01 through the town's portal, as the move test walks there.
            Portal portal = Config.instance.ContinentList.Find(a => a.ContinentId == 0).PortalList[0];
            TownController.Inst.FindPlayer().playerControl.AutoMoveTarget(0, GameObject.Find("Portal:" + portal.PotalId).transform.position, 0);
            run.Entered<RegionController>();
            InGameController controller = InGameController.Inst;
            CPlayerObject hero = controller.FindPlayer();
            Vector3 near = hero.transform.position + new Vector3(1, 0, 1);
            PDVector3 position = new PDVector3 { x = near.x, y = near.y, z = near.z };
            run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = new PDMonsterInstance { instanceId = 1001, monsterId = 1, monsterCharacterId = 1, nameKey = "MONSTER_NAME_0001", hp = 100, maxHP = 100, position = position, spawnedPosition = position } });
            run.StepUntil(() => controller.FindMonster(1001) != null);
            CMonsterObject monster = controller.FindMonster(1001);
            Animator animator = hero.GetComponent<Animator>();
            const string Skill0 = "Canvas/PanelMenuRightBottom2/ButtonSkill0";

            // Skill 0: the skill in slot 0 is cast, and its cool time starts.
            Tap(Skill0);
            run.StepUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsName("skill1"), 10);
            AccountHeroSkill skill = Hero.GetAccountHeroSkillBySlotId(0);
            Assert.True(skill.RemainCoolTime > 0);
            run.StepUntil(() => !hero.playerControl.Attack && !hero.playerControl.m_bAttackButton, 60);

            // Pressed again in its cool time: not cast, its cool time runs on under the button's cover.
            float fRemain = skill.RemainCoolTime;
            Tap(Skill0);
            run.Steps(10);
            Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("skill1"));
            Assert.True(skill.RemainCoolTime < fRemain && skill.RemainCoolTime > 0);
            Assert.True(Find(Skill0 + "/ImageCover").gameObject.activeSelf);

            // Auto battle: the hero takes the monster for its target and attacks it by itself, until auto is turned off.
            Toggle auto = Shown<Toggle>("Canvas/PanelMenuRight/ToggleAuto");
            auto.isOn = true;
            run.StepUntil(() => hero.playerControl.Target == monster && animator.GetCurrentAnimatorStateInfo(0).IsTag("attack"), 10);
            auto.isOn = false;
            Assert.False(hero.playerControl.m_bAuto);
            run.StepUntil(() => !hero.playerControl.Attack, 60);

            // The server's killing hit waits for the hero's attack: its hit event deals it, before the view's own delayed removal.
            run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterHit), new SEBMonsterHitEventBody { monsterInstanceId = 1001, maxHP = 100, hitResult = new PDHitResult { attacker = new PDHeroAttacker { accountHeroId = hero.AccountHeroData.AccountHeroId }, damage = 100, hpDamage = 100, position = position, removedAbnormalStateEffects = new long[0] } });
            run.StepUntil(() => hero.AttackReceiveBody != null);
            Assert.True(monster.CompareTag("Mob"));

            // The attack button: the nearest mob becomes the target and the attack state plays.
            Tap("Canvas/PanelMenuRightBottom2/ButtonAction");
            run.StepUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsTag("attack"), 10);
            Assert.Same(monster, hero.playerControl.Target);
            Assert.True(hero.playerControl.Attack);
            run.StepUntil(() => monster.CompareTag("Dead"), 30);
            Assert.Null(controller.FindMonsterData(1001));
            // the hero's hit effect plays where the hit landed
            Assert.Contains(GameObject.FindObjectsOfType<Transform>(), a => a.name.EndsWith("_attackHit") && a.position == monster.transform.position);
            run.StepUntil(() => !hero.playerControl.m_bAttackButton && !hero.playerControl.Attack, 30);

            run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterKill), new SEBMonsterKillEventBody { monsterId = 1 });
            run.StepUntil(() => Hero.MonsterKillCount == 1);
            run.StepUntil(() => monster == null && controller.FindMonster(1001) == null);
        }
    }

    [Fact]
    public void InARegionTwoMonstersOfOneKindAttackingTheHeroEachCastTheirSkillInTheirOwnCoolTime()
    {
        using (GameRun run = GameRun.Played())
        {
            // monster 1 given a skill of a long cool time (the data's monsters have none); the server lets a monster that sees the hero attack it
            LitJson.JsonData datas = run.Servers.WebReply("game", "GamePacketDatas")["gameDatas"];
            datas["monsters"][0]["monsterSkillId"] = 1;
            datas["monsterSkills"].Add(LitJson.JsonMapper.ToObject("{\"monsterSkillId\": 1, \"coolTime\": 300.0, \"skillType\": 1, \"hitCount\": 1, \"range\": 2.0, \"castRange\": 2.0}"));
            object photon = run.Servers.GetType().GetField("m_photon", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(run.Servers);
            ((LitJson.JsonData)photon.GetType().GetField("m_replies", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(photon))["SetMonsterOwnership"] = LitJson.JsonMapper.ToObject("{\"isSet\": true}");
            run.StepUntil(() => GameObject.FindObjectOfType<Town>() != null && TownController.Inst.FindPlayer() != null && !UI.IsSceneChanging);
            run.Steps(30);
            TownController.Inst.Teleport(1, Vector3.zero, 0f);
            run.Entered<RegionController>();
            Vector3 near = InGameController.Inst.FindPlayer().transform.position + new Vector3(1, 0, 1);
            PDVector3 position = new PDVector3 { x = near.x, y = near.y, z = near.z };
            foreach (long lnInstanceId in new long[] { 1001, 1002 })
                run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = new PDMonsterInstance { instanceId = lnInstanceId, monsterId = 1, monsterCharacterId = 1, nameKey = "MONSTER_NAME_0001", hp = 100, maxHP = 100, moveSpeed = 2f, attackRange = 2f, visibilityDistance = 30f, position = position, spawnedPosition = position } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null && InGameController.Inst.FindMonster(1002) != null);

            // each casts its skill once it may (3 to 9 s after it came), whatever the other cast
            Animator[] animators = new long[] { 1001, 1002 }.Select(n => InGameController.Inst.FindMonster(n).GetComponent<Animator>()).ToArray();
            bool[] cast = new bool[animators.Length];
            run.StepUntil(() =>
            {
                for (int i = 0; i < animators.Length; i++)
                    cast[i] |= animators[i].GetCurrentAnimatorStateInfo(0).IsName("skill");
                return cast.All(b => b);
            }, 900);
        }
    }

    [Fact]
    public void InARegionAMonsterTappedShowsItsTargetInfoAndAnotherHeroTappedItsPanelWhichATapOnTheGroundCloses()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            TownController.Inst.Teleport(1, Vector3.zero, 0f);
            run.Entered<RegionController>();
            Transform target = Find("Canvas/PanelGame/Target");
            Transform targetPlayer = Find("Canvas/PanelGame/TargetPlayer");

            // A monster tapped: its target info.
            PDVector3 position = new PDVector3 { x = -3, y = 0, z = 3 };
            run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = new PDMonsterInstance { instanceId = 1001, monsterId = 1, monsterCharacterId = 1, nameKey = "MONSTER_NAME_0001", level = 3, hp = 100, maxHP = 100, position = position, spawnedPosition = position } });
            run.StepUntil(() => InGameController.Inst.FindMonster(1001) != null);
            run.TapInWorld(InGameController.Inst.FindMonster(1001).transform.position);
            Assert.True(target.gameObject.activeSelf);
            Assert.Equal(InGameController.Inst.FindMonster(1001).MobData.Name, target.Find("TextName").GetComponent<Text>().text);

            // Another hero come into sight and tapped: the target player panel, which a tap on the ground closes.
            run.Enters(77, "Otherhero");
            run.TapInWorld(InGameController.Inst.FindHero(77).transform.position);
            Assert.True(targetPlayer.gameObject.activeSelf);
            Assert.Equal("Otherhero", targetPlayer.Find("TextName").GetComponent<Text>().text);
            Assert.False(target.gameObject.activeSelf);
            run.TapInWorld(new Vector3(0, 0, 10));
            Assert.False(targetPlayer.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheJoystickMovesTheHeroThenWalkingIntoThePortalEntersTheRegionItLinksTo()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            CPlayerObject hero = TownController.Inst.FindPlayer();

            // The joystick held up and right of its centre: the hero runs that way until it is let go.
            Input.Press(GameObject.Find("JoystickImg"), 40, 30);
            run.Steps(30);
            Assert.True(Vector3.Distance(new Vector3(4, 0, 3), hero.transform.position) < 0.1f);
            Input.Release();
            run.StepUntil(() => !hero.Running, 2);

            Portal portal = Config.instance.ContinentList.Find(a => a.ContinentId == 0).PortalList[0];
            hero.playerControl.AutoMoveTarget(0, GameObject.Find("Portal:" + portal.PotalId).transform.position, 0);

            run.Entered<RegionController>();
            Assert.Equal("Region_01", GameObject.FindObjectOfType<Region>().gameObject.scene.name);
            Assert.Equal(1, Hero.ContinentId);
        }
    }

    [Fact]
    public void APotionPickedIsUsedOnceInItsCoolTime()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            Transform canvas = GameObject.Find("Canvas").transform;

            // The potion slot held down opens the picker, which lists the stack of potions; the one picked is the manual potion.
            UI.OnPotionPointerDown();
            UI.OpenPotionPopup(1);
            Tap("Canvas/PanelPotion/Background/ScrollView/Viewport/Content/Potion1");
            run.StepUntil(() => Hero.ManualHpPotionId == 2600);

            // The potion button uses one; pressed again while its cool time shows, it is refused with a toast; once it has run out, used again.
            const string Potion = "Canvas/PanelMenuRight/ButtonPotion";
            Tap(Potion);
            run.StepUntil(() => Hero.GetInventoryItemCount(2600) == 19);
            run.Steps(1);
            Assert.True(Find(Potion + "/CoolTime").gameObject.activeSelf);
            Tap(Potion);
            run.StepUntil(() => Toasted("A03_TXT_270"));
            run.Steps(3);
            Assert.Equal(19, Hero.GetInventoryItemCount(2600));
            run.StepUntil(() => !Find(Potion + "/CoolTime").gameObject.activeSelf, 60);
            Tap(Potion);
            run.StepUntil(() => Hero.GetInventoryItemCount(2600) == 18);
        }
    }

    [Fact]
    public void TheHeroKilledInARegionIsRevivedInPlaceThenInTheTown()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            TownController.Inst.Teleport(1, Vector3.zero, 0f);
            run.Entered<RegionController>();
            Transform dead = GameObject.Find("Canvas").transform.Find("PanelDeadPopup");

            Action kill = () =>
            {
                CPlayerObject hero = InGameController.Inst.FindPlayer();
                run.Servers.Push((ServerEventName)(1 + (short)GameSE.HeroHit), new SEBHeroHitEventBody { accountHeroId = hero.AccountHeroData.AccountHeroId, hp = 0, maxHP = 200, hitResult = new PDHitResult { attacker = new PDMonsterAttacker { monsterInstanceId = 1001 }, damage = 200, hpDamage = 200, position = new PDVector3(), removedAbnormalStateEffects = new long[0] }, killer = new PDMonsterKiller { type = 2, instanceId = 1001 } });
                run.StepUntil(() => hero.playerControl.Dead && dead.gameObject.activeSelf);
            };

            // The dead popup's buttons: revive here (for diamonds: the new hero has no VIP revivals and no revival stone)…
            kill();
            UI.GoToRevive();
            run.StepUntil(() => !InGameController.Inst.FindPlayer().playerControl.Dead);
            Assert.False(dead.gameObject.activeSelf);
            Assert.True(InGameController.Inst is RegionController);
            Assert.Equal(200, Hero.Hp);

            // …and go to the town, revived there.
            kill();
            UI.GoToTown();
            run.Entered<TownController>();
            Assert.False(InGameController.Inst.FindPlayer().playerControl.Dead);
            Assert.Equal(0, Hero.ContinentId);

            // Killed in the region once more: the tip for the new hero (its free stat points), whose button goes to the town and opens the stat page.
            TownController.Inst.Teleport(1, Vector3.zero, 0f);
            run.Entered<RegionController>();
            kill();
            string tip = dead.Find("Image2/Tip/LowLv").gameObject.activeSelf ? dead.Find("Image2/Tip/LowLv/Text").GetComponent<Text>().text : null;
            dead.Find("Image2/Button").GetComponent<Button>().onClick.Invoke();
            run.Entered<TownController>();
            Assert.Equal(("DEAD_TIP_LOW_LEVEL_NAME_20", true), (tip, GameObject.FindObjectOfType<PopupCharacterControl>()?.transform.Find("PopupBackground/Toggles/Toggle0").GetComponent<Toggle>().isOn));
        }
    }

    [Fact]
    public void TheBuffPopupShowsTheSixthFullMoonBuffsDetail()
    {
        using (GameRun run = GameRun.Played())
        {
            LitJson.JsonData buff = new LitJson.JsonData();
            buff["buffId"] = 6;
            buff["attrId"] = 1;
            buff["value"] = 10.0;
            buff["nameKey"] = "BUFF_TXT_26_01";
            buff["descriptionKey"] = "BUFF_TXT_26_02";
            buff["colorCode"] = "";
            run.Servers.WebReply("game", "GamePacketDatas")["gameDatas"]["fullMoonBuffs"].Add(buff);
            run.StepUntil(() => GameObject.FindObjectOfType<Town>() != null && TownController.Inst.FindPlayer() != null && !UI.IsSceneChanging);
            // the full moon's sixth buff, as a lucky bag's reward gives it: its icon, 26, the first, shows its attribute
            Hero.SetFullMonBuff(6, 600f);
            UI.UpdateBuffs();
            UI.OpenBuffPopup();
            Assert.Equal(new[] { "BuffText:26" }, Find("Canvas/PanelBuff/ImageBuffInfo/Buffs").Cast<Transform>().Select(a => a.name));
        }
    }

    [Fact]
    public void TheMapWalksAHeroIntoARegionThenTeleportsItAsAVipToTheTownWhereItStaysAndToAnotherRegionWhereItsMonstersAndBuffShowAndThePortalLeadsBack()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            Transform canvas = GameObject.Find("Canvas").transform;
            const string Map = "PanelPopupMap/PopupBackground/";
            CPlayerObject hero = TownController.Inst.FindPlayer();
            // The map popup on its local tab: its Start turns the tab on, which the prefab wires to the popup, as it wires its list toggles.
            PopupMapControl OpenLocalMap()
            {
                UI.OpenMapPopup();
                run.Steps(2);
                PopupMapControl popup = GameObject.FindObjectOfType<PopupMapControl>();
                popup.OnValueChangedTab(canvas.Find(Map + "Toggles/Toggle1").GetComponent<Toggle>());
                return popup;
            }
            // The world map's tab turned on as shown, and a region's button tapped once shown (inspector-wired to its continent, as the tabs).
            void WorldMap(int nContinentId)
            {
                PopupMapControl popup = OpenLocalMap();
                Choose("Canvas/" + Map + "Toggles/Toggle0");
                popup.OnValueChangedTab(canvas.Find(Map + "Toggles/Toggle0").GetComponent<Toggle>());
                Button region = Shown<Button>("Canvas/" + Map + "Display0/ImageMap/ButtonRegion" + nContinentId);
                region.onClick.AddListener(() => popup.DisplayContinentInfo(nContinentId));
                Tap(region.transform);
            }

            // The portal list's row "Portal to Region 2" walks the new hero from where it entered to that portal's start position
            // (20,0,-20), beside it: the walk ends within its 3 units, as the Guide's, and the hero stays in the town.
            PopupMapControl map = OpenLocalMap();
            Choose("Canvas/" + Map + "Display1/ImageToggles/Toggles/ToggleMap2");
            map.OnValueChangedToggleMap(canvas.Find(Map + "Display1/ImageToggles/Toggles/ToggleMap2").GetComponent<Toggle>());
            Tap(canvas.Find(Map + "Display1/ImageToggles/Scroll View/Viewport/Content/ImageMapItem:3/Text"));
            run.Steps(600);
            Assert.True(InGameController.Inst is TownController && !hero.playerControl.m_bAutoMove && Vector3.Distance(new Vector3(20, 0, -20), hero.transform.position) < 3.1f);

            // The local map fills its frame; its NPC list's Guide row walks the new hero (no VIP level) toward him; the local map opened
            // on the way shows the path, and its close button closes it.
            map = OpenLocalMap();
            RectTransform image = (RectTransform)GameObject.FindObjectOfType<MapViewPopup>().transform.Find("Offset/Image");
            Assert.Equal(((RectTransform)image.parent).rect.width, image.rect.width * image.localScale.x, 3);
            map.OnValueChangedToggleMap(canvas.Find(Map + "Display1/ImageToggles/Toggles/ToggleMap0").GetComponent<Toggle>());
            Tap(canvas.Find(Map + "Display1/ImageToggles/Scroll View/Viewport/Content/ImageMapItem:1/Text"));
            run.Steps(3);
            Assert.True(hero.playerControl.m_bAutoMove);
            OpenLocalMap();
            image = (RectTransform)GameObject.FindObjectOfType<MapViewPopup>().transform.Find("Offset/Image");
            run.StepUntil(() => image.Cast<Transform>().Any(a => a.name == "PathIcon(Clone)" && a.gameObject.activeSelf), 30);
            Tap(canvas.Find(Map + "ButtonClose"));
            run.Steps(1);
            Assert.Null(GameObject.FindObjectOfType<PopupMapControl>());
            run.StepUntil(() => !hero.playerControl.m_bAutoMove);

            // The world map's Region 1: the hero walks into it through the town's portal.
            WorldMap(1);
            run.Entered<RegionController>();
            Assert.Equal(1, Hero.ContinentId);

            // A hero of the first VIP level that may teleport: the world map's town takes it back, where it stays; the Guide's row
            // teleports it beside him.
            Hero.VIPLevel = Config.instance.VIPLevelList.Find(a => a.TeleportEnabled).VipLevel;
            WorldMap(0);
            run.Entered<TownController>();
            hero = TownController.Inst.FindPlayer();
            Assert.False(hero.playerControl.m_bAutoMove);
            OpenLocalMap().OnValueChangedToggleMap(canvas.Find(Map + "Display1/ImageToggles/Toggles/ToggleMap0").GetComponent<Toggle>());
            Tap(canvas.Find(Map + "Display1/ImageToggles/Scroll View/Viewport/Content/ImageMapItem:1/Text"));
            run.StepUntil(() => Vector3.Distance(new Vector3(5, 0, 3), hero.transform.position) < 0.1f, 30);
            Assert.Null(GameObject.FindObjectOfType<PopupMapControl>());

            // The world map's Region 2: the hero is teleported into the region, among its monsters.
            WorldMap(2);
            run.Entered<RegionController>();
            Assert.Equal("Region_02", GameObject.FindObjectOfType<Region>().gameObject.scene.name);
            Assert.NotEmpty(GameObject.FindObjectsOfType<CMonsterObject>());
            run.Steps(10);

            // The buff button shows the VIP level's buff.
            UI.OpenBuffPopup();
            Assert.True(canvas.Find("PanelBuff").gameObject.activeSelf);
            Assert.Equal(new[] { "BuffItem:3" }, canvas.Find("PanelBuff/ImageBuffList/Grid").Cast<Transform>().Select(a => a.name));
            Assert.Equal(Config.instance.Dic["BUFF_TXT_03_01"], canvas.Find("PanelBuff/ImageBuffInfo/TextBuffName").GetComponent<Text>().text);

            // The region's portal to the town leads back there.
            Portal portal = Config.instance.ContinentList.Find(a => a.ContinentId == 2).PortalList.Find(a => Config.instance.ContinentList[0].PortalList.Exists(b => b.PotalId == a.LinkedPotalId));
            InGameController.Inst.FindPlayer().playerControl.AutoMoveTarget(2, GameObject.Find("Portal:" + portal.PotalId).transform.position, 0);
            run.Entered<TownController>();
            Assert.Equal(0, Hero.ContinentId);
        }
    }
}
