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
				AddListener(panel.Find("SetPlayerGroup/CreateHeroButton" + nId), () => monitor.CreateHero(nId));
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
			new GameObject("Models").AddComponent<MonitorModels>().m_panel = panel;
			// 매개변수 줄의 프리팹은 제 컨트롤을 가진다: 만들어질 때 깨어난다 (the parameter row's prefab holds its control, awake when a row is made)
			EngineHost.RegisterAsset("CharacterMonitor/ParameterAttribute", row => ((GameObject)row).AddComponent<CharacterMonitorParameterControl>());
		});
	}

	/// <summary>The models, declared from the game data as in the game's scenes; the heroes' models are tagged Player, by which the skill preview finds the hero.</summary>
	internal static void DeclareMonitorModels()
	{
		RegisterModels();
		foreach (int nId in s_monitorHeroIds)
			Resources.Load<GameObject>("Avatar/Player1" + nId).tag = "Player";
	}

	static void AddListener(Transform button, UnityEngine.Events.UnityAction call)
	{
		button.gameObject.AddComponent<Button>().onClick.AddListener(call);
	}
}

/// <summary>
/// The monitor loads the game data itself, after its scene is built: the host declares the models in the frame
/// the monitor shows its panels (Initialize), before a press can ask for a model.
/// </summary>
sealed class MonitorModels : MonoBehaviour
{
	internal Transform m_panel;

	void LateUpdate()
	{
		if (!m_panel.gameObject.activeSelf)
			return;
		Program.DeclareMonitorModels();
		enabled = false;
	}
}
