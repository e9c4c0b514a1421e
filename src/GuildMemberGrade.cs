/// <summary>
/// Pairs a grade number with a display name. The constructor replaces the sName argument with the
/// dictionary text for NameKey. Authority returns text for grades 1 to 3; any other grade gets
/// grade 3's text.
/// </summary>
public class GuildMemberGrade
{
    public GuildMemberGrade(int nMemberGrade, string sName, string sNameKey)
    {
        MemberGrade = nMemberGrade;
        Name        = sName;
        NameKey     = sNameKey;

        Name = Config.instance.Dic[NameKey];
    }

    public int      MemberGrade { get; private set; }
    public string   Name        { get; private set; }
    public string   NameKey     { get; private set; }

    public string Authority
    {
        get
        {
            switch (MemberGrade)
            {
                case 1: return Config.instance.Dic["A27_TXT_092"];
                case 2: return Config.instance.Dic["A27_TXT_090"];
                case 3: return Config.instance.Dic["A27_TXT_089"];
            }
            return Config.instance.Dic["A27_TXT_089"];
        }
    }

}
