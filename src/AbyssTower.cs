/*
 * Describes one tower setup: the quest needed to enter, its delay and time limit, its location,
 * and the floors it contains.
 */
using System.Collections.Generic;

public class AbyssTower
{
    public int RequiredMainQuestId { get; private set; }            
    public int StartDelayTime { get; private set; }                 
    public int LimitTime { get; private set; }                      
    public int LocationId { get; private set; }                     
    public List<AbyssTowerFloor> AbyssTowerFloorList { get; private set; }       

    public AbyssTower(int nRequiredMainQuestId, int nStartDelayTime, int nLimitTime, int nLocationId)
    {
        RequiredMainQuestId = nRequiredMainQuestId;
        StartDelayTime = nStartDelayTime;
        LimitTime = nLimitTime;
        LocationId = nLocationId;

        // The floor list starts empty and the constructor takes no floors, so floors must be added
        // to AbyssTowerFloorList after construction.
        AbyssTowerFloorList = new List<AbyssTowerFloor>();
    }
}
