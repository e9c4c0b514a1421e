using LitJson;
using DG.Tweening;


/// <summary>
/// Notices AS 명령.
/// </summary>
public class NoticesASCommand : AuthServerCommand {
	/// <summary>
	/// 생성자.
	/// </summary>
	public NoticesASCommand() : base("Notices") {
	}

    /// <summary>
    /// 명령에 대응하는 응답 클래스의 인스턴스를 생성해 반환합니다. (오버라이드 필수)
    /// </summary>
    protected override AuthServerResponse CreateResponse()
    {
        // The response keeps only the linkUrl of each notice.
        return new NoticesASResponse();
    }

    /// <summary>
    /// 명령 본문을 생성 (오버라이드 필수)
    /// </summary>
    /// <returns>명령 본문</returns>
    protected override JsonData MakeRequestContent () {
		// No fields are added beyond the base content.
		return base.MakeRequestContent ();
	}
}
