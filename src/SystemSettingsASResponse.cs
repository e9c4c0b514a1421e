/*
 * On a 0 result, replaces the contents of Config.instance.SystemSettingList with the name and
 * value pairs from the systemSettings array.
 */
using System.Linq;
using UnityEngine;
using LitJson;

public class SystemSettingsASResponse : AuthServerResponse {
    public SystemSettingsASResponse (){
	}
	
	protected override void HandleBody ()
	{
		base.HandleBody ();
		
		int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		
		if(r==0)
		{
			JsonData systemSettingsList = LitJsonUtil.GetArrayProperty (m_joContent,"systemSettings");
			// Cleared first so that settings from an earlier request do not linger among the new
			// ones.
			Config.instance.SystemSettingList.Clear ();
			foreach (JsonData ssOne in systemSettingsList.Cast<JsonData >()) {
				Config.instance.SystemSettingList.Add (LitJsonUtil.GetStringProperty(ssOne,"name"),LitJsonUtil.GetStringProperty(ssOne,"value"));
			}
		}
	}



}
