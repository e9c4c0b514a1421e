/// <summary>
/// Builds the native request that unlocks one achievement. The caller picks one of the six ID
/// constants and assigns it through the write-only achievementId property. MakeRequestContent then
/// adds it to the base request JSON under the "achievementId" key. The static constructor fills the
/// constants once, from Config.CountryType, before the type is first used, so the country setting
/// must be settled by then.
/// </summary>
public class AchievementUnlockNACommand : NativeApiCommand
{
    /// <summary>
    /// These are readonly statics, so they can only be assigned in the static constructor below,
    /// and every branch of its switch assigns all six.
    /// </summary>
    public static readonly string kAchievementId_FirstQuest;
    public static readonly string kAchievementId_FirstFriend;
    public static readonly string kAchievementId_MasterTradition;
    public static readonly string kAchievementId_Millonaire;
    public static readonly string kAchievementId_BeginnerGladiator;
    public static readonly string kAchievementId_BloodWarrior;

    /// <summary>
    /// Stays null until achievementId is set, and is read only when the request JSON is built.
    /// </summary>
    private string m_sAchievementId;

    public AchievementUnlockNACommand()
        : base("AchievementUnlock")
    {
    }

    static AchievementUnlockNACommand()
    {
        // Korea, the Philippines and Taiwan each get their own set of six IDs. Any other country
        // type falls to the default branch, which gives string.Empty for all six.
        switch (Config.CountryType)
        {
            case EnCountryType.Korea:
                kAchievementId_FirstQuest = "YOUR_KR_ACHIEVEMENT_ID_FIRST_QUEST";
                kAchievementId_FirstFriend = "YOUR_KR_ACHIEVEMENT_ID_FIRST_FRIEND";
                kAchievementId_MasterTradition = "YOUR_KR_ACHIEVEMENT_ID_MASTER_TRADITION";
                kAchievementId_Millonaire = "YOUR_KR_ACHIEVEMENT_ID_MILLIONAIRE";
                kAchievementId_BeginnerGladiator = "YOUR_KR_ACHIEVEMENT_ID_BEGINNER_GLADIATOR";
                kAchievementId_BloodWarrior = "YOUR_KR_ACHIEVEMENT_ID_BLOOD_WARRIOR";
                break;

            case EnCountryType.Philippines:
                kAchievementId_FirstQuest = "YOUR_PH_ACHIEVEMENT_ID_FIRST_QUEST";
                kAchievementId_FirstFriend = "YOUR_PH_ACHIEVEMENT_ID_FIRST_FRIEND";
                kAchievementId_MasterTradition = "YOUR_PH_ACHIEVEMENT_ID_MASTER_TRADITION";
                kAchievementId_Millonaire = "YOUR_PH_ACHIEVEMENT_ID_MILLIONAIRE";
                kAchievementId_BeginnerGladiator = "YOUR_PH_ACHIEVEMENT_ID_BEGINNER_GLADIATOR";
                kAchievementId_BloodWarrior = "YOUR_PH_ACHIEVEMENT_ID_BLOOD_WARRIOR";
                break;

            case EnCountryType.Taiwan:
                kAchievementId_FirstQuest = "YOUR_TW_ACHIEVEMENT_ID_FIRST_QUEST";
                kAchievementId_FirstFriend = "YOUR_TW_ACHIEVEMENT_ID_FIRST_FRIEND";
                kAchievementId_MasterTradition = "YOUR_TW_ACHIEVEMENT_ID_MASTER_TRADITION";
                kAchievementId_Millonaire = "YOUR_TW_ACHIEVEMENT_ID_MILLIONAIRE";
                kAchievementId_BeginnerGladiator = "YOUR_TW_ACHIEVEMENT_ID_BEGINNER_GLADIATOR";
                kAchievementId_BloodWarrior = "YOUR_TW_ACHIEVEMENT_ID_BLOOD_WARRIOR";
                break;

            default:
                kAchievementId_FirstQuest = string.Empty;
                kAchievementId_FirstFriend = string.Empty;
                kAchievementId_MasterTradition = string.Empty;
                kAchievementId_Millonaire = string.Empty;
                kAchievementId_BeginnerGladiator = string.Empty;
                kAchievementId_BloodWarrior = string.Empty;
                break;
        }
    }

    /// <summary>
    /// There is no getter, so once the ID is set it can only be seen again in the built request
    /// JSON.
    /// </summary>
    public string achievementId
    {
        set { m_sAchievementId = value; }
    }

    /// <summary>
    /// Pairs this command with AchievementUnlockNAResponse as the object that holds its reply.
    /// </summary>
    protected override NativeApiResponse CreateResponse()
    {
        return new AchievementUnlockNAResponse();
    }

    protected override LitJson.JsonData MakeRequestContent()
    {
        // Starts from whatever the base class puts in the request and adds one key, so the base
        // fields are kept.
        LitJson.JsonData joContent = base.MakeRequestContent();
        joContent["achievementId"] = m_sAchievementId;

        return joContent;
    }
}
