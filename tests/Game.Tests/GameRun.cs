using System;
using System.IO;
using System.Reflection;
using System.Threading;

using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The job tests' shared set-up: the start's own steps (Start/Program.cs) on an empty world with a
/// fresh data folder, the intro played by the start's player up to the town. Dispose stops the stand-ins.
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
        run.StepUntil(() => GameObject.FindObjectOfType<Town>() != null && TownController.Inst.FindPlayer() != null && !GameObject.FindObjectOfType<GameUI>().IsSceneChanging);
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
}
