using System;
using System.Collections.Generic;
using UnityEngine;
using TapjoyUnity;

/// <summary>
/// The client's shared state, one instance for the whole run: the settings set from outside
/// (server addresses, country, mode), the session (user, tokens, language, server, hero), the
/// game data parsed at login (Config.GameData.cs) and the loaded asset bundles (Config.AssetBundles.cs).
/// </summary>
public partial class Config
{
	public static readonly Config instance = new Config();

	/// <summary>
	/// The country this build is for; it picks the store keys, the ad placements and a few texts.
	/// </summary>
	public static EnCountryType CountryType = EnCountryType.Korea;

	/// <summary>
	/// Quality levels, numbered as the engine's quality settings are.
	/// </summary>
	public enum GraphicsQuality
	{
		Simple,
		Normal,
		High,
		VeryHigh,
	}

	/// <summary>
	/// Values of CurrentMode.
	/// </summary>
	public enum ServerMode
	{
		GOOGLE_PLAY = 100,
	}

	public static class BUNDLE_NAME
	{
		public const string gui_friend = "gui_friend";
		public const string gui_illustrated = "gui_illustrated";
		public const string gui_pet = "gui_pet";
	}

	public static class BUNDLE_ASSET_NAME
	{
		public const string PanelPopupFriend = "PanelPopupFriend";
		public const string PanelPopupIllustrated = "PanelPopupIllustrated";
		public const string PanelPopupExchangeEssence = "PanelPopupExchangeEssence";
		public const string PanelPopupPet = "PanelPopupPet";
	}

	#region Settings

	/// <summary>
	/// Server addresses: the version gate sets the auth server's, the selected server the game
	/// server's, and the supported languages the notice page's.
	/// </summary>
	public string authServerApiUrl { get; set; }
	public string GameServerApiUrl { get; set; }
	public string NoticeUrl { get; set; }

	/// <summary>
	/// The store and sign-in mode of this build (see ServerMode; 200 is the store-kit mode).
	/// </summary>
	public int CurrentMode { get; set; }

	/// <summary>
	/// The client version, compared with the server's "clientVersion" setting.
	/// </summary>
	public string Version { get { return "2.4.2"; } }

	public Dictionary<string, string> SystemSettingList { get; set; } = new Dictionary<string, string>();

	/// <summary>
	/// The client texts by key, filled by ClientTextsASResponse.
	/// </summary>
	public Dictionary<string, string> Dic { get; set; } = new Dictionary<string, string>();

	public string FN_CLIENT_TEXTS { get { return Application.persistentDataPath + "/ClientTexts.json"; } }
	public string FN_GAME_DATA { get { return Application.persistentDataPath + "/GameData.json"; } }

	public int DeviceScreenWidth { get; set; }
	public int DeviceScreenHeight { get; set; }

	#endregion

	#region Session

	public EnPlatformID PlatformID { get; set; }
	public string Language { get; set; }
	public int LanguageId { get; set; }
	public EnServerLanguage NoticeLanguage { get; set; }

	public User CurrentUser { get; set; }
	public string AccessToken { get; set; }
	public string AccountId { get; set; }
	public GameEnvSetting GameEnvSetting { get; set; }

	public int SelectedServerId { get; set; }
	public string SelectedServerName { get; set; }

	public Character SelectedPlayCharacter { get; set; }

	/// <summary>
	/// Where the selected hero stands in CharacterList; 0 when none is selected.
	/// </summary>
	public int SelectedIndex { get { return Math.Max(0, CharacterList.IndexOf(SelectedPlayCharacter)); } }

	public bool isTransform_CharacterSelect { get; set; }
	public bool isTransform_CreateCharacter { get; set; }
	public bool isTransform_Logout { get; set; }

	public DateTime LoginTime { get; set; }
	public float StartTime { get; set; }

	public bool IsVisibleFriend { get; set; }

	public int MaxPingTime { get; set; }
	public int MinPingTime { get; set; }
	public List<int> PingTimeList { get; set; } = new List<int>();

	public ArenaStatue ArenaStatue { get; set; }
	public GuildBattlefieldStatue GuildBattlefieldStatue { get; set; }
	public EXFieldOFHonor FieldOfHonor { get; set; }

	#endregion

	#region Languages

