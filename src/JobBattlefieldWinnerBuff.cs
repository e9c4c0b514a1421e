/*
 * A BaseBuff built from an attribute id and value, with the third base argument fixed at 0.
 */
using UnityEngine;

public class JobBattlefieldWinnerBuff : BaseBuff
{
    public JobBattlefieldWinnerBuff(int nAttrId, float fValue) : base(nAttrId, fValue, 0.0f)
    {
    }
}
