/*
 * Holds a slot number, a gear id and an enchant level. The slot and gear are fixed at
 * construction, while the enchant level can still be written through EnchantLevel.
 */
using UnityEngine;

public class CPartVO
{
    #region Declare Member Variables

    int m_nSlotNo = 0;
    int m_nGearId = 0;
    int m_nEnchantLevel = 0;

    #endregion

    #region Init
    public CPartVO(int nSlotNo, int nGearId, int nEnchantLevel)
    {
        m_nSlotNo = nSlotNo;
        m_nGearId = nGearId;
        m_nEnchantLevel = nEnchantLevel;
    }
    #endregion

    #region Property

    public int SlotNo
    {
        get { return m_nSlotNo; }
    }

    public int GearId
    {
        get { return m_nGearId; }
    }

    public int EnchantLevel
    {
        get { return m_nEnchantLevel; }
        // This is the only setter, so an enchant change updates this instance in place.
        set { m_nEnchantLevel = value; }
    }

    #endregion
}
