/// <summary>
/// Represents one achievement entry with its reward, goal count and completion flag. The title and
/// description strings are resolved at once from Config.instance.Dic by their keys, so the sTitle
/// and sDescription arguments are never stored. Completed is the only value that can be set after
/// construction.
/// </summary>
public class AccountHeroAchieveEntry
{
    public int AchieveEntryId { get; private set; }        
    public int AchieveMasterId { get; private set; }       
    public string Title { get; private set; }              
    public string TitleKey { get; private set; }           
    public string Description { get; private set; }        
    public string DescriptionKey { get; private set; }     
    public int Count { get; private set; }                 
    public int OwnDia { get; private set; }                
    public int AchievePoint { get; private set; }          
    public bool Completed { get; set; }                    

    /// <summary>
    /// Type and Value are stored as given and are not interpreted here.
    /// </summary>
    public int Type { get; private set; }                  
    public int Value { get; private set; }                 


    public AccountHeroAchieveEntry(int nAchieveEntryId, int nAnchieveMasterId, string sTitle, string sTitleKey, string sDescription, string sDescriptionKey, int nCount, int nOwnDia, int nAchievePoint, bool bCompleted, int nType, int nValue)
    {
        AchieveEntryId = nAchieveEntryId;
        AchieveMasterId = nAnchieveMasterId;
        TitleKey = sTitleKey;
        Title = Config.instance.Dic[sTitleKey];
        DescriptionKey = sDescriptionKey;
        Description = Config.instance.Dic[sDescriptionKey];
        Count = nCount;
        OwnDia = nOwnDia;
        AchievePoint = nAchievePoint;
        Completed = bCompleted;
        Type = nType;
        Value = nValue;
    }
}
