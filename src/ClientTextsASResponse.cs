using LitJson;
using UnityEngine;
using WebCommon;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// Client Texts AS응답.
/// </summary>
public class ClientTextsASResponse : AuthServerResponse {
	
	/// <summary>
    /// 클라이언트 텍스트 (명령결과가 0일 때에만 설정됩니다.)
    /// </summary>
	WPDClientTexts m_clientText;

    /// <summary>
    /// 생성자.
    /// </summary>
	public ClientTextsASResponse(){
	}

    /// <summary>
    /// 클라이언트 텍스트.
    /// </summary>
    public WPDClientTexts ClientText {
		// Stays null unless the result code is 0.
		get{
			return m_clientText;
		}
	}

    /// <summary>
    /// 응답 본문을 해석 (오버라이드 필수)
    /// </summary>
	protected override void HandleBody ()
	{
		base.HandleBody ();
		
		// Only a result of 0 fills the text dictionary and rewrites the cache file. Any other code
		// leaves both as they were.
		int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		if(r==0)
		{
			string clientTextsBase64String = LitJsonUtil.GetStringProperty (m_joContent, "clientTexts");
			
			m_clientText = new WPDClientTexts ();
			m_clientText.DeserializeFromBase64String (clientTextsBase64String);

			//클라이언트 텍스틀를  로드한다.
			Config.instance.Dic.Clear ();
			// Names and values are trimmed before being added. Dictionary.Add throws if two
			// entries share the same trimmed name.
			if (m_clientText != null) {
				for (int i = 0; i < m_clientText.clientTexts.Length; i++) {
					Config.instance.Dic.Add (m_clientText.clientTexts [i].name.Trim (), m_clientText.clientTexts [i].value.Trim ());
				}
			}

			// The raw base64 string is cached, not the parsed object, so reading the cache means
			// deserializing again. File.Create replaces any earlier file.
			using (FileStream fs = File.Create(Config.instance.FN_CLIENT_TEXTS))
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(fs, clientTextsBase64String );
				fs.Close();
				fs.Dispose();
			}
		}
	}
}