	/// <summary>
	/// The server's language for a device language code such as "ko"; None when unsupported.
	/// </summary>
	public EnServerLanguage ConvertToServerLanguage(string sLanguage)
	{
		switch (sLanguage)
		{
			case "ko": return EnServerLanguage.Korean;
			case "en": return EnServerLanguage.English;
			case "ja": return EnServerLanguage.Japanese;
			case "zh": return EnServerLanguage.Chinese;
			case "th": return EnServerLanguage.Thai;
			case "ar": return EnServerLanguage.Arabic;
			default: return EnServerLanguage.None;
		}
	}

	public string ConvertToDeviceLanguage(EnServerLanguage serverLanguage)
	{
		switch (serverLanguage)
		{
			case EnServerLanguage.Korean: return "ko";
			case EnServerLanguage.English: return "en";
			case EnServerLanguage.Japanese: return "ja";
			case EnServerLanguage.Chinese: return "zh";
			case EnServerLanguage.Thai: return "th";
			case EnServerLanguage.Arabic: return "ar";
			default: return null;
		}
	}

	#endregion

	#region Tracking

	/// <summary>
	/// Reports a tracking event to the native layer under the ids of its tracking location. A
	/// location that is not to be called more than once is reported once per install.
	/// </summary>
	public void SendTrackEvent(string sLocationId, string sValue = null)
	{
		TrackingLocation trackingLocation = TrackingLocationList.Find(a => a.LocationId == sLocationId);
		if (trackingLocation == null)
			return;

		if (!trackingLocation.MultipleCalling)
		{
			if (PlayerPrefs.HasKey("Tracked_" + sLocationId))
				return;

			PlayerPrefs.SetInt("Tracked_" + sLocationId, 1);
			PlayerPrefs.Save();
		}

		foreach (string sToken in new string[] { trackingLocation.TrackingId, trackingLocation.CommonTrackingId })
		{
			if (string.IsNullOrEmpty(sToken))
				continue;

			SendTrackingNACommand command = new SendTrackingNACommand();
			command.token = sToken;
			command.Value = sValue;
			command.Run();
		}
	}

	#endregion

	#region Purchase

	public ReturnValue LastestReturnValue { get; set; }
	public string LastestErrorMessage { get; set; }
	public string LogId { get; set; }
	public bool StorekitInitialized { get; set; }

	/// <summary>
	/// Starts the store purchase of an in-app product through the native layer. Its outcome is
	/// left in LastestReturnValue (and LastestErrorMessage), where the game waits for it.
	/// </summary>
	public void PurchaseProduct(int nInAppProductId, Guid logId)
	{
		InAppProduct inAppProduct = InAppProductList.Find(a => a.InAppProductId == nInAppProductId);

		LastestReturnValue = ReturnValue.None;
		LastestErrorMessage = null;

		ChargeNACommand command = new ChargeNACommand();
		command.Finished += ChargeNACommand_Finished;
		command.playerId = SelectedPlayCharacter.CharacterAccountId.ToString();
		command.inAppProductKey = inAppProduct.InAppProductKey;
		command.logId = logId.ToString();
		command.logIdBase64String = Convert.ToBase64String(logId.ToByteArray());
		command.Run();
	}

	private void ChargeNACommand_Finished(object sender, EventArgs e)
	{
		ChargeNACommand command = (ChargeNACommand)sender;
		if (!command.isOK)
		{
			LastestErrorMessage = command.Trace();
			LastestReturnValue = ReturnValue.Purchase_Fail;
			return;
		}

		ChargeNAResponse response = (ChargeNAResponse)command.response;
		if (response.isOK)
			LastestReturnValue = ReturnValue.Purchase_Complete;
		else if (response.result == ChargeNAResponse.kResult_Cancled)
			LastestReturnValue = ReturnValue.Purchase_Cancel;
		else
		{
			LastestErrorMessage = response.errorMessage;
			LastestReturnValue = ReturnValue.Purchase_Fail;
		}
	}

	#endregion

	#region Ad placements

	public TJPlacement PlacementGameLogin { get; set; }
	public TJPlacement PlacementPotionSlotExplanation { get; set; }
	public TJPlacement PlacementShop { get; set; }
	public TJPlacement PlacementEvent { get; set; }
	public TJPlacement PlacementGacha { get; set; }

	/// <summary>
	/// The ad service is used by the Japan build only.
	/// </summary>
	public bool UseTapjoy()
	{
		return CountryType == EnCountryType.Japan;
	}

	/// <summary>
	/// Creates the placement of that name and asks for its content.
	/// </summary>
	public void CreatePlacement(string sName)
	{
		if (!UseTapjoy())
			return;

		TJPlacement.CreatePlacement(sName).RequestContent();
	}

	#endregion
}
