using System;
using System.Collections;

using RalsaRen.CharacterMonitor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CharacterMonitorTests
{
    [Fact]
    public void TheMonitorSignsInLoadsTheGameDataAndCreatesHeroesAndAMonster()
    {
        using (GameRun run = GameRun.AtIntro())
        {
            // The start's steps when the monitor's scene is named (Start/Program.cs), on the run's stand-ins and data folder.
            EngineHost.Reset();
            Config.instance.authServerApiUrl = run.Servers.AuthUrl;
            Program.RegisterScenes(run.Servers.PhotonAddress);
            SceneManager.LoadScene("CharacterMonitor");
            run.Steps(1);
            CharacterMonitor monitor = GameObject.FindObjectOfType<CharacterMonitor>();
            Transform panel = GameObject.Find("Canvas").transform.Find("LeftTopPanel");
            run.StepUntil(() => panel.gameObject.activeSelf);
            Text console = GameObject.Find("Canvas/ConsoleView/Text").GetComponent<Text>();

            Press(run, monitor, panel.Find("SetPlayerGroup/CreateHeroButton1"));
            Press(run, monitor, panel.Find("SetPlayerGroup/CreateHeroButton2"));
            CharacterMonitorHeroObject hero = Assert.Single(GameObject.FindObjectsOfType<CharacterMonitorHeroObject>());
            Assert.Equal(2, hero.characterId);
            // A drag of +30 across the touch panel turns the model by -30 (its OnDrag turns by -delta.x).
            Input.Press(GameObject.Find("Canvas/TouchPanel"), 600, 300);
            Input.Drag(630, 300);
            Input.Release();
            Assert.Equal(330f, hero.transform.eulerAngles.y, 3);

            // The sword (slot 6, an even thousand) takes the second stance; a gear the list lacks is refused.
            Submit(run, monitor, panel.Find("SetPlayerGroup/SetHeroGearSlotPanel"), "101");
            Assert.Equal(1, hero.weaponId);
            Submit(run, monitor, panel.Find("SetPlayerGroup/SetHeroGearSlotPanel"), "6999");
            Assert.Equal("Gear ID 6999 를 찾을 수 없습니다.", console.text);

            Submit(run, monitor, panel.Find("CreateMonsterGroup/CreateMonsterByCharacterIdPanel"), "1");
            CharacterMonitorMonsterObject monster = Assert.Single(GameObject.FindObjectsOfType<CharacterMonitorMonsterObject>());
            Assert.Equal(1, monster.monsterData.MonsterId);
            Assert.Empty(GameObject.FindObjectsOfType<CharacterMonitorHeroObject>());
            Submit(run, monitor, panel.Find("CreateMonsterGroup/CreateMonsterPanel"), "1");
            Assert.NotSame(monster, Assert.Single(GameObject.FindObjectsOfType<CharacterMonitorMonsterObject>()));
            // A monster id the data lacks: the console says so in red, and the monster shown before is cleared.
            Submit(run, monitor, panel.Find("CreateMonsterGroup/CreateMonsterPanel"), "999");
            Assert.Equal("Monster 999 is Null!", console.text);
            Assert.Equal(Color.red, console.color);
            Assert.Empty(GameObject.FindObjectsOfType<CharacterMonitorMonsterObject>());

            Toggle toggle = GameRun.Shown<Toggle>(panel.Find("SettingsGroup/IsPlayHitEventToggle/ToggleBackground/Toggle"));
            toggle.isOn = false;
            Assert.False(CharacterMonitorSettings.IsPlayHitEvent);
            toggle.isOn = true;
            Assert.True(CharacterMonitorSettings.IsPlayHitEvent);
        }
    }

    /// <summary>A press of a button shown and enabled, inside a frame, as the event system makes it, and the frames after.</summary>
    static void Press(GameRun run, MonoBehaviour view, Transform button)
    {
        view.StartCoroutine(InFrame(GameRun.Shown<Button>(button).onClick.Invoke));
        run.Steps(3);
    }

    static IEnumerator InFrame(Action action)
    {
        yield return null;
        action();
    }

    static void Submit(GameRun run, MonoBehaviour view, Transform control, string sText)
    {
        GameRun.Shown<InputField>(control.Find("InputField")).text = sText;
        Press(run, view, control.Find("Button"));
    }
}
