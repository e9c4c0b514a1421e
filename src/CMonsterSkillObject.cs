/*
 * Places a monster skill's hit area on this object after the skill's hit delay, records which
 * players enter it and reports them once. Init starts the SetCollider coroutine only for HitTarget
 * 2. The coroutine adds a trigger collider shaped by AreaType and moves the object forward. It
 * then waits 0.02 s, disables the collider and sends the recorded hero ids with the instance id.
 * OnTriggerEnter fills the shared id list during that window.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMonsterSkillObject : MonoBehaviour
{
    private MonsterSkill m_skill;
    private PlayerLocation m_location;
    private long m_lnInstanceId;

    public void Init( MonsterSkill monsterSkill, int nSkillIdx, PlayerLocation location, long lnInstanceId )
    {
        m_skill = monsterSkill;
        m_location = location;

        // For any other HitTarget no collider is added, so OnTriggerEnter never fires and no hit
        // event is sent.
        if ( monsterSkill.HitTarget == 2 ) StartCoroutine( "SetCollider" );

        m_lnInstanceId = lnInstanceId;

    }

    /// <summary>
    /// Written by OnTriggerEnter and read once by SetCollider after the collider is switched off.
    /// </summary>
    private List<int> accountheroInstanceIds = new List<int>();


    System.Collections.IEnumerator SetCollider()
    {
        yield return new WaitForSeconds( m_skill.HitDelay );

        switch ( m_skill.AreaType )
        {
            case 1:
                var capsuleCol = gameObject.AddComponent<CapsuleCollider>();
                capsuleCol.isTrigger = true;
                capsuleCol.height = 5.0f;
                capsuleCol.radius = m_skill.Radius;
                // The area is shifted along the object's facing, e.g. AreaDistance 3 centres it 3
                // units ahead.
                transform.position = transform.position + transform.forward * m_skill.AreaDistance;
                break;

            case 3:
                var boxCol = gameObject.AddComponent<BoxCollider>();
                boxCol.isTrigger = true;
                // Width spans local x and Height spans local z, with a fixed 5-unit vertical
                // extent.
                var vec3 = new Vector3( m_skill.Width, 5.0f, m_skill.Height );
                boxCol.size = vec3;
                transform.position = transform.position + transform.forward * m_skill.AreaDistance;
                break;

            default:
                break;
        }

        // Trigger callbacks arrive only during this short window, so players entering later are
        // not counted.
        yield return new WaitForSeconds( 0.02f );

        switch ( m_skill.AreaType )
        {
            // Area type 2 never added a collider, so nothing is disabled and an empty id list is
            // sent.
            case 2:
                break;

            case 1:
                var capsuleCol = gameObject.GetComponent<CapsuleCollider>();
                capsuleCol.enabled = false;
                break;

            case 3:
                var boxCol = gameObject.GetComponent<BoxCollider>();
                boxCol.enabled = false;
                break;

            default:
                break;

        }

        var heroArr = new int[ accountheroInstanceIds.Count ];
        accountheroInstanceIds.CopyTo( heroArr );

        InGameController.Inst.SendMonsterSkillHitEvent( heroArr, m_lnInstanceId );

    }

    void OnTriggerEnter( Collider col )
    {
        if ( col.CompareTag( "Player" ) )
        {
            Vector3 heroPos = col.transform.position;
            // Flattening the height makes the angle test measure horizontal direction only.
            heroPos.y = transform.position.y;

            switch ( m_skill.AreaType )
            {
                case 1:
                    // Vector3.Angle returns 0 to 180 degrees, so Angle is a half-width: Angle 45
                    // keeps players inside a 90-degree cone in front.
                    var angle = Vector3.Angle( transform.forward, heroPos - transform.position );
                    if ( angle < m_skill.Angle )
                    {
                        accountheroInstanceIds.Add( col.GetComponent<CPlayerObject>().Id );
                    }
                    break;
                case 3:
                    // The box area counts every player that enters, with no angle test.
                    accountheroInstanceIds.Add( col.GetComponent<CPlayerObject>().Id );
                    break;

            }
        }

    }

}
