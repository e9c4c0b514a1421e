/*
 * Runs the game's start in xUnit tests, from the intro through sign-in and the servers' alerts to
 * the town, the hero list, hero creation and deletion. Each test opens a GameRun at a stage (at
 * the intro, played, or in the town) inside a using block. Before stepping, it edits the server
 * replies that WebReply hands back. It then taps interface paths and steps the run until a
 * condition holds. The helpers Agree, LogOutToTheHeroList and Screen are shared across the tests,
 * and Screen names the intro's current step.
 */
using System.Reflection;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class IntroJobTests
{
    /// <summary>
    /// Path prefix of the modal dialogue. Button1 under its Button Panel is the button these tests
    /// press to answer an alert.
    /// </summary>
    const string Alert = "Canvas2/Modal Panel/Model Dialogue Panel/";

    [Fact]
    public void ANewPlayerSignsInAsGuestCreatesAHeroAndEntersTheTown()
    {
        using (GameRun.InTown())
        {
            Town town = GameObject.FindObjectOfType<Town>();
            Assert.Null(GameObject.FindObjectOfType<Intro>());
            Assert.NotNull(UI);
            Assert.Same(TownController.Inst, town.Controller);
            Assert.Same(TownController.Inst, PhotonEngine.Instance.Controller);
            Assert.Equal("Newhero", Hero.Name);
            Assert.Equal(Hero.CharacterAccountId, TownController.Inst.PlayerId);
        }
    }

    [Theory]
    [InlineData(null, "Client Version Error")] // the version gate's newer version
    [InlineData("clientVersion", "A01_TXT_041")]
    [InlineData("isMaintenance", "A01_TXT_040")]
    public void TheStartStopsAtAnAlertWhenTheServersSayANewerVersionOrMaintenance(string sSetting, string sAlert)
    {
        using (GameRun run = GameRun.AtIntro())
        {
            // The auth reply's settings array is changed in place before any step runs, so the
            // start reads the changed values.
            JsonData settings = run.Servers.WebReply("auth", "SystemSettings")["systemSettings"];
            // Only the entry named by sSetting changes: isMaintenance becomes "Y", clientVersion
            // becomes "9.9.9". With a null sSetting no name is compared as a match here.
            for (int i = 0; i < settings.Count; i++)
            {
                if ((string)settings[i]["name"] == sSetting)
                    settings[i]["value"] = sSetting == "isMaintenance" ? "Y" : "9.9.9";
            }
            // The null case changes the gate reply's result to 101 instead, which the first
            // InlineData labels the newer version.
            if (sSetting == null)
                run.Servers.WebReply("gate", null)["result"] = 101;

            run.StepUntil(() => AlertShown(sAlert));
            Tap(Alert + "Button Panel/Button1");
            // After the alert is answered, 300 steps pass and the intro must report the step named
            // None.
            run.Steps(300);
            Assert.Equal("None", Screen());
        }
    }

    [Theory]
    [InlineData("ButtonGoogle", "LoginWithGoogle")]
    [InlineData("ButtonFacebook", "LoginWithFacebook")]
    public void ARefusedSignInOffersRetryAndGuestLoginStillReachesTheLobby(string sButton, string sCommand)
    {
        using (GameRun run = GameRun.AtIntro())
        {
            Agree(run);
            Tap("Canvas/Login/Group/" + sButton);
            // The awaited alert text is the errMsg of the native reply for that sign-in command,
            // so the test follows whatever message the reply carries.
            run.StepUntil(() => AlertShown((string)run.Servers.WebReply("native", sCommand)["errMsg"]));
            Assert.Equal("Retry", Find(Alert + "Button Panel/Button1/Text").GetComponent<Text>().text);

            Tap(Alert + "Button Panel/Button1");
            // After Retry the start waits again at the terms screen, so they are agreed a second
            // time before the guest button.
            Agree(run);
            Tap("Canvas/Login/Group/ButtonGuest");
            // A selected server on the intro's controller is what this test counts as reaching the
            // lobby.
            run.StepUntil(() => ((IntroController)GameObject.FindObjectOfType<Intro>().Controller).SelectedServer != null);
        }
    }

    [Fact]
    public void TheGameServersMaintenanceAlertTriesTheConnectionAgain()
    {
        using (GameRun run = GameRun.Played())
        {
            JsonData login = run.Servers.WebReply("game", "GameLogin");
            // Flagging maintenance on the game login reply shows alert A01_TXT_043. The flag is
            // cleared before the button is tapped so the retry can reach the town.
            login["isMaintenance"] = true;
            run.StepUntil(() => AlertShown("A01_TXT_043"));

            login["isMaintenance"] = false;
            Tap(Alert + "Button Panel/Button1");
            run.StepUntil(() => GameObject.FindObjectOfType<Town>() != null);
        }
    }

    [Fact]
    public void TheGameServersRefusedLoginAlertTriesTheConnectionAgain()
    {
        using (GameRun run = GameRun.Played())
        {
            JsonData replies = run.Servers.WebReply("photon", "replies");
            // The Photon Login reply is overridden with returnCode 1 to get the refusal alert.
            // Removing the override lets the retry log in.
            replies["Login"] = JsonMapper.ToObject("{\"returnCode\": 1}");
            run.StepUntil(() => AlertShown("A01_TXT_054"));

            replies.Remove("Login");
            Tap(Alert + "Button Panel/Button1");
            run.StepUntil(() => GameObject.FindObjectOfType<Town>() != null);
        }
    }

    [Fact]
    public void ASecondStartLoadsTheGameDataFromTheCache()
    {
        using (GameRun run = GameRun.InTown())
        {
            // 내려받기는 이제 실패한다 (a download would now fail)
            run.Servers.WebReply("game", "GamePacketDatas")["result"] = 1;
            run.Restart(true);
            run.StepUntil(() => GameObject.FindObjectOfType<Town>() != null);
        }
    }

    [Fact]
    public void LogOutGoesBackToTheHeroList()
    {
        using (GameRun run = GameRun.InTown())
        {
            LogOutToTheHeroList(run);
            Assert.Equal("Newhero", Assert.Single(Config.instance.CharacterList).Name);
            Assert.Equal("Newhero", Hero.Name);
        }
    }

    [Fact]
    public void AHeroNameTheCodeRefusesCreatesNoHeroAndAHeroIsDeleted()
    {
        using (GameRun run = GameRun.InTown())
        {
            LogOutToTheHeroList(run);
            Tap("Canvas/CharacterSelect/RightPanel/Slot/Empty2");
            run.StepUntil(() => Screen() == "CharacterCreate");
            // Each refused name must open MessageLog and be confirmed away.
            foreach (string sName in new[] { "ab cd", "Toolonghero" })
            {
                Shown<InputField>("Canvas/CharacterCreate/TextNickname").text = sName;
                Tap("Canvas/CharacterCreate/CreateButton");
                Assert.Equal("MessageLog", Screen());
                Tap("Canvas/MessageLog/Popup/ButtonConfirm");
            }
            // After 100 steps the screen is still CharacterCreate and the list still holds its
            // single hero, so neither name created one.
            run.Steps(100);
            Assert.Equal("CharacterCreate", Screen());
            Assert.Single(Config.instance.CharacterList);

            Tap("Canvas/CharacterCreate/BackButton");
            run.StepUntil(() => Screen() == "CharacterSelect");
            Tap("Canvas/CharacterSelect/RightPanel/Character/Character1/DeleteButton");
            // The hero's name typed in place of the delete word: the message says so and the hero stays.
            InputField word = Shown<InputField>("Canvas/CharacterSelect/DeletePanel/Popup/InputField");
            word.text = "Newhero";
            Tap("Canvas/CharacterSelect/DeletePanel/Popup/ButtonConfirm");
            Assert.Equal(Config.instance.Dic["A01_TXT_034"], Find("Canvas/MessageLog/Popup/Text").GetComponent<Text>().text);
            Tap("Canvas/MessageLog/Popup/ButtonConfirm");
            run.Steps(100);
            Assert.Single(Config.instance.CharacterList);
            // The word from Dic entry A01_TXT_035 is accepted, and the hero list empties.
            word.text = Config.instance.Dic["A01_TXT_035"];
            Tap("Canvas/CharacterSelect/DeletePanel/Popup/ButtonConfirm");
            run.StepUntil(() => Config.instance.CharacterList.Count == 0);
        }
    }

    /// <summary>The town's log out (GameUI.GotoLogin, as the settings' button calls it), then the lobby's game start.</summary>
    static void LogOutToTheHeroList(GameRun run)
    {
        GameObject.FindObjectOfType<Touch>().enabled = false;
        UI.GotoLogin();
        // Both conditions are needed: the intro exists and its controller has selected a server,
        // before the 30 steps and the GameStart tap.
        run.StepUntil(() => GameObject.FindObjectOfType<Intro>() != null && ((IntroController)GameObject.FindObjectOfType<Intro>().Controller).SelectedServer != null);
        run.Steps(30);
        Tap("Canvas/MainLobby/GameStart");
        run.StepUntil(() => Screen() == "CharacterSelect");
    }

    /// <summary>The terms agreed, as far as the sign-in choice.</summary>
    static void Agree(GameRun run)
    {
        // Both terms toggles must be on before the agreement button is tapped, and the helper
        // returns once the Login screen shows.
        run.StepUntil(() => Screen() == "Agreement");
        Shown<Toggle>("Canvas/Agreement/Background/Agreement1/Toggle").isOn = true;
        Shown<Toggle>("Canvas/Agreement/Background/Agreement2/Toggle").isOn = true;
        Tap("Canvas/Agreement/Background/Button");
        run.StepUntil(() => Screen() == "Login");
    }

    /// <summary>The intro's screen, as the start's player reads it.</summary>
    static string Screen()
    {
        Intro intro = GameObject.FindObjectOfType<Intro>();
        // The intro's private CurrentOperation field is read by reflection and turned into text,
        // for example "Agreement" or "CharacterSelect". Null is returned when no Intro exists, as
        // in the town.
        return intro == null ? null : typeof(Intro).GetField("CurrentOperation", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(intro).ToString();
    }
}
