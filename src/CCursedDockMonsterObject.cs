/*
 * Drives a dungeon monster that chases and attacks the escort NPC. Start finds the scene's
 * CCursedDockNpcControl and makes it the target. SetMasterId sets m_tempOwnership to Target and
 * reports hero ownership to the server, but only when the party master is the local player. Update
 * acts only while m_ownerShip is Target: it walks the monster toward the NPC, reporting its
 * position at most every 0.25 s, and starts AttackSequence once in range. Under Subordination it
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCursedDockMonsterObject : CMonsterObject {

    private Transform m_trnfTargetNpc;
    private Transform m_trnfMainPlayer;

    private int m_nPartyMasterId;
    private bool m_bMain;

    private CursedDockController m_cursedDockController;

    /// <summary>
    /// Only stores the id; unlike SetMasterId it claims no ownership.
    /// </summary>
    public void SetPartyMasterId(int nPartyMasterId)
    {
        m_nPartyMasterId = nPartyMasterId;
    }

    protected override void Start()
    {
        base.Start();
        m_trnfTargetNpc = GameObject.FindObjectOfType<CCursedDockNpcControl>().transform;
        m_cursedDockController = CursedDockController.Inst;
        m_trnfTarget = m_trnfTargetNpc;
    }

    public void SetMasterId(int nMasterId)
    {
        m_nPartyMasterId = nMasterId;
        // Inst is read here instead of the cached field because this can run before Start, as when
        // the controller calls it right after creating the monster.
        if(CursedDockController.Inst.PlayerId == m_nPartyMasterId)
        {
            m_tempOwnership = Ownership.Target;
            CursedDockController.Inst.SendMonsterOwnership(InstanceId, ClientCommon.MonsterOwnerType.PlayerHero);
        }
    }
    void Update () 
    {
        if (m_bCC || m_bDead || m_trnfTargetNpc == null)
        {
            return;
        }

        switch(m_ownerShip)
        {
            case Ownership.Target:
            {
                Vector3 targetPosition = new Vector3(m_trnfTargetNpc.position.x, 0, m_trnfTargetNpc.position.z);
                Vector3 monsterPosition = new Vector3(transform.position.x, 0, transform.position.z);

                // Distance is compared squared and on the ground plane, against AttackRange minus
                // 0.5. With AttackRange 2.5 the limit is 2.0 squared, which is 4, so a monster 3
                // units away (9) keeps chasing.
                if ((targetPosition - monsterPosition).sqrMagnitude > Mathf.Pow((m_monster.AttackRange - 0.5f), 2))
                {
                    m_nav.SetDestination(m_trnfTargetNpc.position);
                    if (!Running)
                    {
                        Running = true;
                    }

                    if(m_fmoveTime + 0.25f < Time.time)
                    {
                        if(m_cursedDockController != null)
                        {
                            m_cursedDockController.SendMonsterMovementEvent(InstanceId, transform.position, transform.eulerAngles.y);
                        }
                        m_fmoveTime = Time.time;
                    }
                }
                else
                {
                        // The attack starts only once. Setting the agent's destination to its own
                        // position then holds the monster in place.
                        if (!m_bAttack)
                        {
                            StartCoroutine("AttackSequence");
                            m_bInAttack = true;
                            Running = false;
                            m_nav.SetDestination(transform.position);
                        }
                }
                break;
            }
            case Ownership.Subordination:
            {
                break;
            }
        }
    }

    private void PlayerTargetDead()
    {
        // Stopping by name works because Update started AttackSequence by name.
        StopCoroutine("AttackSequence");
        m_bInAttack = true;
    }
}
