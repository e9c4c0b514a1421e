/*
 * Resolves which monsters and heroes a hero skill hits and reports them in one skill-hit event.
 * Init stores the skill data and chooses a path. For HitTarget 2, a coroutine waits HitDelay, adds
 * a short-lived trigger collider shaped by AreaType, and lets OnTriggerEnter fill the two id
 * lists. For any other HitTarget, an empty hit event is sent at once. The lists are converted to
 * arrays only after the collider is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSkillObject : MonoBehaviour
{
	private HeroSkill	m_skill;
	private int			m_nAttackNo;
	private int			m_nAttackerId;
	private List<long>	monsterInstanceId = new List<long>();
	private List<int>	heroInstanceId = new List<int>();
	private bool m_bSendType = true;

	public void Init(int nAttackerId, HeroSkill heroskill, int nSkillIdx, bool bSendType = true)
	{
		m_skill = heroskill;
		m_nAttackNo = nSkillIdx;
		m_nAttackerId = nAttackerId;
		m_bSendType = bSendType;

		// Any HitTarget other than 2 reports a hit with empty monster and hero arrays.
		if (heroskill.HitTarget == 2) {
			StartCoroutine ("SetCollider");
        } else {
			long[] vlong = new long[0];
			int[] vint = new int[0];
			InGameController.Inst.SendPlayerSkillHitEvent (m_nAttackerId, vlong, m_nAttackNo, vint, bSendType);
		}
    }

	IEnumerator SetCollider()
	{
		yield return new WaitForSeconds(m_skill.HitDelay);

		// Type 1 is a capsule of height 5 with the skill's radius, and type 3 is a box of Width ×
		// 5 × Height. Both move the object forward by AreaDistance before detecting.
		switch( m_skill.AreaType ) { 
		case 1: // circle area
			CapsuleCollider capsuleCol = gameObject.AddComponent<CapsuleCollider>();
			capsuleCol.isTrigger = true;
			capsuleCol.height = 5.0f;
			capsuleCol.radius = m_skill.Radius;
			gameObject.transform.position = gameObject.transform.position + gameObject.transform.forward * m_skill.AreaDistance;
			break;
		case 3: // rectangle area
			BoxCollider boxCol = gameObject.AddComponent<BoxCollider> ();
			boxCol.isTrigger = true;
			Vector3 vc3 = new Vector3 (m_skill.Width, 5.0f, m_skill.Height);
			boxCol.size = vc3;
			gameObject.transform.position = gameObject.transform.position + gameObject.transform.forward * m_skill.AreaDistance;
			break;
		}
		// The trigger stays active for 0.05 s, which is the only window in which OnTriggerEnter
		// can add ids.
		yield return new WaitForSeconds(0.05f);
		switch( m_skill.AreaType ) { 
		// AreaType 2 adds no collider, so nothing needs disabling and the lists stay empty.
		case 2:
			break;
		case 1:
			CapsuleCollider capsuleCol = gameObject.GetComponent<CapsuleCollider>();
			capsuleCol.enabled = false;
			break;
		case 3:
			BoxCollider boxCol = gameObject.GetComponent<BoxCollider> ();
			boxCol.enabled = false;
			break;
		}

		
		long[] monsterArr = new long[monsterInstanceId.Count];
		monsterInstanceId.CopyTo(monsterArr);

		int[] heroArr = new int[heroInstanceId.Count];
		heroInstanceId.CopyTo(heroArr);

		// Send EventMessage to other Players.
		InGameController.Inst.SendPlayerSkillHitEvent(m_nAttackerId, monsterArr, m_nAttackNo, heroArr, m_bSendType);
	}
	void OnTriggerEnter(Collider col)
	{
		// Only colliders tagged "Mob" are counted. If no CMonsterObject is found, the collider is
		// read as a CPlayerObject hero.
		if ( col.CompareTag("Mob") ) {
			Vector3 vc = col.transform.position;
			// Flattening the height makes the angle test depend only on horizontal direction.
			vc.y = this.transform.position.y;
			CMonsterObject mon = col.GetComponent<CMonsterObject>();
			switch (m_skill.AreaType) {
			case 1:
				// Vector3.Angle is unsigned, so an Angle of 45 accepts targets up to 45° to either
				// side of forward.
				if (Vector3.Angle (this.transform.forward, vc - transform.position) < m_skill.Angle) {
					if (!string.IsNullOrEmpty (m_skill.HitEffect)) {
					}
					if (mon != null) {
						monsterInstanceId.Add (mon.InstanceId);
					} else {
						CPlayerObject player = col.GetComponent<CPlayerObject> ();
						heroInstanceId.Add (player.AccountHeroData.AccountHeroId);
					}
				}
				break;
			case 3:
				if (mon != null) {
						monsterInstanceId.Add (mon.InstanceId);
					} else {
						CPlayerObject player = col.GetComponent<CPlayerObject> ();
						heroInstanceId.Add (player.AccountHeroData.AccountHeroId);
					}
				break;
			}
		}
	}
}
