/*
 * Monster object that keeps abnormal states only as instance records and takes damage by lowering
 * its monster data's Hp. AddAbnormalState stores just the state and its instance id; skill level,
 * skill id and attacker are not used.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTradeShipObject : CMonsterObject
{
	

	public CTradeShipObject()
		: base()
	{
    }

    private void Start()
    {
        base.Start();
    }

    public override void AddAbnormalState(AbnormalState abnormalState, long lnAbnormalStateInstanceId, int nSkillLevel, int nSkillId, int attackerid = 0)
    {
        AbnormalStateInstance abnormalStateInstance = new AbnormalStateInstance();
        abnormalStateInstance.abnormalStateInstance = abnormalState;
        abnormalStateInstance.AbnormalStateInstanceId = lnAbnormalStateInstanceId;
        // No duplicate check: adding the same id twice makes two records, and RemoveAbnormalState
        // drops only the first one found.
        m_listAbnormalState.Add(abnormalStateInstance);
    }

    public override void RemoveAbnormalState(long lnAbnormalStateInstanceId, object body = null)
    {
        AbnormalStateInstance findInstance = m_listAbnormalState.Find((AbnormalStateInstance a) => a.AbnormalStateInstanceId == lnAbnormalStateInstanceId);
        if (findInstance != null)
        {
            m_listAbnormalState.Remove(findInstance);
        }
    }

	public override void AddDamage(int nDmg, int nCharIdx = 0, int nWeaponIdx = 0)
	{
	    if(m_mob != null)
	    {
	        // No clamp at zero: 10 Hp hit for 25 leaves -15.
	        m_mob.Hp -= nDmg;
	    }
	}
}
