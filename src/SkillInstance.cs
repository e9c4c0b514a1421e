/// <summary>
/// 연출 인스턴스
/// 액션 인스턴스
/// 몬스터 스킬 인스턴스
/// </summary>
public class SkillInstance
{
    public int SkillInstanceId;
    public int SkillId;
}
