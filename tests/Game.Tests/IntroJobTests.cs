using System;
using System.IO;
using System.Reflection;
using System.Threading;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class IntroJobTests
{
    static readonly FieldInfo s_operation = typeof(Intro).GetField("CurrentOperation", BindingFlags.Instance | BindingFlags.NonPublic);

    [Fact]
    public void ANewPlayerSignsInAsGuestCreatesAHeroAndEntersTheTown()
    {
        if (PhotonEngine.Instance != null)
            UnityEngine.Object.DestroyImmediate(PhotonEngine.Instance.gameObject);
        EngineHost.Reset();
        // Config.instance is static: the optional table this run loads is put back as it was for the tests after.
        TeamBattlefield teamBattlefield = Config.instance.TeamBattlefield;
        Servers.StandIns servers = new Servers.StandIns();
        servers.Start();
        try
        {
            // The start's part (Start/Program.cs): addresses, a fresh data folder, the scenes.
            StageFarmVersionGateServerCommand.apiUrl = servers.GateUrl;
            NativeApiCommand.apiUrl = servers.NativeUrl;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "IntroJobTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            RegisterScenes(servers.PhotonAddress);
            SceneManager.LoadScene("Intro");

            // The player's presses, screen by screen.
            StepUntil(() => Screen() == "Agreement");
            Canvas().Find("Agreement/Background/Agreement1/Toggle").GetComponent<Toggle>().isOn = true;
            Canvas().Find("Agreement/Background/Agreement2/Toggle").GetComponent<Toggle>().isOn = true;
            Press("Agreement/Background/Button");
            StepUntil(() => Screen() == "Login");
            Press("Login/Group/ButtonGuest");
            StepUntil(() => ((IntroController)Intro().Controller).SelectedServer != null);
            Press("MainLobby/GameStart");
            StepUntil(() => Screen() == "CharacterCreate");
            Canvas().Find("CharacterCreate/TextNickname").GetComponent<InputField>().text = "Newhero";
            Press("CharacterCreate/CreateButton");
            StepUntil(() => GameObject.FindObjectOfType<Town>() != null && TownController.Inst.FindPlayer() != null);

            Town town = GameObject.FindObjectOfType<Town>();
            Assert.Null(GameObject.FindObjectOfType<Intro>());
            Assert.NotNull(GameObject.FindObjectOfType<GameUI>());
            Assert.Same(TownController.Inst, town.Controller);
            Assert.Same(TownController.Inst, PhotonEngine.Instance.Controller);
            Assert.Equal("Newhero", Config.instance.SelectedPlayCharacter.Name);
            Assert.Equal(Config.instance.SelectedPlayCharacter.CharacterAccountId, TownController.Inst.PlayerId);
        }
        finally
        {
            servers.Stop();
            Config.instance.TeamBattlefield = teamBattlefield;
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    static void RegisterScenes(string sPhotonAddress)
    {
        EngineHost.RegisterScene("Intro", () =>
        {
            Intro intro = new GameObject("Intro").AddComponent<Intro>();
            intro.ServerAddress = sPhotonAddress;
            intro.ApplicationName = "Game";
            intro.mShaderVariantCollection = new ShaderVariantCollection();
            new GameObject("Canvas").transform.Find("MainLoding/BanerList").GetChild(17);
            new GameObject("Canvas2").transform.Find("Modal Panel").gameObject.AddComponent<ModalPanel>();
        });
        EngineHost.RegisterScene("IntroMovie", () =>
        {
            GameObject cutScene = new GameObject("CutScene");
            cutScene.transform.SetParent(new GameObject("MovieCanvas").transform);
            cutScene.AddComponent<CutSceneController>();
        });
        EngineHost.RegisterScene("GameUI", () =>
        {
            new GameObject("GameUI").AddComponent<GameUI>();
            new GameObject("Loading").AddComponent<LoadingControl>();
            foreach (string sRoot in new[] { "Canvas", "UI Camera", "UI Camera2", "PanelTouch", "PanelChapterOpen", "PanelMenuActivation" })
                new GameObject(sRoot);
            new GameObject("Canvas2").transform.Find("Modal Panel").gameObject.AddComponent<ModalPanel>();
        });
        EngineHost.RegisterScene("Town", () =>
        {
            new GameObject("Town").AddComponent<Town>();
            new GameObject("Portal").tag = "Portal";
        });
    }

    static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 20000 && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(1);
        }
        Assert.True(done());
    }

    static Intro Intro()
    {
        return GameObject.FindObjectOfType<Intro>();
    }

    static string Screen()
    {
        return Intro() == null ? null : s_operation.GetValue(Intro()).ToString();
    }

    static Transform Canvas()
    {
        return GameObject.Find("Canvas").transform;
    }

    static void Press(string sPath)
    {
        Button button = Canvas().Find(sPath).GetComponent<Button>();
        button.Select();
        button.onClick.Invoke();
    }
}
