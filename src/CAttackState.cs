/*
 * Drives network sync for player attack animation states. On entering a state, it caches the
 * player object and finds the attack index from the state name. A PvP user object then sends
 * begin-attack and hit events under its own hero id, and a locally controlled object sends them
 * under id 0 with a hit type. In GouthanMine, gathering sleeps and weapon and shield are shown for
 * the attack. On exit these are reversed and the attack flags are reset.
 */
using UnityEngine;

public class CAttackState : StateMachineBehaviour
{
    #region CONFIGURATION
    
	private PlayerControl playerControl;
	private CPlayerObject playerObject;
	private InGame inGame;
    #endregion
    
    #region METHODS
	/// <summary>
	/// playerObject and inGame are looked up once and then reused on every later entry into this
	/// state.
	/// </summary>
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(playerObject == null)
			playerObject = animator.GetComponent<CPlayerObject> ();

		if (playerObject == null)
			return;

		// This pairs with the GouthanMine block in OnStateExit, which wakes gathering and hides
		// the weapon and shield again.
		if (InGameController.Inst.Location == PlayerLocation.GouthanMine) {
			playerObject.SleepCollect ();
			playerObject.GetComponent<SwitchEquipment> ().SetVisibleWeapon (true);
			playerObject.GetComponent<SwitchEquipment> ().SetVisibleShield (true);
		}

		
		int indexAttack = 0;
		if( inGame == null ) {
			inGame = GameObject.FindObjectOfType<InGame>();
		}
		// The index stays 0 unless the state is named attack0 to attack3. For example, a state
		// named "attack2" yields 2, and "attack7" falls back to 0.
		for( int i = 0; i < 4; i++ )
		{
			if( stateInfo.IsName("attack" + i) )
			{
				indexAttack = i;
				break;
			}
		}

		// After sending its events, a PvP user does not return here; it still reaches the
		// PlayerControl check below.
		if( playerObject is CPvpUserObject )
		{
			((CPvpUserObject)playerObject).Attack = true;

			Vector3 vc = (((CPvpUserObject)playerObject).Target != null) ? ((CPvpUserObject)playerObject).Target.position : Vector3.zero;
			//..Sync Attack
			(inGame.Controller as InGameController).SendPlayerBeginAttackEvent
				(playerObject.AccountHeroData.AccountHeroId, indexAttack, animator.transform.position, animator.transform.eulerAngles.y);

			// A hit event, with type 1, is sent only when a target exists. Otherwise only the
			// begin-attack event goes out.
			if( ((CPvpUserObject)playerObject).Target != null ) 
			{
                ((InGameController)inGame.Controller).SendPlayerAttackHitEvent(
                    playerObject.AccountHeroData.AccountHeroId, 
                    ((CPvpUserObject)playerObject).TargetInstanceId, 
                    1);
			}
		}

		// playerControl is reassigned on every entry. OnStateExit relies on this value to decide
		// whether to reset input flags.
		if ((playerControl = animator.GetComponent<PlayerControl> ()) == null)
			return;
		
		//..Target Set.
		playerObject.PredictableTarget = true;

		//..Sync Attack
		Vector3 v3 = (playerControl.Target != null) ? playerControl.Target.transform.position : Vector3.zero;
		((InGameController)inGame.Controller).SendPlayerBeginAttackEvent(0, indexAttack, animator.transform.position, animator.transform.eulerAngles.y);

		// The hit type is 1 when the target is a CPlayerObject and 2 for any other target, such as
		// a monster.
		if ( playerControl.Target != null ) {
			if( playerControl.Target is CPlayerObject ) {
				((InGameController)inGame.Controller).SendPlayerAttackHitEvent(0, playerControl.TargetInstanceId, 1);
			} else {
				((InGameController)inGame.Controller).SendPlayerAttackHitEvent(0, playerControl.TargetInstanceId, 2);
			}
		}

		playerControl.Attack = true;
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		if( playerObject is CPvpUserObject )
		{
			((CPvpUserObject)playerObject).Attack = false;
		}

		if (InGameController.Inst.Location == PlayerLocation.GouthanMine) {
			playerObject.AwakeCollect ();
			playerObject.GetComponent<SwitchEquipment> ().SetVisibleWeapon (false);
			playerObject.GetComponent<SwitchEquipment> ().SetVisibleShield (false);
		}
		
		if (playerControl == null)
			return;

		// The flag is kept while the animator's current state is still tagged "attack", so chained
		// attacks do not drop it between states.
		if (animator.GetCurrentAnimatorStateInfo (layerIndex).IsTag ("attack") == false) {
			playerControl.Attack = false;
		}
		
		// Leaving an attack clears the pending button press and turns auto-attack on.
		playerControl.m_bAttackButton = false;
		playerControl.m_bAutoAttack = true;
	}
    #endregion
}
