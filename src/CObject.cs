/*
 * Base component for animated actors that move on a NavMeshAgent; subclasses supply damage,
 * healing, skill, abnormal-state and positioning behaviour. Movement and attacks share the m_state
 * field. UpdatePosition sets a nav destination and enters Move. Update returns to Idle once the
 * agent has stopped. UpdateAttack turns the actor and fires an attack trigger. Animator and agent
 * are looked up again where needed, so these calls can arrive before Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CObject : MonoBehaviour
{
    protected Animator m_ani;
    protected NavMeshAgent m_nav;

    protected ActorState m_state;
    protected TextMesh m_hpText;
    
    protected bool m_bDead;

    public delegate void MoveStateChangedDelegate(bool flag);
    public event MoveStateChangedDelegate OnMoveStateChanged;
    public abstract void PlayDeadSound();
    
    public abstract void UpdateSkill(float fRotationY, int nSkillId, Vector3 targetPosition);
    public abstract void RemoveObject();
    public abstract void AddDamage(int nDmg, int nCharIdx = 0, int nWeaponIdx = 0);
    public abstract void AddHp(int nHeal);

    public abstract void AddSkillDamage(int nDmg);

    public abstract void AddAbnormalState(AbnormalState abnormalState,
        long lnAbnormalStateInstanceId, int nSkillLevel, int nSkillId, int attackerid = 0);

    public abstract void RemoveAbnormalState(long lnAbnormalStateInstanceId, object body = null);

    public abstract void SetPositionByForce(Vector3 position, float fRotationY = -1);
    public abstract bool SetDestination(Vector3 position);

    protected List<AbnormalStateInstance> m_listAbnormalState = new List<AbnormalStateInstance>();


    public bool Running {
        // Unlike the setter, the getter does not look up the Animator, so reading it before m_ani
        // is assigned fails.
        get { return m_ani.GetBool("run"); }
        set {
            if (m_ani == null) {
                m_ani = GetComponent<Animator>();
            }

            if(m_ani == null)
                return;

            // The animator bool is written only when it differs, but OnMoveStateChanged fires on
            // every assignment, including repeats of the current value.
            if (m_ani.GetBool("run") == !value) {
                m_ani.SetBool("run", value);
            }
            if (OnMoveStateChanged != null) {
                OnMoveStateChanged(value);
            }
        }
    }


    protected virtual void Start()
    {
        m_nav = GetComponent<NavMeshAgent>();
        m_ani = GetComponent<Animator>();

        // The HpText child is optional; without it m_hpText stays null.
        if (transform.FindChild("HpText") == null)
        {
            return;
        }
        m_hpText = transform.FindChild("HpText").GetComponent<TextMesh>();

    }

    void Update()
    {

        switch (m_state)
        {
            case ActorState.Move:
                // A stopped agent leaves Move only once the animator's layer 0 is in a state
                // tagged Move or Ride; otherwise the check repeats on later frames. Attack and
                // other states are not changed here.
                if (m_nav.velocity.magnitude <= 0)
                {
                    if (m_ani.GetCurrentAnimatorStateInfo(0).IsTag("Move") ||
                        m_ani.GetCurrentAnimatorStateInfo(0).IsTag("Ride"))
                    {
                        Running = false;
                        m_state = ActorState.Idle;
                    }
                }
                break;


        }
    }

    public void UpdatePosition(Vector3 position) {


        // Unity's overloaded equality makes a destroyed component compare equal to null, so calls
        // on a destroyed actor return here.
        if (this == null) {
            return;
        }
        if (m_nav == null || m_ani == null)
        {
            m_nav = GetComponent<NavMeshAgent>();
            m_ani = GetComponent<Animator>();
        }

        // Move is entered only when not already moving and the target differs from the current
        // position; the destination is still assigned in every case.
        if (m_state != ActorState.Move && transform.position != position)
        {
            Running = true;
            m_state = ActorState.Move;
        }

        m_nav.destination = position;
    }


    public void UpdateAttack(int nAttackNo, float fRotationY)
    {
        m_state = ActorState.Attack;

        Vector3 r = transform.eulerAngles;
        r.y = fRotationY;
        transform.eulerAngles = r;

        if (m_ani == null)
        {
            m_ani = GetComponent<Animator>();
        }

        m_ani.SetBool("run", false);
        // Attack numbers 0 to 3 fire triggers attack1 to attack4. Any other number only stops
        // running and leaves m_state at Attack.
        switch (nAttackNo)
        {
            case 0:
                m_ani.SetTrigger("attack1");
                break;
            case 1:
                m_ani.SetTrigger("attack2");
                break;
            case 2:
                m_ani.SetTrigger("attack3");
                break;
            case 3:
                m_ani.SetTrigger("attack4");
                break;
            default:
                break;
        }
    }

}
