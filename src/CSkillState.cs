/*
 * Animator state behaviour that runs when a skill state is entered and exited. On enter it sends a
 * begin-cast event, then either calls SkillSequence once per hit or sends a begin-skill event. On
 * exit it applies the hit results stored for that skill. OnStateEnter caches the CPlayerObject,
 * the InGame view, the skill id and, for non-PvP objects, the PlayerControl in fields that
 * OnStateExit reads, so exit depends on an earlier enter on the same instance. In GouthanMine,
 * collection is paused and weapon and shield are shown while the state runs, and this is reversed
 * on exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSkillState : StateMachineBehaviour
{
	CPlayerObject playerObj;
	PlayerControl playerControl;
	/// <summary>
	/// Skill id chosen on enter and matched against hitResult.skillId on exit; for local players it
	/// is replaced by CastingSkillIndex rather than playerObj.SkillId.
	/// </summary>
	int m_nSkillId;
	InGame inGame;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		if (playerObj == null)
		{
			playerObj = animator.GetComponent<CPlayerObject>();
		}
		// Without a CPlayerObject nothing is sent, and the skill id and InGame reference stay as
		// they were.
		if (playerObj == null)
		{
			return;
		}
		// check location
		if(InGameController.Inst.Location == PlayerLocation.GouthanMine)
		{
			// 채집 비활성화
			playerObj.SleepCollect();
			playerObj.GetComponent<SwitchEquipment>().SetVisibleWeapon(true);
			playerObj.GetComponent<SwitchEquipment>().SetVisibleShield(true);
		}
		m_nSkillId = playerObj.SkillId;

		playerObj.SkillCount = 0;

		if (inGame == null)
		{
			inGame = FindObjectOfType(typeof(InGame)) as InGame;
		}
		if (playerObj is CPvpUserObject)
		{
			((CPvpUserObject)playerObj).Attack = true;

			// A SkillId missing from HeroSkillList is sent as is and takes the begin-skill branch,
			// as on the other path.
			HeroSkill skill = Config.instance.HeroSkillList.Find((a) => a.HeroSkillId == m_nSkillId);

			// Falls back to the caster's own position when there is no Target, so the cast event
			// gets a point either way.
			Vector3 target = ((CPvpUserObject)playerObj).Target != null ? ((CPvpUserObject)playerObj).Target.position : ((CPvpUserObject)playerObj).transform.position;
			
			InGameController controller = (InGameController)inGame.Controller;

			controller.SendPlayerBeginCastEvent(((CPvpUserObject)playerObj).AccountHeroData.AccountHeroId, m_nSkillId, animator.transform.eulerAngles.y, animator.transform.position, target);

			// Skills of type 1 take the begin-skill branch; other types call SkillSequence
			// HitCount times, so HitCount 3 gives three calls, and HitCount 0 gives no calls and
			// no begin-skill event.
			if(skill != null && skill.SkillType != 1)
			{
				for (int i = 0; i < skill.HitCount; i++)
				{
					((CPvpUserObject)playerObj).SkillSequence();
				}
			}
			else
			{
				((InGameController)inGame.Controller).SendPlayerBeginSkillEvent(playerObj.AccountHeroData.AccountHeroId, m_nSkillId);
			}
			
			// Returning here leaves playerControl unassigned for PvP objects, so OnStateExit stops
			// before the attack flags.
			return;
		}
		else
		{
			// The assignment caches PlayerControl for OnStateExit; without that component no cast
			// event is sent.
			if ((playerControl = animator.GetComponent<PlayerControl>()) == null)
			{
				return;
			}

			m_nSkillId = playerControl.CastingSkillIndex;

			HeroSkill skill = Config.instance.HeroSkillList.Find((HeroSkill a) => a.HeroSkillId == m_nSkillId);

			Vector3 target = playerControl.Target != null ? playerControl.Target.transform.position : playerControl.transform.position;

			((InGameController)inGame.Controller).SendPlayerBeginCastEvent(playerObj.AccountHeroData.AccountHeroId, playerControl.CastingSkillIndex, animator.transform.eulerAngles.y, animator.transform.position, target);
			
			if(skill != null && skill.SkillType != 1)
			{
				for(int i = 0; i < skill.HitCount; i++)
				{
					if(Config.instance.HeroSkillList.Find(a => a.HeroSkillId == playerControl.CastingSkillIndex).SkillType != 1)
					{
						playerControl.SkillSequence();
					}
				}
			}
			else
			{
				((InGameController)inGame.Controller).SendPlayerBeginSkillEvent(playerObj.AccountHeroData.AccountHeroId, playerControl.CastingSkillIndex);
			}
			
			playerControl.Attack = true;
		}

	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		if (playerObj is CPvpUserObject)
		{
			((CPvpUserObject)playerObj).Attack = false;
		}

		if(playerObj != null){

			List<ClientCommon.ServerEventBody.SEBMonsterHitEventBody> hitBodyList = new List<ClientCommon.ServerEventBody.SEBMonsterHitEventBody>();

			// Monster hits for this skill are applied and removed from SkillReceivedBodyList, as
			// hero hits are below.
			hitBodyList = playerObj.SkillReceivedBodyList.FindAll(a => a.hitResult.skillId == m_nSkillId);

			if(hitBodyList.Count != 0)
			{
				// Looping over the FindAll copy lets Remove shrink SkillReceivedBodyList without
				// shifting the loop index.
				for(int i=0; i<hitBodyList.Count; i++)
				{
					InGameController.Inst.HandleMonsterSkillHitResult(hitBodyList[i]);
					playerObj.SkillReceivedBodyList.Remove(hitBodyList[i]);
				}
			}

			List<ClientCommon.ServerEventBody.SEBHeroHitEventBody> hitPlayerBodyList = new List<ClientCommon.ServerEventBody.SEBHeroHitEventBody>();

			hitPlayerBodyList = playerObj.SkillReceivedPlayerBodyList.FindAll(a => a.hitResult.skillId == m_nSkillId);
			
			if(hitPlayerBodyList.Count != 0)
			{
				for(int i=0; i<hitPlayerBodyList.Count; i++)
				{
					InGameController.Inst.HandlePlayerHitResult(hitPlayerBodyList[i]);
					playerObj.SkillReceivedPlayerBodyList.Remove(hitPlayerBodyList[i]);
				}
			}
		}

		if(InGameController.Inst != null && InGameController.Inst.Location == PlayerLocation.GouthanMine){
			// 채집 활성화
			playerObj.AwakeCollect();
			playerObj.GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
			playerObj.GetComponent<SwitchEquipment>().SetVisibleShield(false);			
		}
		

		// PvP objects and objects without PlayerControl stop here.
		if (playerControl == null)
		{
			return;
		}

		// Attack is cleared only if the layer's current state is not tagged "attack", while the
		// button and auto-skill flags below are reset on every exit that gets this far.
		if (!animator.GetCurrentAnimatorStateInfo(layerIndex).IsTag("attack"))
		{
			playerControl.Attack = false;
		}
		playerControl.m_bAttackButton = false;
		playerControl.m_bAutoSkill = true;
	}
}
