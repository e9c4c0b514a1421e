/*
 * Syncs monster attack animation states, but only on the client whose ownership of the monster is
 * Target. That client sends a begin-attack event and, when the target is in range, a hit event. On
 * exit, the Attack flag is cleared unless the animator's current state is still tagged as an
 * attack.
 */
using UnityEngine;

public class CMonsterAttackState : StateMachineBehaviour
{
    #region CONFIGURATION
    private CMonsterObject monsterObject;
	private InGame inGame = null;

	private PlayerLocation location = PlayerLocation.None;
    #endregion
    
    #region METHODS
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(monsterObject == null)
			monsterObject = animator.GetComponent<CMonsterObject> ();

		if (monsterObject == null)
			return;

		// Non-owning clients do nothing on entry and leave Attack unchanged.
		if (monsterObject.OwnerShip == Ownership.Target) {
			monsterObject.Attack = true;
			if (inGame == null) {
				inGame = GameObject.FindObjectOfType<InGame> ();
			}

			((InGameController)inGame.Controller).SendMonsterBeginAttackEvent
                        (monsterObject.InstanceId, 0, animator.transform.position, animator.transform.rotation.eulerAngles.y);
			// The hit is sent only when the target is closer than 3 units. For example, a distance
			// of 2.9 sends the event, while exactly 3.0 does not.
			if (monsterObject.Target != null && Vector3.Distance (monsterObject.transform.position, monsterObject.Target.position) < 3f) {
				((InGameController)inGame.Controller).SendMonsterAttackHitEvent (monsterObject.InstanceId);
			}
		}
    }

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (monsterObject == null)
			return;

		if (animator.GetCurrentAnimatorStateInfo (layerIndex).IsTag ("attack") == false) {
			monsterObject.Attack = false;
		}
	}
    #endregion
}
