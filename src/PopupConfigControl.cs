using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings popup. Music and effect sounds are kept on the device; the game preferences
/// (refusing party invites, whispers, trades and duels) and the account's push settings go to
/// the server through the events; the link buttons open the homepage, customer service and
/// coupon popups.
/// </summary>
public class PopupConfigControl : MonoBehaviour
{
	public delegate void MuteBGMSoundDelegate(bool isMute);
	public event MuteBGMSoundDelegate MuteBGMSound;

	public delegate void GamePreferencesSettingDelegate(int nType, bool bValue);
	public event GamePreferencesSettingDelegate GamePreferencesSetting;

	public delegate void AccountPreferencesSettingDelegate(List<bool> list);
	public event AccountPreferencesSettingDelegate AccountPreferencesSetting;

	public delegate void GoLinkDelegate(int nDv);
	public event GoLinkDelegate GoLink;

	public delegate void ClosePopupDelegate();
	public event ClosePopupDelegate ClosePopupEvent;

	private Transform m_trnfBg;

	private Toggle[] m_accountToggles = new Toggle[4];

	void Awake()
	{
		m_trnfBg = transform.Find("PopupBackground");
	}

	/// <summary>
	/// The widgets are set from the saved values before their listeners are added, so opening the
	/// popup sends nothing.
	/// </summary>
	void Start()
	{
		InitSound();
		InitGamePreferences();
		InitAccountPreferences();
		InitLinks();
	}

	void Update()
	{
		// On Android the back key closes the popup.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			ClosePopupEvent();
		}
	}

	private void InitSound()
	{
		Toggle toggleBgm = m_trnfBg.Find("ImageSound/Items/SoundItem0").GetComponent<Toggle>();
		Toggle toggleSfx = m_trnfBg.Find("ImageSound/Items/SoundItem1").GetComponent<Toggle>();

		toggleBgm.isOn = PlayerPrefs.GetInt("BackgroundSoundId", 1) == 1;
		toggleSfx.isOn = PlayerPrefs.GetInt("SfxSoundId", 1) == 1;

		toggleBgm.onValueChanged.AddListener((bool value) =>
		{
			// Saved first: music plays again only while the saved value is on.
			PlayerPrefs.SetInt("BackgroundSoundId", value ? 1 : 0);
			MuteBGMSound(!value);
		});
		toggleSfx.onValueChanged.AddListener((bool value) => { PlayerPrefs.SetInt("SfxSoundId", value ? 1 : 0); });
	}

	/// <summary>
	/// A toggle that is on allows the request; the server keeps whether it is refused.
	/// </summary>
	private void InitGamePreferences()
	{
		Character character = Config.instance.SelectedPlayCharacter;
		bool[] refused = { character.PartyInviteRefused, character.WhisperRefused, character.TradeRequestRefused, character.DualRequestRefused };
		GameUI.GamePreferenceType[] types = { GameUI.GamePreferenceType.GPSL_PartyInvite, GameUI.GamePreferenceType.GPSL_Whisper,
			GameUI.GamePreferenceType.GPSL_Trade, GameUI.GamePreferenceType.GPSL_Duel };

		for (int i = 0; i < types.Length; i++)
		{
			int nType = (int)types[i];
			Toggle toggle = m_trnfBg.Find("ImageGame/Items/GameItem" + i).GetComponent<Toggle>();
			toggle.isOn = !refused[i];
			toggle.onValueChanged.AddListener((bool value) => { GamePreferencesSetting(nType, !value); });
		}
	}

	/// <summary>
	/// Any change sends all four: push, training time push, arena ranking change push, mail push.
	/// </summary>
	private void InitAccountPreferences()
	{
		Character character = Config.instance.SelectedPlayCharacter;
		bool[] enabled = { character.PushEnabled, character.TrainingTimePushEnabled, character.FieldOfHonorRankingChangePushEnabled, character.ReceiveMailPushEnabled };

		for (int i = 0; i < m_accountToggles.Length; i++)
		{
			m_accountToggles[i] = m_trnfBg.Find("ImageAccount/Items/AccountItem" + i).GetComponent<Toggle>();
			m_accountToggles[i].isOn = enabled[i];
		}

		for (int i = 0; i < m_accountToggles.Length; i++)
		{
			m_accountToggles[i].onValueChanged.AddListener((bool value) =>
			{
				List<bool> list = new List<bool>();
				for (int j = 0; j < m_accountToggles.Length; j++)
				{
					list.Add(m_accountToggles[j].isOn);
				}
				AccountPreferencesSetting(list);
			});
		}
	}

	/// <summary>
	/// 1 is the homepage, 2 customer service, 3 the coupon popup.
	/// </summary>
	private void InitLinks()
	{
		string[] buttons = { "ButtonHome", "ButtonCustomerService", "ButtonCoupon" };

		for (int i = 0; i < buttons.Length; i++)
		{
			int nDv = i + 1;
			Button btn = m_trnfBg.Find(buttons[i]).GetComponent<Button>();
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener(() => { GoLink(nDv); });
		}
	}
}
