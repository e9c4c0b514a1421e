/*
 * Animator state behaviour that hides weapon and shield while the vehicle state is active and sets
 * their visibility again on exit. The SwitchEquipment component is looked up lazily and cached; if
 * the GameObject has none, neither callback changes equipment.
 */
using UnityEngine;

public class CVehicleState : StateMachineBehaviour
{
    private SwitchEquipment _switchEquipment;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_switchEquipment == null)
        {
            _switchEquipment = animator.gameObject.GetComponent<SwitchEquipment>();
        }

        if (_switchEquipment != null)
        {
            _switchEquipment.SetVisibleWeapon(false);
            _switchEquipment.SetVisibleShield(false);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_switchEquipment == null)
        {
            _switchEquipment = animator.gameObject.GetComponent<SwitchEquipment>();
        }

        if (_switchEquipment != null)
        {
            // Hidden when the layer's current state is tagged "Dig", shown otherwise.
            _switchEquipment.SetVisibleWeapon(!animator.GetCurrentAnimatorStateInfo(layerIndex).IsTag("Dig")); 
            _switchEquipment.SetVisibleShield(!animator.GetCurrentAnimatorStateInfo(layerIndex).IsTag("Dig")); 
        }

		if (_switchEquipment != null)
		{
			// Runs right after the Dig-based calls and sets both again, so the final visibility
			// depends on location: hidden in GouthanMine, shown elsewhere.
			_switchEquipment.SetVisibleWeapon(!(InGameController.Inst.Location == PlayerLocation.GouthanMine)); 
			_switchEquipment.SetVisibleShield(!(InGameController.Inst.Location == PlayerLocation.GouthanMine)); 
		}
    }
}
