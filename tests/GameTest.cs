// Each test starts the program afresh: a new data folder, the scenes registered as the start does,
// the engine's log kept so that a test fails on any exception the game's code throws.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        Application.persistentDataPath = data;
        Host.log = log;
        Scenes.Register();
    }

    public virtual void Dispose()
    {
        Host.Reset();
        Host.log = null;
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    protected static void LoadMenu()
    {
        SceneManager.LoadScene(Scenes.Menu);
        Host.Step();
    }

    // Hosts a game as a player does behind the Steam check: the play panel's create-match button.
    protected static NetworkPlayer HostGame()
    {
        LoadMenu();
        MenuManager.instance.playPanelObject.GetComponentInChildren<CreateMatchButton>(true).GetComponent<Button>().onClick.Invoke();
        Assert.True(Host.RunUntil(() => GameManager.instance && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.loaded, 10));
        Host.Step();
        return GameManager.instance.networkPlayer;
    }

    protected void AssertNoExceptions() => Assert.False(log.ToString().Contains("Exception:"), log.ToString());
}
