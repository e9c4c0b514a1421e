// The start: what the engine would do with the built game (see ../shared/DESIGN.md, "The start").
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Program
{
	/// <summary>dotnet run --project Start -- [frames] [scene]: the servers' stand-ins, the scenes, the intro (or the scene named), and frames until Application.Quit or the count.</summary>
	public static int Main(string[] args)
	{
		int nFrames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;

		Servers.StandIns servers = new Servers.StandIns();
		servers.Start();
		StageFarmVersionGateServerCommand.apiUrl = servers.GateUrl;
		NativeApiCommand.apiUrl = servers.NativeUrl;
		// 버전 게이트를 거치지 않는 캐릭터 모니터의 인증 서버 (the auth server of the character monitor, which asks no version gate)
		Config.instance.authServerApiUrl = servers.AuthUrl;

		// 실행 사이에 남는 폴더: 두 번째 실행은 저장된 계정과 게임 데이터를 읽는다 (kept between runs)
		Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		Directory.CreateDirectory(Application.persistentDataPath);

		RegisterScenes(servers.PhotonAddress);
		SceneManager.LoadScene(args.Length > 1 ? args[1] : "Intro");
		GameObject touch = new GameObject("Touch");
		touch.AddComponent<Touch>();
		UnityEngine.Object.DontDestroyOnLoad(touch);

		EngineHost.Run(nFrames);
		servers.Stop();
		return 0;
	}

	/// <summary>Each scene the code loads: its root object and the view it holds, with the inspector fields the code reads.</summary>
	internal static void RegisterScenes(string sPhotonAddress)
	{
		DeclarePlaceholders();
		DeclareDungeonEffects();
		DeclareRewardCards();
		EngineHost.RegisterScene("Intro", () =>
		{
			GameObject go = new GameObject("Intro");
			Intro intro = go.AddComponent<Intro>();
			intro.ServerAddress = sPhotonAddress;
			intro.ApplicationName = "Game";
			intro.mShaderVariantCollection = new ShaderVariantCollection();
			go.AddComponent<LogOn>();
			// 로딩 화면의 배너 18장: IntroBaner 가 그 수를 센다 (the loading screen's 18 banners, which the slideshow counts on)
			new GameObject("Canvas").transform.Find("MainLoding/BanerList").GetChild(17);
			AddModalPanel();
		});
		// 영상 화면들은 MovieCanvas 의 자식들, 마지막 자식이 넘기기 단추를 가진 CutSceneController (the movie's pictures are MovieCanvas's children, the last one the controller with its skip button)
		EngineHost.RegisterScene("IntroMovie", () =>
		{
			GameObject canvas = new GameObject("MovieCanvas");
			GameObject cutScene = new GameObject("CutScene");
			cutScene.transform.SetParent(canvas.transform);
			cutScene.AddComponent<CutSceneController>();
		});
		EngineHost.RegisterScene("GameUI", () =>
		{
			new GameObject("GameUI").AddComponent<GameUI>();
			new GameObject("Loading").AddComponent<LoadingControl>();
			// GameUI 가 이름으로 찾는 이 씬의 뿌리들 (the roots of this scene that GameUI finds by name)
			foreach (string sRoot in new[] { "Canvas", "UI Camera", "UI Camera2", "PanelTouch", "PanelChapterOpen", "PanelMenuActivation" })
				new GameObject(sRoot);
			// UI 씬의 EventSystem: 누름과 씬 바꾸기가 쓴다 (the UI scene's event system, which presses and scene changes use)
			new GameObject("EventSystem").AddComponent<EventSystem>();
			// 씬이 정한 인스펙터 값: 부 퀘스트 넘기기의 내용 (the inspector field the scene sets: the sub-quest swipe's content)
			Transform questScroll = GameObject.Find("Canvas/PanelQuest/ImageQuestScroll").transform;
			questScroll.gameObject.AddComponent<SlowSwipeCircularScroll>().content = (RectTransform)questScroll.Find("List");
			DeclareFieldPanels();
			AddModalPanel();
			RegisterGameScenes();
		});
		RegisterCharacterMonitor();
	}

	/// <summary>The scene's alert window (Canvas2/Modal Panel), which ModalPanel.Instance looks for.</summary>
	static void AddModalPanel()
	{
		new GameObject("Canvas2").transform.Find("Modal Panel").gameObject.AddComponent<ModalPanel>();
	}

	/// <summary>The town, the regions and the dungeons, by the names in the game data (loaded by then) and the names the code loads.</summary>
	static void RegisterGameScenes()
	{
		Config config = Config.instance;
		RegisterModels();
		Register<Town>("Town", true);
		foreach (Continent continent in config.ContinentList)
		{
			if (continent.ContinentId != 0)
				Register<Region>("Region_" + continent.ContinentId.ToString("0#"), true);
			foreach (StoryDungeon dungeon in continent.StoryDungeonList)
				Register<Dungeon>(dungeon.SceneName);
		}
		foreach (AbyssTowerFloor floor in config.AbyssTower?.AbyssTowerFloorList ?? new List<AbyssTowerFloor>())
		{
			Register<AbyssTowerView>(floor.SceneName);
			Register<AbyssTowerView>("Abyss" + (floor.Floor / 20 + 1).ToString("D2"));
		}
		RegisterSecretChamberFloors(config.SecretChamber?.SecretChamberFloorList ?? new List<SecretChamberFloor>());
		foreach (GuildDungeon dungeon in config.GuildDungeonList)
			Register<GuildDungeonView>(dungeon.SceneName);
		foreach (SkyDungeon dungeon in config.SkyDungeonList)
			Register<SkyDungeonView>(dungeon.SceneName);
		Register<FieldOfHonorView>(config.FOH?.SceneName);
		Register<FieldOfHonorView>("FieldOfHonor");
		Register<ArenaView>(config.Arena?.SceneName);
		Register<TeamBattlefieldView>(config.TeamBattlefield?.SceneName);
		Register<GuildBattlefieldView>(config.GuildBattlefield?.SceneName);
		Register<ActualTrainingView>(config.ActualTraining?.SceneName);
		Register<FallenCityView>(config.FallenCity?.SceneName);
		Register<AnkouTombView>(config.AnkouTomb?.SceneName);
		Register<BossAnnihilationView>(config.BossAnnihilation?.SceneName);
		Register<TradeShipView>(config.TradeShip?.SceneName);
		RegisterCursedDock();
		Register<GoldDungeonView>("GoldDungeon");
		Register<ExpDungeonView>("a01_pvp_01");
		Register<GouthanMineView>("Madrigal");
	}

	/// <summary>A scene of that name holding the view; a field (town, region) also holds its portals.</summary>
	static void Register<T>(string sName, bool bPortal = false) where T : View
	{
		if (string.IsNullOrEmpty(sName))
			return;
		DeclareMapImage(sName);
		EngineHost.RegisterScene(sName, () =>
		{
			new GameObject(sName).AddComponent<T>();
			if (bPortal)
				AddPortals(sName);
		});
	}

	/// <summary>The scene's map image, which the local map and the minimap scale to their frames: blank, 512 pixels square, as the map code reckons it.</summary>
	static void DeclareMapImage(string sSceneName)
	{
		EngineHost.RegisterAsset("MapImage_" + sSceneName, sprite => EngineHost.SpriteSize((Sprite)sprite, 512, 512));
	}
}

