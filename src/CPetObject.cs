/*
 * Drives a pet that follows its owner player on the nav mesh and can be ridden. SetOwner must run
 * first: it stores the owner, copies its agent speed and subscribes to speed changes. While the
 * pet is not ridden, Update steers it toward the owner. StartRiding disables the agent, parents
 * the pet under the owner's SkinTransform and lets the owner's move events drive the run
 * animation. EndRiding reverses this, and Kill ends riding, unsubscribes and destroys the pet.
 */
using UnityEngine;

public class CPetObject : MonoBehaviour, IRidingObject
{
    public bool IsRiding
    {
        get;
        private set;
    }

    public NavMeshAgent NavAgent
    {
        get
        {
            return m_nav;
        }
    }

    public Vector3 Position
    {
        get
        {
            return transform.position;
        }
        set
        {
            // The agent is off during the move so it cannot pull the pet back to its old nav
            // position.
            m_nav.enabled = false;
            transform.position = value;
            m_nav.enabled = true;
        }
    }

    public Transform RidePositionTransform { get; private set; }

    private Animator m_animator;
    private NavMeshAgent m_nav;
    private CPlayerObject m_ownerPlayer;

    private void Awake()
    {
        // Riding position setting
        RidePositionTransform = transform.Find("Bip01/pos_Ride");

        m_animator = GetComponent<Animator>();
        m_nav = GetComponent<NavMeshAgent>();

        // Chasing setting
        m_nav.stoppingDistance = 3.0f;
    }

    private void Update()
    {
        if (!IsRiding && null != m_ownerPlayer)
        {
            // Chasing owner player
            m_nav.SetDestination(m_ownerPlayer.transform.position);

            // A squared speed above 1 means moving faster than 1 unit per second.
            SetRunningAnimation(m_nav.velocity.sqrMagnitude > 1.0f);
        }
    }

    public void SetOwner(CPlayerObject owner)
    {
        if (null == RidePositionTransform)
            RidePositionTransform = transform.Find("Bip01/pos_Ride");

        m_ownerPlayer = owner;
        // synch player nav speed
        m_nav.speed = m_ownerPlayer.GetComponent<NavMeshAgent>().speed;

        // Keeps the pet's speed matched to later owner speed changes; Kill removes this handler.
        m_ownerPlayer.OnChangedMoveSpeed += ChangeMoveSpeed;
    }

    public void StartRiding()
    {
        // 소환 해제시에 localScale 이 변하는 문제 hard code로 대처함
        transform.localScale = Vector3.one;


        IsRiding = true;
        m_nav.enabled = false;
        // While riding, the owner's move-state events drive the run animation in place of Update's
        // velocity check.
        m_ownerPlayer.OnMoveStateChanged += SetRunningAnimation;

        if (null == RidePositionTransform)
            RidePositionTransform = transform.Find("Bip01/pos_Ride");

        transform.localEulerAngles = m_ownerPlayer.transform.localEulerAngles;
        transform.SetParent(m_ownerPlayer.SkinTransform);
        // Zeroing the local position seats the pet at the SkinTransform origin.
        transform.localPosition = Vector3.zero;

        // Starts from the owner's current run flag, because the event only fires on a change.
        SetRunningAnimation(m_ownerPlayer.GetComponent<Animator>().GetBool("run"));

        // In GouthanMine, riding pauses the owner's collecting; EndRiding resumes it.
        if (InGameController.Inst.Location == PlayerLocation.GouthanMine)
        {
            m_ownerPlayer.SleepCollect();
        }
    }

    public void EndRiding()
    {
        int petId;
        int.TryParse(transform.name.Split('_')[1].Substring(3), out petId);
        IsRiding = false;
        m_nav.enabled = true;
        transform.SetParent(null);
        m_ownerPlayer.OnMoveStateChanged -= SetRunningAnimation;
        int phase = Config.instance.PetList.Find(p => p.PetId == petId).PetPhase.PhaseId;
        transform.localScale = Vector3.one;

        if (InGameController.Inst.Location == PlayerLocation.GouthanMine)
        {
            m_ownerPlayer.AwakeCollect();
        }
    }

    public void SetRunningAnimation(bool flag)
    {
        m_animator.SetBool("run", flag);
    }

    public void Kill()
    {
        // Ending the ride first removes the move-state handler before the object is destroyed.
        if (IsRiding)
            EndRiding();
        m_ownerPlayer.OnChangedMoveSpeed -= ChangeMoveSpeed;
        Destroy(gameObject);
    }

    private void ChangeMoveSpeed(float moveSpeed)
    {
        m_nav.speed = moveSpeed;
    }
}
