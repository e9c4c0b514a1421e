/*
 * Handles a monster entering its skill animation state. It resets the skill count, broadcasts a
 * begin-cast event with the target's position, and then looks up the monster's skill in Config.
 * Type 1 skills are announced with a begin-skill event, and other types run the skill sequence
 * locally. On exit, Attack is cleared unless the animator's current state is still tagged
 * "attack".
 */
using UnityEngine;

public class CMonsterSkillState : StateMachineBehaviour
{
	private CMonsterObject monster;
	private int m_nSkillId;
	private InGame inGame;

    #region METHODS
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if ((monster = animator.GetComponent<CMonsterObject> ()) == null)
			return;

		//..Skill Count  reset
		monster.SkillCount = 0;

		if (inGame == null) {
			inGame = GameObject.FindObjectOfType<InGame> ();
		}

		// With no target, Vector3.zero is sent as the cast point.
		Vector3 vc = (monster.Target != null) ? monster.Target.transform.position : Vector3.zero;
		//send data to Other Player(who have owner right)
		(inGame.Controller as InGameController).SendMonsterBeginCastEvent(
			(int)monster.InstanceId, 
			animator.transform.eulerAngles.y, 
			animator.transform.position,
			vc);

		// If the monster id is not in the config list, the method returns before Attack is set to
		// true.
		Monster vMonster = Config.instance.MonsterList.Find(mon => mon.MonsterId == monster.MobData.MonsterId);
		if( vMonster == null )
			return;

		m_nSkillId = vMonster.MonsterSkillId;
		MonsterSkill vSkill = vMonster.MonsterSkillList.Find(ms => ms.MonsterSkillId == m_nSkillId);

		// Every type other than 1 calls SkillSequence once per hit. For example, HitCount 3 means
		// three calls in this same frame.
		if( vSkill.SkillType != 1 ) {
			for( int i=0; i<vSkill.HitCount; i++ ) {
				monster.SkillSequence( vSkill );
			}
		} else {
			((InGameController)inGame.Controller).SendMonsterBeginSkillEvent
				((int)monster.InstanceId, m_nSkillId);
		}
		monster.Attack = true;
    }

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (monster == null) {
			return;
		}

		//..Idle 상태 머신에서는 Attack을 해제하지 않기 때문에 각각의 상태머신에서 따로 처리한다.
		if (animator.GetCurrentAnimatorStateInfo (layerIndex).IsTag ("attack") == false) {
			monster.Attack = false;
		}
    }
    #endregion
}
