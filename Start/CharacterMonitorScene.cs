// The start's CharacterMonitor scene (see ../shared/DESIGN.md, "The start"): the tool scene the engine opens by itself.
using RalsaRen.CharacterMonitor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Program
{
	/// <summary>The heroes the hero creation panel has a button for, by character id (the models Avatar/Player11…).</summary>
	static readonly int[] s_monitorHeroIds = { 1, 2, 3 };

	/// <summary>The settings panel's toggles: SettingsGroup/{name}Toggle/ToggleBackground/Toggle, each calling ToggleSettings with its name.</summary>
	static readonly string[] s_monitorSettings = { "IsPlayCastingEvent", "IsPlayHitEvent", "IsPlaySummonEvent", "IsPlayProjectileEvent", "IsPlayBulletHitEvent" };

	/// <summary>
	/// What CharacterMonitor finds by name (the cameras, the Canvas panels, the touch panel, the input
	/// field controls with the children they read) and the listeners the scene gives its buttons and toggles.
	/// </summary>
	static void RegisterCharacterMonitor()
	{
		EngineHost.RegisterScene("CharacterMonitor", () =>
		{
			GameObject camera = new GameObject("Main Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			new GameObject("UI Camera").AddComponent<Camera>();
			new GameObject("EventSystem").AddComponent<EventSystem>();
			CharacterMonitor monitor = new GameObject("CharacterMonitor").AddComponent<CharacterMonitor>();

			Transform canvas = new GameObject("Canvas").transform;
			canvas.Find("ConsoleView/Text").gameObject.AddComponent<Text>();
			canvas.Find("TouchPanel").gameObject.AddComponent<CharacterMonitorTouchPanel>();
			Transform panel = canvas.Find("LeftTopPanel");
			foreach (int nId in s_monitorHeroIds)
			{
				// 영웅 모델은 Player 태그를 단다: 미리보기가 그 태그로 찾는다 (the hero models are tagged Player; the skill preview finds the hero by it)
				Resources.Load<GameObject>("Avatar/Player1" + nId).tag = "Player";
				AddListener(panel.Find("SetPlayerGroup/CreateHeroButton" + nId), () => monitor.CreateHero(nId));
			}
			foreach (string sPanel in new[] { "SetPlayerGroup/SetHeroGearSlotPanel", "CreateMonsterGroup/CreateMonsterPanel", "CreateMonsterGroup/CreateMonsterByCharacterIdPanel" })
			{
				InputField field = panel.Find(sPanel + "/InputField").gameObject.AddComponent<InputField>();
				field.placeholder = field.transform.Find("Placeholder").gameObject.AddComponent<Text>();
				((Text)field.placeholder).text = "PlaceHolder";
				panel.Find(sPanel).gameObject.AddComponent<CharacterMonitorInputFieldControl>();
			}
			foreach (string sSetting in s_monitorSettings)
			{
				Toggle toggle = panel.Find("SettingsGroup/" + sSetting + "Toggle/ToggleBackground/Toggle").gameObject.AddComponent<Toggle>();
				toggle.isOn = true;
				toggle.onValueChanged.AddListener(bOn => monitor.ToggleSettings(sSetting));
			}
			AddListener(panel.Find("HeroCreationSectorTitle"), () => monitor.OnClickFoldout("SetPlayerGroup"));
			AddListener(panel.Find("MonsterCreationSectorTitle"), () => monitor.OnClickFoldout("CreateMonsterGroup"));
			AddListener(panel.Find("SettingsSectorTitle"), () => monitor.OnClickFoldout("SettingsGroup"));
			AddListener(canvas.Find("AnimatorParameterPanel/Title/Button"), () => monitor.OnClickFoldout("Parameters"));
		});
	}

	static void AddListener(Transform button, UnityEngine.Events.UnityAction call)
	{
		button.gameObject.AddComponent<Button>().onClick.AddListener(call);
	}
}
