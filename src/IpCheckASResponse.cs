using LitJson;
using UnityEngine;

using WebCommon;


/// <summary>
/// IpCheck AS 응답.
/// </summary>
public class IpCheckASResponse : AuthServerResponse {
    /// <summary>
	/// IP차단여부 (명령결과가 0일 때에만 설정됩니다.)
	/// </summary>
	private bool m_bEnabled;

	/// <summary>
	/// 생성자.
	/// </summary>
	public IpCheckASResponse() {
	}

	public bool Enabled {
		get{
			return m_bEnabled;
		}
	}
	
	/// <summary>
	/// 응답 본문을 해석 (오버라이드 필수)
	/// </summary>
	protected override void HandleBody ()
	{
		base.HandleBody ();
		// Read without checking the result code, so it is set on every response.
		m_bEnabled = LitJsonUtil.GetBooleanProperty (m_joContent, "enabled");//발견하면 차단
	}
}
