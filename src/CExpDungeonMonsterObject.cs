/*
 * A dungeon monster that, on Start, targets the scene object named "Player" and reaches the
 * dungeon controller through the scene's ExpDungeonView so it can report ownership changes to the
 * server.
 */
using UnityEngine;

public class CExpDungeonMonsterObject : CMonsterObject
{
    ExpDungeonController m_expDungeonController;

    public CExpDungeonMonsterObject()
    {
    }

    protected override void Start()
    {
        base.Start();
        m_trnfOwner = GameObject.Find("Player").transform;
        m_expDungeonController = (ExpDungeonController)UnityEngine.Object.FindObjectOfType<ExpDungeonView>().Controller;
        m_ownerShip = Ownership.Target;
        m_trnfTarget = m_trnfOwner;
    }

    private void SetTargetPlayer()
    {
        // Local ownership is set before the server is told, and the target is then pointed back at
        // the owner transform.
        m_tempOwnership = Ownership.Target;
        m_expDungeonController.SendMonsterOwnership(this.InstanceId, ClientCommon.MonsterOwnerType.TargetPlayer);
        m_trnfTarget = m_trnfOwner;
    }
}
