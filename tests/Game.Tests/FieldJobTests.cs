using System;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FieldJobTests
{
    [Fact]
    public void TheHeroAttacksAMonsterUntilItsHitAndKillAreHandled()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            InGameController controller = InGameController.Inst;
            PDVector3 position = new PDVector3 { x = 1, z = 1 };
            run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterEnter), new SEBMonsterAddEventBody { monster = new PDMonsterInstance { instanceId = 1001, monsterId = 1, monsterCharacterId = 1, nameKey = "MONSTER_NAME_0001", hp = 100, maxHP = 100, position = position, spawnedPosition = position } });
            run.StepUntil(() => controller.FindMonster(1001) != null);
            CMonsterObject monster = controller.FindMonster(1001);
            CPlayerObject hero = controller.FindPlayer();
            Animator animator = hero.GetComponent<Animator>();

            // The server's killing hit waits for the hero's attack: its hit event deals it, before the view's own delayed removal.
            run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterHit), new SEBMonsterHitEventBody { monsterInstanceId = 1001, maxHP = 100, hitResult = new PDHitResult { attacker = new PDHeroAttacker { accountHeroId = hero.AccountHeroData.AccountHeroId }, damage = 100, hpDamage = 100, position = position, removedAbnormalStateEffects = new long[0] } });
            run.StepUntil(() => hero.AttackReceiveBody != null);
            Assert.True(monster.CompareTag("Mob"));

            // The attack button: the nearest mob becomes the target and the attack state plays.
            GameObject.Find("Canvas").transform.Find("PanelMenuRightBottom2/ButtonAction").GetComponent<Button>().onClick.Invoke();
            run.StepUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsTag("attack"), 10);
            Assert.Same(monster, hero.playerControl.Target);
            Assert.True(hero.playerControl.Attack);
            run.StepUntil(() => monster.CompareTag("Dead"), 30);
            Assert.Null(controller.FindMonsterData(1001));
            run.StepUntil(() => !hero.playerControl.m_bAttackButton && !hero.playerControl.Attack, 30);

            run.Servers.Push((ServerEventName)(1 + (short)GameSE.MonsterKill), new SEBMonsterKillEventBody { monsterId = 1 });
            run.StepUntil(() => Config.instance.SelectedPlayCharacter.MonsterKillCount == 1);
            run.StepUntil(() => monster == null && controller.FindMonster(1001) == null);
        }
    }

    [Fact]
    public void WalkingIntoThePortalEntersTheRegionItLinksTo()
    {
        using (GameRun run = GameRun.InTown())
        {
            run.Steps(30);
            Portal portal = Config.instance.ContinentList.Find(a => a.ContinentId == 0).PortalList[0];
            TownController.Inst.FindPlayer().playerControl.AutoMoveTarget(0, new Vector3(portal.StartXPosition, portal.StartYPosition, portal.StartZPosition));

            run.StepUntil(() => InGameController.Inst is RegionController && InGameController.Inst.FindPlayer() != null && !GameObject.FindObjectOfType<GameUI>().IsSceneChanging);
            Assert.Equal("Region_01", GameObject.FindObjectOfType<Region>().gameObject.scene.name);
            Assert.Equal(1, Config.instance.SelectedPlayCharacter.ContinentId);
        }
    }
}
