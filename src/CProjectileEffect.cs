/*
 * Moves a pooled projectile toward a target point at a fixed speed. The projectile removes itself
 * after a set lifetime. Init starts the motion and schedules Kill, and Kill returns the object to
 * the game's pool or destroys it when no controller exists.
 */
using UnityEngine;

public class CProjectileEffect : MonoBehaviour {
	public static float FixedSpeed = 20f;
    public static float MaxLifeTime = 0.6f;

    public static float MaxProjectileDistance
    {
        get
        {
            // With the defaults this is 20 × 0.6 = 12 units.
            return FixedSpeed * MaxLifeTime;
        }
    }

    public Vector3 TargetPosition { get; private set; }

    public float LifeTime { get; private set; }
    public bool Initiated { get; private set; }
    public float Velocity { get; private set; }

    public void Init(Vector3 targetPosition, float fLifeTime)
    {
        TargetPosition = targetPosition;
        LifeTime = fLifeTime;
        // For example, a target 6 units away with a lifetime of 0.6 s gives a Velocity of 10.
        Velocity = Vector3.Distance (gameObject.transform.position, targetPosition) / LifeTime;
        Initiated = true;

        // Kill runs automatically once the lifetime ends, unless it is called earlier.
        Invoke("Kill", LifeTime);
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere (TargetPosition, 0.2F);
    }


    void Update()
    {
        if (Initiated == false)
            return;
        
        // rotation
        if (TargetPosition.Equals (Vector3.zero) == false)
            gameObject.transform.LookAt (TargetPosition);

        // axis z
        gameObject.transform.Translate (Vector3.forward * FixedSpeed * Time.deltaTime);
    }

    public void Kill()
    {
        if (Initiated == false)
            return;

        // Cancelling here stops the scheduled Kill from firing again after an early call. The
        // Initiated guard above turns any repeated call into a no-op.
        CancelInvoke ("Kill");
        Initiated = false;
        TargetPosition = Vector3.zero;
        // The pool entry is keyed by the object's name.
        if (InGameController.Inst != null)
            ((InGame)InGameController.Inst.ControlledView).PushObjectInPool (name, gameObject);
        else
        {
            Debug.Log("Projectile " + name + " has been destroyed.");
            Destroy(gameObject);
        }
    }
}
