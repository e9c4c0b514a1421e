/*
 * Animator state behaviour that keeps the "loop" parameter true until the state has been entered
 * Count times, then clears it and starts counting again.
 */
using UnityEngine;

public class MultiPlayState : StateMachineBehaviour
{
	public int Count;
	private bool m_bIsUser = false;
	private int m_nCnt = 1;
	public int SkillCount
	{
		get{ return m_nCnt; }
	}
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		if(!m_bIsUser){
			if(animator.GetComponent<PlayerControl>() != null){
				m_bIsUser = true;
			}
		}

		// With Count 3 and the counter starting at 1, the first two entries keep loop true and the
		// third clears it, leaving the counter at 1 for the next cycle.
		if(m_nCnt >= Count){
			animator.SetBool("loop", false);
			m_nCnt = 0;
		}
		else{
			if(!animator.GetBool("loop"))
				animator.SetBool("loop", true);
		}
		
		m_nCnt++;
	}
	
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		
	}
	
}
