/*
 * On a 0 result, collects the linkUrl of each entry in the notices array into NoticeList, keeping
 * array order. Other notice fields are ignored.
 */
using System.Linq;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

using WebCommon;


/// <summary>
/// Notices AS  응답.
/// </summary>
public class NoticesASResponse : AuthServerResponse {

    /// <summary>
    /// 생성자.
    /// </summary>
	public NoticesASResponse() {
		// Initialized here so NoticeList is empty rather than null when the result is not 0.
		NoticeList = new List<string>();
	}
	
	public List<string> NoticeList { get; private set; }

	/// <summary>
	/// 응답 본문을 해석 (오버라이드 필수)
	/// </summary>
	protected override void HandleBody()
	{
		base.HandleBody();

		int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		if (r == 0)
        {

            JsonData n = LitJsonUtil.GetArrayProperty(m_joContent, "notices");
            foreach (JsonData one in n.Cast<JsonData>())
            {
                NoticeList.Add(LitJsonUtil.GetStringProperty(one, "linkUrl"));
            }
        }		
	}
}
