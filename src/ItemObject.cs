/*
 * Flies a dropped item toward the player who picks it up, then returns everything to the pool.
 * SetDropObject stores the drop data and, for type 3 gold, spawns scattered gold pieces. Init sets
 * the target and starts the motion, and FixedUpdate moves the item or gold toward it with growing
 * speed. When the item arrives, it fires OnItemAcquired once and calls Kill, which pools the item,
 * any leftover gold and the drop effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemObject : MonoBehaviour {
	public delegate void PlayerItemAcquired(DropObject dropObject);
	public event PlayerItemAcquired OnItemAcquired = null;

    #region CONFIGURATION
	private Vector3 m_velocity;
	private GameObject m_gmObj = null;
	private DropObject m_dropObject = null;
	private CPlayerObject m_targetPlayer = null;
	private InGame m_inGame = null;
	private bool m_bMove = false;
	private Transform m_trnfEffect;

	private List<Transform> m_goldList = new List<Transform>();
	private const string GoldPartObjectKey = "DropItem/Item_3_001";
	/// <summary>
	/// Refreshed every FixedUpdate from the drop's gold value, or set to -1 when there is no drop.
	/// </summary>
	public float gold;

	private float m_fAccelTime = 0.0f;
	private bool m_bInitialized = false;

	public DropObject Dropobject
	{
		get { return this.m_dropObject; }
	}

	public Vector3 Velocity
	{
		get { return m_velocity; }
	}

    #endregion

    #region METHODS
    void Start() {
		//Find closest navmesh
		NavMeshHit hit;
		// The item snaps to the nearest navmesh point within 3 units, and otherwise keeps its
		// position.
		if (NavMesh.SamplePosition(this.transform.position, out hit, 3.0f, LayerMask.NameToLayer("Walkable"))) {
			this.transform.position = hit.position;
		}
	}
	public void SetDropObject(DropObject dropObject, Transform trnfDropEffect = null)
    {
		m_inGame = (InGame)InGameController.Inst.ControlledView;
		m_dropObject = dropObject;
		m_trnfEffect = trnfDropEffect;
		m_fAccelTime = 0.0f;
		// Random.Range with ints excludes the maximum, so 5 to 8 pieces spawn, each within ±0.7 on
		// x and z.
		if (m_dropObject.type == 3)
        {
			int goldCnt = Random.Range (5, 9);
			m_goldList = new List<Transform> ();
			for (int i = 0; i < goldCnt; i++) {
				Vector3 pos = this.transform.position;
				pos.x += Random.Range (-0.7f, 0.7f);
				pos.z += Random.Range (-0.7f, 0.7f);
				m_goldList.Add (m_inGame.PopObjectInPoolResources (GoldPartObjectKey, pos, Quaternion.identity));
			}
		}
    }

    //..Item set
    public void Init(GameObject obj)
    {
        m_gmObj = obj;
		// SetDropObject should run first, because the toast subscription below needs m_dropObject
		// set.
		m_targetPlayer = m_gmObj.GetComponent<CPlayerObject>();
		m_bInitialized = true;
        m_bMove = true;
        // Without a controller, the item is pooled at once instead of moving.
        if(InGameController.Inst == null) {
            Kill();
            return;
        }
        // The acquired toast is hooked only for the local player's pickups, and only if no handler
        // is already attached.
        if (m_dropObject != null && OnItemAcquired == null && InGameController.Inst.PlayerId == m_targetPlayer.Id)
            OnItemAcquired += InGameController.Inst.DisplayAcquiredToast;
    }
    private void FixedUpdate()
	{
		if ( m_dropObject != null ) {
			gold  = m_dropObject.gold;
		} else {
			gold = -1f;
		}
		//Gold Partical Effect
		if (m_bMove) {
			//..Target disappear.
			if (m_gmObj == null) {
				Kill ();
				return;
			}
			if (m_dropObject == null)
				return;

			//..Move Target 
			if( m_gmObj != null && m_dropObject != null )
			{
				if (m_dropObject.type == 3) {
					// Iterating backwards lets pieces be removed inside the loop without skipping
					// any.
					for (int i = m_goldList.Count - 1; i >= 0; i--) {
						this.MoveItem (m_gmObj, m_goldList [i]);
						if (Vector3.Distance (m_gmObj.transform.position, m_goldList [i].position) < 0.5f && m_bInitialized == true) {
							m_inGame.PushObjectInPool(GoldPartObjectKey, m_goldList [i].gameObject);
							m_goldList.Remove (m_goldList [i]);
						}
					}
					// The Lerp factor grows by 0.01 each physics step, and Lerp clamps it at 1.
					// After 100 steps, every piece lands on the target in a single step.
					m_fAccelTime += 0.01f;

					//..Get Gold Item   
					if( m_goldList.Count <= 0 && m_dropObject.type == 3 && m_bInitialized == true)
					{
						if(m_targetPlayer != null && OnItemAcquired != null && m_dropObject != null)
						{
							OnItemAcquired (m_dropObject);
							OnItemAcquired = null;
						}

						Kill ();
					}
				} else {
					this.MoveItem (m_gmObj, this.transform);
					// Other items accelerate three times faster, reaching a factor of 1 after
					// about 34 steps.
					m_fAccelTime += 0.03f;

					if (Vector3.Distance (m_gmObj.transform.position, this.transform.position) < 0.5f && m_bInitialized == true && m_goldList.Count <= 0) {
						if(m_targetPlayer != null) {
							m_targetPlayer.PlayGetItemSound();
							if(OnItemAcquired != null && m_dropObject != null)
							{
								OnItemAcquired (m_dropObject);
								OnItemAcquired = null;
							}
						}

						Kill ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Each call covers a fraction of the remaining distance equal to m_fAccelTime. For example, at
	/// 0.1 an item 10 units away ends 9 units away.
	/// </summary>
	private void MoveItem(GameObject targetObject, Transform item)
	{
		if( targetObject == null )
			return;

		item.position = Vector3.Lerp(
			item.position, 
			targetObject.transform.position,
			m_fAccelTime);
	}

	public void Kill()
	{
        this.transform.position = Vector3.zero;
        m_bMove = false;
		m_gmObj = null;
		m_dropObject = null;
		m_bInitialized = false;

		// Gold pieces still in flight are returned to the pool, and the list is then cleared.
		for (int i = 0; i < m_goldList.Count; i++) {
			m_inGame.PushObjectInPool(GoldPartObjectKey, m_goldList [i].gameObject);
		}
		m_goldList.Clear();

		m_inGame.PushObjectInPool(transform.name, gameObject);

		OnItemAcquired = null;

		if (m_trnfEffect != null) {
			// The effect is reparented to the pool container before being pooled, so it no longer
			// follows this item.
			m_trnfEffect.SetParent (ResourceContainer.Instance.GameObjectPoolManager.containerTransform);
			m_inGame.PushObjectInPool(m_trnfEffect.name, m_trnfEffect.gameObject);
		}
    }
    #endregion
}
