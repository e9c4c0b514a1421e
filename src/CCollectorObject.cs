/*
 * Mirrors an owner player's movement and collecting state on a separately animated attached
 * object. SetOwner subscribes SetRunningAnimation and SetCollectingAnimation to the player's
 * change events, and both handlers do nothing while this object is inactive. SleepCollector and
 * AwakeCollector therefore decide whether those events take effect.
 */
using UnityEngine;

public class CCollectorObject : MonoBehaviour
{
	Animator m_animator;
	Animator m_ownerAnimator;
	Transform m_trnfEffect;

	public bool IsCollect
	{
		get;
		private set;
	}

	void Awake()
	{
		m_animator = GetComponent<Animator>();
		// The effect is looked up under the first MeshRenderer found among the children, and
		// SetCollectingAnimation uses it, so Awake must have run first.
		m_trnfEffect = transform.GetComponentInChildren<MeshRenderer>().transform.Find("pos_fx/mflyff_collector");
	}

	public void SetOwner(CPlayerObject playerObject)
	{
		m_ownerAnimator = playerObject.GetComponent<Animator>();
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(Vector3.zero);

		playerObject.OnMoveStateChanged += SetRunningAnimation;
		playerObject.OnChangeCollectState += SetCollectingAnimation;
	}

	public void SetRunningAnimation(bool flag)
	{
		if (!transform.gameObject.activeSelf) return;

		m_animator.SetBool("run", flag);
		// Every running change, true or false, also hides the owner's weapon and shield.
		m_ownerAnimator.GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
		m_ownerAnimator.GetComponent<SwitchEquipment>().SetVisibleShield(false);
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(Vector3.zero);
	}

	public void SetCollectingAnimation(bool flag)
	{
		if (!transform.gameObject.activeSelf) return;

		m_trnfEffect.gameObject.SetActive(flag);
		m_animator.SetBool("collect", flag);
	}

	public void SleepCollector()
	{
		gameObject.SetActive(false);
	}

	public void AwakeCollector()
	{
		gameObject.SetActive(true);

		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
}
