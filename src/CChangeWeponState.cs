/*
 * Resets the animator's "change" bool when the weapon-change state exits.
 */
using UnityEngine;

public class CChangeWeponState : StateMachineBehaviour
{
    #region METHODS
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		animator.SetBool("change", false);
    }
    #endregion
}
