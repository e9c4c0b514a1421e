/*
 * One reward row for a tower floor, keyed by floor number and giving an item id and count; Type is
 * stored as given and is not interpreted here.
 */
using System;

public class AbyssTowerFloorRewardItem
{
    public int Floor { get; private set; }                  
    public int Type { get; private set; }                   
    public int ItemId { get; private set; }                 
    public int Count { get; private set; }                  

    public AbyssTowerFloorRewardItem(int nFloor, int nType, int nItemId, int nCount)
    {
        Floor = nFloor;
        Type = nType;
        ItemId = nItemId;
        Count = nCount;
    }
}
