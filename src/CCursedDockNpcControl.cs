/*
 * Moves the escort NPC along the dungeon's waypoints, and only the party master's client drives
 * it. StartMove sets the NavMesh destination to the next waypoint, or to the end position after
 * the last one. While in Move or LastMove, Update reports the NPC's position to the server.
 * StopMove parks it in Wait, and Update resumes the walk on the frame the controller reports no
 * monsters. Reaching the end position also ends in Wait. Other clients move the NPC only through
 * UpdatePosition.
 */
using UnityEngine;

public class CCursedDockNpcControl : MonoBehaviour {

    public enum NpcState
    {
        None = 0,
        Move,
        Wait,
        Moved,

        LastMove,
    }

   private NpcState m_state;
   private UnityEngine.NavMeshAgent m_nav;
   private Animator m_ani;

    private CursedDock m_cursedDock;
    private CursedDockNpc m_npc;

    private bool m_bMonsterAllDead = true;

    private bool m_bDead;
    private int m_nMonsterCount;

    private int m_nMaxHp;
    private int m_nHp;

    /// <summary>
    /// Starts at -1 so the first StartMove advances it to 0, the first waypoint.
    /// </summary>
    private int m_nNowWaypointIdx = -1;

    private float m_fmoveTime;
    public int NowWayPointIdx
    {
        get { return m_nNowWaypointIdx; }
        set { m_nNowWaypointIdx = value; }
    }
    public int Hp
    {
        get { return m_nHp; }
    }

	void Start () 
    {
        m_nav = GetComponent<UnityEngine.NavMeshAgent>();
        m_ani = GetComponent<Animator>();

        m_npc = Config.instance.CursedDock.CursedDockNpc;
        m_nHp = m_nMaxHp = m_npc.MaxHp;
        m_cursedDock = Config.instance.CursedDock;
	}
	
	void Update ()
    {
        switch(m_state)
        {
            case NpcState.None:
            break;
            case NpcState.Move:
            {
                // While walking, this client sends the NPC's position to the server at most every
                // 0.1 s.
                if (m_fmoveTime + 0.1f < Time.time)
                {
                    CursedDockController.Inst.SendCursedDockNpcMoveEvent(transform.position, transform.eulerAngles.y);
                    m_fmoveTime = Time.time;
                }
                break;
            }
            case NpcState.Wait:
            {
                // Polled every frame: once no monsters remain, the NPC walks on to its next point.
                if (CursedDockController.Inst.MonstersCount() == 0)
                {
                    StartMove();
                }
                break;
            }

            case NpcState.LastMove:
            {
                if (m_fmoveTime + 0.1f < Time.time)
                {
                    CursedDockController.Inst.SendCursedDockNpcMoveEvent(transform.position, transform.eulerAngles.y);
                    m_fmoveTime = Time.time;
                }
                // The walk ends once the agent's remaining path is within its stopping distance.
                // A final position is sent before stopping.
                if (!m_nav.pathPending && m_nav.remainingDistance <= m_nav.stoppingDistance)
                {
                    CursedDockController.Inst.SendCursedDockNpcMoveEvent(transform.position, transform.eulerAngles.y);
                    StopMove();
                }
                break;
            }
            case NpcState.Moved:
            {
                break;
            }
        }
	}

    private void MonsterGenerated()
    {
        m_bMonsterAllDead = false;
        m_nav.ResetPath();
        m_ani.SetBool("run", false);
    }

    private void MonsterClear()
    {
        m_bMonsterAllDead = true;
        m_ani.SetBool("run", true);
    }

    public void StartMove()
    {
        // Non-master clients return before touching the index. They follow server move events
        // through UpdatePosition instead.
        if (CursedDockController.Inst.PlayerId != CursedDockController.Inst.MasterId)
        {
            return;
        }
        m_nNowWaypointIdx++;
        // With three waypoints, indices 0 to 2 walk to those points and index 3 heads to the end
        // position in LastMove. Any later call returns here, having only raised the index.
        if (m_cursedDock.CursedDockWayPointList.Count < m_nNowWaypointIdx)
        {
            return;
        }

        if (m_cursedDock.CursedDockWayPointList.Count == m_nNowWaypointIdx)
        {
            m_state = NpcState.LastMove;
            m_ani.SetBool("run", true);
            Vector3 pos = new Vector3(m_cursedDock.EndXPosition, m_cursedDock.EndYPosition, m_cursedDock.EndZPosition);
            m_nav.SetDestination(pos);
            return;
        }
        {
            m_ani.SetBool("run", true);
            CursedDockWayPoint point = m_cursedDock.CursedDockWayPointList[m_nNowWaypointIdx];
            Vector3 pos = new Vector3(point.XPosition, point.YPosition, point.ZPosition);
            m_nav.SetDestination(pos);
            m_state = NpcState.Move;
        }
    }

    public void StopMove()
    {
        // Wait makes Update resume the walk as soon as the monster count reaches zero.
        m_state = NpcState.Wait;
        m_ani.SetBool("run", false);
        m_nav.ResetPath();
    }

    public void AddDamage()
    {
        // Marks the NPC dead by its tag and plays the death trigger. The controller calls this
        // when a hit leaves hp at or below zero.
        tag = "Dead";
        m_ani.SetTrigger("dead");
    }

    public void UpdatePosition(Vector3 Vec3Position, float fRotationY)
    {
        if(m_ani.GetBool("run") == false)
        {
            m_ani.SetBool("run", true);
        }
        // The agent walks to the reported position instead of snapping to it. The y rotation is
        // applied at once.
        m_nav.SetDestination(Vec3Position);
        Vector3 nextRotation = transform.eulerAngles;
        nextRotation.y = fRotationY;
        transform.eulerAngles = nextRotation;
    }
}