/// <summary>The intro turns the log off in its Awake; the host turns it on again, as a development build shows it.</summary>
sealed class LogOn : MonoBehaviour
{
	void Awake()
	{
		Debug.logger.logEnabled = true;
	}
}

/// <summary>
/// The player at the screen: on each intro screen, once, presses what a new player presses there
/// (agree, guest, game start, a name and create, game start), while the screen takes input.
/// </summary>
sealed class Touch : MonoBehaviour
{
	const string HeroName = "Newhero";

	static readonly FieldInfo s_operation = typeof(Intro).GetField("CurrentOperation", BindingFlags.Instance | BindingFlags.NonPublic);

	string m_sDone;

	void Update()
	{
		Intro intro = FindObjectOfType<Intro>();
		if (intro == null || EventSystem.current == null)
			return;

		string sScreen = s_operation.GetValue(intro).ToString();
		if (sScreen == "Loding" && ((IntroController)intro.Controller).SelectedServer != null)
			sScreen = "MainLobby";
		if (sScreen == m_sDone)
			return;

		Transform canvas = GameObject.Find("Canvas").transform;
		bool bPressed = false;
		switch (sScreen)
		{
		case "Agreement":
			canvas.Find("Agreement/Background/Agreement1/Toggle").GetComponent<Toggle>().isOn = true;
			canvas.Find("Agreement/Background/Agreement2/Toggle").GetComponent<Toggle>().isOn = true;
			bPressed = Press(canvas.Find("Agreement/Background/Button"));
			break;
		case "Login":
			bPressed = Press(canvas.Find("Login/Group/ButtonGuest"));
			break;
		case "MainLobby":
			bPressed = Press(canvas.Find("MainLobby/GameStart"));
			break;
		case "CharacterCreate":
			canvas.Find("CharacterCreate/TextNickname").GetComponent<InputField>().text = HeroName;
			bPressed = Press(canvas.Find("CharacterCreate/CreateButton"));
			break;
		case "CharacterSelect":
			bPressed = Press(canvas.Find("CharacterSelect/GameStartButton"));
			break;
		}
		if (bPressed)
			m_sDone = sScreen;
	}

	static bool Press(Transform t)
	{
		Button button = t.GetComponent<Button>();
		if (!button.gameObject.activeInHierarchy || !button.interactable)
			return false;
		Debug.Log("[Touch] " + t.name);
		button.Select();
		button.onClick.Invoke();
		return true;
	}
}
