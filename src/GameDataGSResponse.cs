/*
 * On a 0 result, decodes the base64 gameDatas string into a WPDGameDatas. It also writes that same
 * string to the FN_GAME_DATA file with BinaryFormatter, so the encoded text, not the decoded
 * object, is what gets cached.
 */
using LitJson;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using WebCommon;

public class GameDataGSResponse : GameServerResponse {
	WPDGameDatas m_gameData;
	public GameDataGSResponse()	{
	}

	/// <summary>
	/// 게임 데이터를 나타냅니다. (명령 결과가 0일 때만 유효합니다.)
	/// </summary>
	public WPDGameDatas GameData {
		get{
			return m_gameData;
		}
	}

	/// <summary>
	/// 응답 본문을 해석 (오버라이드 필수)
	/// </summary>
	protected override void HandleBody ()
	{
		base.HandleBody ();
		
		int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		if(r==0)
		{
			string sGameData= LitJsonUtil.GetStringProperty (m_joContent, "gameDatas");

			m_gameData = new WPDGameDatas ();
			m_gameData.DeserializeFromBase64String (sGameData);

			// File.Create replaces any earlier cache file at that path.
			using (FileStream fs = File.Create(Config.instance.FN_GAME_DATA))
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Serialize(fs, sGameData );
				fs.Close();
				fs.Dispose();
			}
		}
	}
}
