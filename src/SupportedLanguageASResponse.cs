/*
 * Reconciles the device language with the server's supported languages. It maps each languageId to
 * its maintenanceInfoUrl and keeps the current language if that language is listed, else falls
 * back to defaultLanguageId. The notice URL is picked the same way, and the results are stored on
 * Config.instance.
 */
using System.Linq;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class SupportedLanguageASResponse : AuthServerResponse {

	public SupportedLanguageASResponse(){
	}
	
	protected override void HandleBody ()
	{
		base.HandleBody ();

        int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		Dictionary<EnServerLanguage, string> tempDics= new Dictionary<EnServerLanguage, string>();

        if (r == 0) {
            JsonData supportedLangs = LitJsonUtil.GetArrayProperty(m_joContent, "supportedLanguages");
            // Uses the indexer rather than Add, so a repeated languageId overwrites the earlier
            // URL instead of throwing.
            foreach (JsonData one in supportedLangs.Cast<JsonData>()) {
				//공지사항주소 가져오기
				tempDics[(EnServerLanguage)LitJsonUtil.GetIntProperty(one, "languageId")] =
					LitJsonUtil.GetStringProperty(one, "maintenanceInfoUrl");
            }

			//지원되는 언어인지 여부에 따라
			EnServerLanguage serverLanguage = Config.instance.ConvertToServerLanguage(Config.instance.Language);
			// If the device language converts to a listed id, only LanguageId is set; otherwise
			// Language is rewritten from the default id.
			if(tempDics.ContainsKey(serverLanguage)){
				Config.instance.LanguageId = (int)serverLanguage;

			}else{
				// Both Language and LanguageId are replaced, so the rest of the game sees the
				// server default.
				int defaultId = LitJsonUtil.GetIntProperty(m_joContent, "defaultLanguageId");
				Config.instance.Language = Config.instance.ConvertToDeviceLanguage((EnServerLanguage)defaultId);
                Config.instance.LanguageId = defaultId;
			}

			//노티스 언어타입
			if(tempDics.ContainsKey(Config.instance.NoticeLanguage)){
				Config.instance.NoticeUrl= tempDics[Config.instance.NoticeLanguage];
			}else{
				// Falls back to the default language's URL when the notice language is not listed.
				Config.instance.NoticeUrl= tempDics[(EnServerLanguage)(LitJsonUtil.GetIntProperty(m_joContent, "defaultLanguageId"))];
			}

            //최초에 획득한 디바이스 언어에 기반하여 셋팅한다!
            if (!PlayerPrefs.HasKey("Language"))
                PlayerPrefs.SetString("Language",Config.instance.Language);
		}
	}
}
