using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The job tests' shared set-up: the start's own steps (Start/Program.cs) on an empty world with a
/// fresh data folder, the intro played by the start's player up to the town. Dispose stops the stand-ins.
/// After Dispose, the steps the job tests share (its static ones through `using static GameRun;`).
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly Servers.StandIns Servers = new Servers.StandIns();

    // Config.instance is static: the optional table a run loads is put back as it was for the tests after.
    readonly TeamBattlefield m_teamBattlefield = Config.instance.TeamBattlefield;

    GameRun(bool bPlayIntro)
    {
        Servers.Start();
        StageFarmVersionGateServerCommand.apiUrl = Servers.GateUrl;
        NativeApiCommand.apiUrl = Servers.NativeUrl;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameRun-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        Restart(bPlayIntro);
    }

    /// <summary>The app started again, on the same stand-ins and data folder; played by the start's player or not.</summary>
    public void Restart(bool bPlayIntro)
    {
        if (PhotonEngine.Instance != null)
            UnityEngine.Object.DestroyImmediate(PhotonEngine.Instance.gameObject);
        EngineHost.Reset();
        Program.RegisterScenes(Servers.PhotonAddress);
        SceneManager.LoadScene("Intro");
        if (bPlayIntro)
        {
            GameObject touch = new GameObject("Touch");
            touch.AddComponent<Touch>();
            UnityEngine.Object.DontDestroyOnLoad(touch);
        }
    }

    /// <summary>The intro loaded, no press made.</summary>
    public static GameRun AtIntro()
    {
        return new GameRun(false);
    }

    /// <summary>The intro loaded and the start's player on, no frame run.</summary>
    public static GameRun Played()
    {
        return new GameRun(true);
    }

    /// <summary>A new player in the town: signed in as guest, a hero created, the town entered.</summary>
    public static GameRun InTown()
    {
        GameRun run = new GameRun(true);
        run.StepUntil(() => GameObject.FindObjectOfType<Town>() != null && TownController.Inst.FindPlayer() != null && !UI.IsSceneChanging);
        return run;
    }

    /// <summary>Frames until done holds; fails the test if it never does.</summary>
    public void StepUntil(Func<bool> done, int nMaxFrames = 20000)
    {
        for (int i = 0; i < nMaxFrames && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(1);
        }
        Assert.True(done());
    }

    public void Steps(int nFrames)
    {
        for (int i = 0; i < nFrames; i++)
        {
            EngineHost.Step();
            Thread.Sleep(1);
        }
    }

    public void Dispose()
    {
        Servers.Stop();
        Config.instance.TeamBattlefield = m_teamBattlefield;
        Directory.Delete(Application.persistentDataPath, true);
    }

    // -- the steps the job tests share --

    /// <summary>Frames until the code has built the path: each part a child it holds (no placeholder is made for it); that child.</summary>
    public Transform Built(string sPath)
    {
        string[] names = sPath.Split('/');
        Transform built = null;
        StepUntil(() =>
        {
            built = Find(names[0]);
            for (int i = 1; i < names.Length && built != null; i++)
                built = Child(built, names[i]);
            return built != null;
        });
        return built;
    }

    /// <summary>Frames until the hero is in the scene of that controller, then ten more.</summary>
    public void Entered<TController>() where TController : InGameController
    {
        StepUntil(() => InGameController.Inst is TController && !UI.IsSceneChanging && InGameController.Inst.FindPlayer() != null);
        Steps(10);
    }

    public void BackInTown()
    {
        StepUntil(() => InGameController.Inst is TownController && !UI.IsSceneChanging && TownController.Inst.FindPlayer() != null);
    }

    /// <summary>Frames until the dungeon's result panel holds the named result.</summary>
    public void Shows(string sResult)
    {
        Built("Canvas/PanelInDungeon/PanelResult/" + sResult);
    }

    /// <summary>The monster killed, as the server tells it after the hero's hits: the last hit (no hp left) and the kill; frames until the monster and its data are gone and the kill counted.</summary>
    public void Kill(long lnInstanceId)
    {
        int nDailyKills = Hero.dailyMonsterKillCount;
        CMonsterObject monster = InGameController.Inst.FindMonster(lnInstanceId);
        Mob mob = monster.MobData;
        Servers.Push((ServerEventName)(1 + GameSE.MonsterHit), new SEBMonsterHitEventBody { monsterInstanceId = lnInstanceId, hp = 0, maxHP = mob.MaxHP, hitResult = new PDHitResult { attacker = new PDHeroAttacker { type = 1, accountHeroId = Hero.CharacterAccountId }, damage = mob.Hp, hpDamage = mob.Hp, position = new PDVector3(), removedAbnormalStateEffects = new long[0] } });
        Servers.Push((ServerEventName)(1 + GameSE.MonsterKill), new SEBMonsterKillEventBody { monsterId = mob.MonsterId, isBoss = monster.isBoss });
        StepUntil(() => InGameController.Inst.FindMonster(lnInstanceId) == null && InGameController.Inst.FindMonsterData(lnInstanceId) == null && Hero.dailyMonsterKillCount == nDailyKills + 1);
    }

    /// <summary>Another hero comes where the hero is, as the server tells it: frames until it is made.</summary>
    public void Enters(int nAccountHeroId, string sName)
    {
        PDAccountHero other = AccountHero();
        other.accountHeroId = nAccountHeroId;
        other.name = sName;
        other.position = new PDVector3(2, 0, 2);
        Servers.Push(ServerEventName.HeroEnter, new SEBHeroEnterEventBody { accountHero = other });
        StepUntil(() => InGameController.Inst.FindHero(nAccountHeroId) != null);
    }

    /// <summary>Another hero killed by the hero, as the server tells it after the hero's hits: frames until it lies dead.</summary>
    public void KillHero(int nAccountHeroId)
    {
        PDHitResult hit = new PDHitResult { attacker = new PDHeroAttacker { type = 1, accountHeroId = Hero.CharacterAccountId }, damage = 200, hpDamage = 200, position = new PDVector3(), removedAbnormalStateEffects = new long[0] };
        Servers.Push((ServerEventName)(1 + GameSE.HeroHit), new SEBHeroHitEventBody { accountHeroId = nAccountHeroId, hp = 0, maxHP = 200, hitResult = hit, killer = new PDHeroKiller { type = 1, accountHeroId = Hero.CharacterAccountId, name = Hero.Name } });
        StepUntil(() => InGameController.Inst.FindHero(nAccountHeroId).Dead);
    }

    /// <summary>A clear's four reward cards: the data's reward items, which a new hero lacks.</summary>
    public static PDPickEntry[] Picks()
    {
        return new[] { 2701, 2702, 2703, 2704 }.Select(n => new PDPickEntry { itemId = n }).ToArray();
    }

    /// <summary>A card of the clear's popup picked once the cards may be: frames until it has turned to one of the items offered, now in the bag; that item.</summary>
    public int Pick(int nCard)
    {
        Transform card = Find("Canvas/PanelInDungeon/PanelResult/NewDisplayDungeonWin/PopupBackground/Toggles/Toggle" + nCard + "/Toggle");
        Toggle toggle = card.GetComponent<Toggle>();
        StepUntil(() => toggle.interactable && card.gameObject.activeInHierarchy);
        Shown<Toggle>(card).isOn = true;
        StepUntil(() => !toggle.interactable && card.Find("ImageOpen").gameObject.activeSelf);
        Item item = Config.instance.ItemList.Find(i => i.Name == card.Find("ImageItem/Text").GetComponent<Text>().text);
        Assert.Contains(item.ItemId, Picks().Select(p => p.itemId));
        Assert.True(Hero.GetItemCount(item.ItemId) > 0);
        return item.ItemId;
    }

    public static GameUI UI
    {
        get { return GameObject.FindObjectOfType<GameUI>(); }
    }

    public static Character Hero
    {
        get { return Config.instance.SelectedPlayCharacter; }
    }

    /// <summary>The hero as an event carries it: the client's own.</summary>
    public static PDAccountHero AccountHero()
    {
        return new PDAccountHero { accountHeroId = Hero.CharacterAccountId, heroId = Hero.CharacterId, name = Hero.Name, level = Hero.Level, hp = 200, maxHP = 200, position = new PDVector3(), equippedGears = new PDAccountHeroGear[0], abnormalStateEffects = new PDAbnormalStateEffect[0] };
    }

    /// <summary>
    /// The transform at a path that starts with its root object's name ("Canvas/PanelPopupPet/…"), or null where the
    /// path is made up: no placeholder makes up a root, or a root's child, that neither the code nor the start has built
    /// or asked for (a popup looked for under another root than the one the code put it under).
    /// </summary>
    public static Transform Find(string sPath)
    {
        string[] parts = sPath.Split(new[] { '/' }, 2);
        return EngineHost.AsBuilt(() =>
        {
            GameObject root = GameObject.Find(parts[0]);
            if (root == null)
                return null;
            return parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
        });
    }

    /// <summary>The child of that name the code has built, or null: unlike a lookup, it asks no placeholder for a child.</summary>
    public static Transform Child(Transform parent, string sName)
    {
        return parent.Cast<Transform>().FirstOrDefault(t => t.name == sName);
    }

    /// <summary>The stat rows a gear's info shows (TextOpt1 and on; TextOpt0 is its own line), by name.</summary>
    public static string[] ShownStatRows(Transform stats)
    {
        return stats.Cast<Transform>().Where(t => t.name != "TextOpt0" && t.name.StartsWith("TextOpt") && t.gameObject.activeSelf).Select(t => t.name).OrderBy(n => n).ToArray();
    }

    public static void Press(string sPath)
    {
        Press(Find(sPath));
    }

    /// <summary>A press: the button becomes the event system's selection, then it clicks.</summary>
    public static void Press(Transform button)
    {
        Button pressed = button.GetComponent<Button>();
        pressed.Select();
        pressed.onClick.Invoke();
    }

    /// <summary>A tap in the world: the finger down for a frame on the touch panel, where the point shows on the screen.</summary>
    public void TapInWorld(Vector3 position)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(position);
        Input.Press(GameObject.Find("PanelTouch"), screen.x, screen.y);
        Steps(1);
        Input.Release();
    }

    /// <summary>The control at the path as the player sees it: shown and enabled, or the test fails.</summary>
    public static T Shown<T>(string sPath) where T : Selectable
    {
        Transform shown = Find(sPath);
        Assert.True(shown != null, sPath + " is not there");
        return Shown<T>(shown);
    }

    public static T Shown<T>(Transform shown) where T : Selectable
    {
        Assert.True(shown.gameObject.activeInHierarchy, shown.name + " is hidden");
        T control = shown.GetComponent<T>();
        // The code turns a control off either way: not interactable, or the component disabled.
        Assert.True(control.interactable && control.enabled, shown.name + " is disabled");
        return control;
    }

    /// <summary>A press of a button the player sees and may press.</summary>
    public static void Tap(string sPath)
    {
        Press(Shown<Button>(sPath).transform);
    }

    public static void Tap(Transform button)
    {
        Press(Shown<Button>(button).transform);
    }

    /// <summary>A toggle the player sees turned on; off first, as one still on from before would be (a tabs' group turns the one before it off).</summary>
    public static void Choose(string sPath)
    {
        Toggle toggle = Shown<Toggle>(sPath);
        toggle.isOn = false;
        toggle.isOn = true;
    }

    /// <summary>A toast with the client text of that key is up.</summary>
    public static bool Toasted(string sKey)
    {
        return GameObject.FindObjectOfType<ToastControl>().GetComponentsInChildren<Text>().Any(t => t.text == Config.instance.Dic[sKey]);
    }

    /// <summary>The modal alert is up, its text starting with that one.</summary>
    public static bool AlertShown(string sText)
    {
        Transform modal = Find("Canvas2/Modal Panel");
        return modal != null && modal.gameObject.activeSelf && modal.Find("Model Dialogue Panel/Question Panel/Text").GetComponent<Text>().text.StartsWith(sText);
    }
}
