/*
 * A rideable vehicle whose run animation follows its owner's movement state while it is ridden.
 * SetOwner must come before StartRiding, which subscribes to the owner's OnMoveStateChanged.
 * EndRiding and Kill remove that subscription.
 */
using UnityEngine;

public class CVehicleObject : MonoBehaviour, IRidingObject
{
    public UnityEngine.Transform RidePositionTransform
    {
        get
        {
            return ridePositionTransform;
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
            transform.position = value;
        }
    }

    public bool IsRiding { get; private set; }

    /// <summary>
    /// Assigned in the Unity inspector and exposed through RidePositionTransform.
    /// </summary>
    [SerializeField]
    private Transform ridePositionTransform;

    private Animator m_animator;
    private CPlayerObject m_owner = null;

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    ///<summary>Set the owner of this vehicle</summary>
    public void SetOwner(CPlayerObject owner)
    {
        m_owner = owner;
    }

    public void StartRiding()
    {
        IsRiding = true;
        // Each StartRiding adds a handler, so it should be paired with exactly one EndRiding.
        m_owner.OnMoveStateChanged += SetRunningAnimation;
    }

    public void EndRiding()
    {
        IsRiding = false;
        m_owner.OnMoveStateChanged -= SetRunningAnimation;
    }

    public void SetRunningAnimation(bool bValue)
    {
        m_animator.SetBool("run", bValue);
    }

    ///<summary>Destroy the vehicle.</summary>
    public void Kill()
    {
        // Unsubscribing before Destroy keeps the owner's event from calling into a destroyed
        // vehicle.
        if (IsRiding)
        {
            EndRiding();
        }

        Destroy(gameObject);
    }
}
